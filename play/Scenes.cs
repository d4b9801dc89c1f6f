// The build settings' scene list: each scene the game loads, by number and name, with the host's
// builder that creates what the scene would hold.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register(0, "Go", BootScene.Build);
        SceneManager.Register(1, "Opening", OpeningScene.Build);
        SceneManager.Register(2, "Game", GameScene.Build);
        SceneManager.Register(3, "MainUI", MainUIScene.Build);

        // The project's physics settings: towers and their floors never touch one another.
        int floor = LayerMask.NameToLayer("Floor"), building = LayerMask.NameToLayer("Building");
        Physics2D.IgnoreLayerCollision(floor, floor);
        Physics2D.IgnoreLayerCollision(floor, building);
        Physics2D.IgnoreLayerCollision(building, building);
    }

    /// <summary>Loads the first scene as the player starts the app.</summary>
    public static void Start()
    {
        Register();
        SceneManager.LoadScene(0);
        EngineLoop.Frame();
    }
}

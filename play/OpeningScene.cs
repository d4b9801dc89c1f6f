// Scene 1 ("Opening"): the opening animation; GoMain loads "MainUI" once it has played through.
using UnityEngine;

public static class OpeningScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        var anim = SceneKit.Make<Animator>("Opening");
        SceneKit.Make<GoMain>("GoMain").Set("openingAnim", anim);
    }
}

// Scene 0 ("Go"): the managers the later scenes expect, kept for the whole run, and Go, which opens
// scene 1. AudioManager, PlayerInfo, InventoryManager, BGMManager, IapManager and
// SocialPlatformManager are not here: each makes itself on first use.
using UnityEngine;

public static class BootScene
{
    public static void Build()
    {
        SceneKit.MainCamera();

        // LanguageManager and Startup do not keep themselves, so they sit on DataManager's object,
        // which is kept.
        var data = SceneKit.Obj("DataManager", null, typeof(DataManager), typeof(LanguageManager), typeof(Startup));
        var dataManager = data.GetComponent<DataManager>();
        SceneKit.LoadData(dataManager, "DataManager.json");
        SceneKit.LoadData(data.GetComponent<LanguageManager>(), "LanguageManager.json");

        // The pets' prefabs, kept with DataManager that names them.
        var pets = SceneKit.Obj("[PetPrefabs]", data.transform).Off();
        foreach (var pet in dataManager.petDataList)
        {
            var prefab = SceneKit.Obj("Pet_" + pet.key, pets.transform, typeof(Pet));
            SceneKit.Make<SpriteRenderer>("Body", prefab.transform).sprite = SceneKit.Art("Pet/" + pet.key + "/body");
            pet.petPrefabs = prefab;
        }

        // The start-up curtain stays up until the menu is ready (UIMainManager fades it out).
        var front = SceneKit.UI("FrontUI", null, typeof(Canvas), typeof(FrontUI)).GetComponent<FrontUI>();
        SceneKit.Fill<CanvasGroup>(front, front.transform, "gamestartLoadingGroup", "loadingGroup");
        SceneKit.Objs(front, front.transform, "touchBlockObj", "inappLoadingObj");
        ((GameObject)SceneKit.Get(front, "inappLoadingObj")).SetActive(false);

        SceneKit.Make<ObjectPoolManager>("ObjectPoolManager");

        var curves = SceneKit.Make<MyAnimationCurve>("MyAnimationCurve");
        curves.outQuad = AnimationCurve.EaseInOut(0, 0, 1, 1);
        curves.inQuad = AnimationCurve.Linear(0, 0, 1, 1);
        curves.outBack = AnimationCurve.EaseInOut(0, 0, 1, 1);
        curves.inBack = AnimationCurve.Linear(0, 0, 1, 1);
        curves.myCustomize = AnimationCurve.EaseInOut(0, 0, 1, 1);

        SceneKit.Make<Percent.CrossPromotion>("CrossPromotion");
        SceneKit.Make<Go>("Go");
    }
}

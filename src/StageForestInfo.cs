/*
 * Supplies a third stage's break effects and building spawns. Awake stores the component as the
 * static Instance. OnEnable selects it in BuildingManager and sets the camera background to the
 * inherited bgColor. Most particle methods forward a serialized particle system and a count to
 * GameManager.BrokenEffect. The vine effect instead drives its own particle system directly. Each
 * spawn override instantiates a prefab above the player and registers its Building with
 * BuildingManager.
 */
using UnityEngine;

public class StageForestInfo : StageInfo
{
    /// <summary>
    /// Overwritten by each Awake, so with several instances, the last one to wake is the one
    /// referenced.
    /// </summary>
    public static StageForestInfo Instance;
    [Header("ParticleSystems")]
    [SerializeField]
    private ParticleSystem woodParticle;
    [SerializeField]
    private ParticleSystem woodParticle2;
    [SerializeField]
    private ParticleSystem woodParticle3;
    [SerializeField]
    private ParticleSystem mushroomParticle;
    [SerializeField]
    private ParticleSystem ironMushroomParticle;
    [SerializeField]
    private ParticleSystem slimeBigParticle;
    [SerializeField]
    private ParticleSystem slimeSmallParticle;
    [SerializeField]
    private ParticleSystem flowerParticle;
    [SerializeField]
    private ParticleSystem flowerBigParticle;
    [SerializeField]
    private ParticleSystem flowerBossParticle;
    [SerializeField]
    private ParticleSystem vineLeafEffectParticle;

    [Header("buildings")]
    [SerializeField]
    private GameObject woodBuildingSrc;
    [SerializeField]
    private GameObject wood2BuildingSrc;
    [SerializeField]
    private GameObject wood3BuildingSrc;
    [SerializeField]
    private GameObject mushroomSrc;
    [SerializeField]
    private GameObject slimeSrc;
    [SerializeField]
    private GameObject flowerSrc;
    [SerializeField]
    private GameObject bossRoseSrc;
    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        // Registration happens on every enable, so re-enabling the forest makes it the active
        // stage again.
        BuildingManager.Instance.selectStageInfo = this;
        Camera.main.backgroundColor = bgColor;
    }

    /// <summary>
    /// Default burst sizes differ by effect: 22 for the wood effects and the boss flower, 6 for
    /// both mushrooms, 8 for the small flower, and 14 for the slimes and the big flower.
    /// </summary>
    public void WoodParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(woodParticle, pos, emitCount);
    }
    public void WoodParticle2(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(woodParticle2, pos, emitCount);
    }
    public void WoodParticle3(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(woodParticle3, pos, emitCount);
    }
    public void MushroomParticle(Vector3 pos, int emitCount = 6)
    {
        GameManager.Instance.BrokenEffect(mushroomParticle, pos, emitCount);
    }
    public void IronMushroomParticle(Vector3 pos, int emitCount = 6)
    {
        GameManager.Instance.BrokenEffect(ironMushroomParticle, pos, emitCount);
    }
    public void SlimeBigParticle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(slimeBigParticle, pos, emitCount);
    }
    public void SlimeSmallParticle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(slimeSmallParticle, pos, emitCount);
    }
    public void FlowerParticle(Vector3 pos, int emitCount = 8)
    {
        GameManager.Instance.BrokenEffect(flowerParticle, pos, emitCount);
    }
    public void FlowerBigParticle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(flowerBigParticle, pos, emitCount);
    }
    public void FlowerBossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(flowerBossParticle, pos, emitCount);
    }
    /// <summary>
    /// Bypasses BrokenEffect. It moves, turns and uniformly scales the single vine particle system,
    /// then emits a fixed 21 particles. Scale therefore changes the effect's size but not its
    /// count, and each call leaves the system where the next call will find it.
    /// </summary>
    public void VineParticle(Vector3 pos, Vector3 forward, float scale = 1f)
    {
        vineLeafEffectParticle.transform.position = pos;
        vineLeafEffectParticle.transform.forward = forward;
        vineLeafEffectParticle.transform.localScale = Vector3.one * scale;
        vineLeafEffectParticle.Emit(21);
    }




    /// <summary>
    /// Each spawn places its prefab at x 0, z 0, 16 units above the player; a player at y 0 gives y
    /// 16. The spawn then registers the prefab's Building component with BuildingManager. A prefab
    /// without a Building registers null, because GetComponent returns null in that case.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        GameObject obj = Instantiate(woodBuildingSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    /// <summary>
    /// The special slots spawn the mushroom, slime and flower prefabs, and the normal slots spawn
    /// the three wood prefabs, in first-to-third order.
    /// </summary>
    public override void SpawnFirstSpecial()
    {
        GameObject obj = Instantiate(mushroomSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnSecondNormal()
    {
        GameObject obj = Instantiate(wood2BuildingSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnSecondSpecial()
    {
        GameObject obj = Instantiate(slimeSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnThirdNormal()
    {
        GameObject obj = Instantiate(wood3BuildingSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnThirdSpecial()
    {
        GameObject obj = Instantiate(flowerSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }

    /// <summary>
    /// The rose boss uses the same placement rule as the other spawns.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject obj = Instantiate(bossRoseSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
        
    }



}

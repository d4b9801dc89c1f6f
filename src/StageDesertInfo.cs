/*
 * Provides another stage's break effects and building spawns. Awake stores the component as the
 * static Instance. OnEnable makes it BuildingManager's selected stage and sets the camera
 * background to the inherited bgColor. Each particle method forwards its serialized particle
 * system, a position and a count to GameManager.BrokenEffect. Each spawn override creates a prefab
 * above the player and registers its Building with BuildingManager.
 */
using UnityEngine;

public class StageDesertInfo : StageInfo
{
    /// <summary>
    /// Overwritten by every Awake without a check, so with several instances, the last one to wake
    /// is the one referenced.
    /// </summary>
    public static StageDesertInfo Instance;
    [Header("ParticleSystems")]
    [SerializeField]
    private ParticleSystem ammo01;
    [SerializeField]
    private ParticleSystem ammo02;
    [SerializeField]
    private ParticleSystem cobra01;
    [SerializeField]
    private ParticleSystem cobra02;
    [SerializeField]
    private ParticleSystem scorpion01;
    [SerializeField]
    private ParticleSystem scorpion02;
    [SerializeField]
    private ParticleSystem cactus01;
    [SerializeField]
    private ParticleSystem cactus02;
    [SerializeField]
    private ParticleSystem cactus03;
    [SerializeField]
    private ParticleSystem boss;

    [Header("buildings")]
    [SerializeField]
    private GameObject cactus01Src;
    [SerializeField]
    private GameObject cactus02Src;
    [SerializeField]
    private GameObject cactus03Src;
    [SerializeField]
    private GameObject ammoSrc;
    [SerializeField]
    private GameObject cobraSrc;
    [SerializeField]
    private GameObject scorpionSrc;
    [SerializeField]
    private GameObject bossSrc;

    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Repeats on every enable, so re-enabling the component reselects this stage and restores its
    /// background colour.
    /// </summary>
    private void OnEnable()
    {
        BuildingManager.Instance.selectStageInfo = this;
        Camera.main.backgroundColor = bgColor;
    }

    /// <summary>
    /// Regular bursts default to 14 particles and the boss burst to 22. Callers may pass any other
    /// count.
    /// </summary>
    public void Ammo01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(ammo01, pos, emitCount);
    }
    public void Ammo02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(ammo02, pos, emitCount);
    }
    public void Cobra01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cobra01, pos, emitCount);
    }
    public void Cobra02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cobra02, pos, emitCount);
    }
    public void Scorpion01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(scorpion01, pos, emitCount);
    }
    public void Scorpion02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(scorpion02, pos, emitCount);
    }
    public void Cactus01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cactus01, pos, emitCount);
    }
    public void Cactus02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cactus02, pos, emitCount);
    }
    public void Cactus03Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(cactus03, pos, emitCount);
    }
    public void BossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(boss, pos, emitCount);
    }

    /// <summary>
    /// Each spawn places its prefab at x 0, z 0, 16 units above the player; a player at y 5 puts
    /// the prefab at y 21. The spawn then hands the prefab's Building component to BuildingManager.
    /// A prefab without a Building registers null, because GetComponent returns null in that case.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        GameObject obj = Instantiate(cactus01Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    /// <summary>
    /// The special slots spawn the ammo, cobra and scorpion prefabs in that order, and the normal
    /// slots spawn the three cactus prefabs.
    /// </summary>
    public override void SpawnFirstSpecial()
    {
        GameObject obj = Instantiate(ammoSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnSecondNormal()
    {
        GameObject obj = Instantiate(cactus02Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnSecondSpecial()
    {
        GameObject obj = Instantiate(cobraSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnThirdNormal()
    {
        GameObject obj = Instantiate(cactus03Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnThirdSpecial()
    {
        GameObject obj = Instantiate(scorpionSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }

    /// <summary>
    /// The boss is placed by the same rule as the regular spawns.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject obj = Instantiate(bossSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
}

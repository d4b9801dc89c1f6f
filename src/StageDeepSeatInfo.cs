/*
 * Supplies one stage's break effects and spawns its buildings. Awake publishes the component as
 * the static Instance. Each OnEnable makes it BuildingManager's selected stage and paints the
 * camera background with the inherited bgColor. The particle methods hand a serialized particle
 * system, a position and a burst count to GameManager.BrokenEffect. The spawn overrides
 * instantiate a prefab above the player and register its Building with BuildingManager.
 */
using UnityEngine;

public class StageDeepSeatInfo : StageInfo
{
    /// <summary>
    /// Assigned in Awake without a check, so when several instances exist, the last one to wake is
    /// the one referenced.
    /// </summary>
    public static StageDeepSeatInfo Instance;

    [Header("ParticleSystems")]
    [SerializeField]
    private ParticleSystem fugu01;
    [SerializeField]
    private ParticleSystem fugu02;
    [SerializeField]
    private ParticleSystem fish01;
    [SerializeField]
    private ParticleSystem fish02;
    [SerializeField]
    private ParticleSystem fish03;
    [SerializeField]
    private ParticleSystem whale01;
    [SerializeField]
    private ParticleSystem whale02;
    [SerializeField]
    private ParticleSystem squid01;
    [SerializeField]
    private ParticleSystem squid02;
    [SerializeField]
    private ParticleSystem boss;

    [Header("buildings")]
    [SerializeField]
    private GameObject fish01Src;
    [SerializeField]
    private GameObject fish02Src;
    [SerializeField]
    private GameObject fish03Src;
    [SerializeField]
    private GameObject fuguSrc;
    [SerializeField]
    private GameObject squidSrc;
    [SerializeField]
    private GameObject whaleSrc;
    [SerializeField]
    private GameObject bossSrc;

    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Runs on every enable, so re-enabling the component makes it the selected stage again and
    /// reapplies the camera colour.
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
    public void Fugu01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fugu01, pos, emitCount);
    }
    public void Fugu02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fugu02, pos, emitCount);
    }
    public void Fish01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fish01, pos, emitCount);
    }
    public void Fish02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fish02, pos, emitCount);
    }
    public void Fish03Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(fish03, pos, emitCount);
    }
    public void Whale01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(whale01, pos, emitCount);
    }
    public void Whale02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(whale02, pos, emitCount);
    }
    public void Squid01Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(squid01, pos, emitCount);
    }
    public void Squid02Particle(Vector3 pos, int emitCount = 14)
    {
        GameManager.Instance.BrokenEffect(squid02, pos, emitCount);
    }
    public void BossParticle(Vector3 pos, int emitCount = 22)
    {
        GameManager.Instance.BrokenEffect(boss, pos, emitCount);
    }

    /// <summary>
    /// Each spawn override places its prefab at x 0, z 0, 16 units above the player's current
    /// height; a player at y -3 gives y 13. The override then passes the prefab's Building
    /// component to BuildingManager. If the prefab has no Building, GetComponent returns null and
    /// that null is what gets registered.
    /// </summary>
    public override void SpawnFirstNormal()
    {
        GameObject obj= Instantiate(fish01Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    /// <summary>
    /// The special slots use the fugu, squid and whale prefabs, and the normal slots use the three
    /// fish prefabs, in first-to-third order.
    /// </summary>
    public override void SpawnFirstSpecial()
    {
        GameObject obj = Instantiate(fuguSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnSecondNormal()
    {
        GameObject obj = Instantiate(fish02Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnSecondSpecial()
    {
        GameObject obj = Instantiate(squidSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnThirdNormal()
    {
        GameObject obj = Instantiate(fish03Src, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
    public override void SpawnThirdSpecial()
    {
        GameObject obj = Instantiate(whaleSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }

    /// <summary>
    /// The boss uses the same placement rule as the regular spawns.
    /// </summary>
    public override void SpawnBoss()
    {
        GameObject obj = Instantiate(bossSrc, new Vector3(0f, PlayerController.Instance.transform.position.y + 16f, 0f), Quaternion.identity);
        Building build = obj.GetComponent<Building>();
        BuildingManager.Instance.AddBuilding(build);
    }
}

/*
 * Stage component that supplies building prefabs and debris particle systems for one stage. Awake
 * publishes the static Instance; OnEnable then registers this stage as BuildingManager's selected
 * stage and sets the main camera background from the inherited bgColor. Each spawn override
 * instantiates one prefab 16 units above the player and hands its Building component to
 * BuildingManager. Particle methods let callers trigger a specific debris system through
 * GameManager at a given position.
 */
using UnityEngine;

public class StageHellInfo : StageInfo
{
	/// <summary>
	/// Reassigned by every Awake, so with several copies alive it refers to the last one awakened.
	/// </summary>
	public static StageHellInfo Instance;

	/// <summary>
	/// Debris systems are never played here; each is passed to GameManager.BrokenEffect by the
	/// matching method below.
	/// </summary>
	[Header("ParticleSystems")]
	[SerializeField]
	ParticleSystem type01;
	[SerializeField]
	ParticleSystem type01_2;
	[SerializeField]
	ParticleSystem type02;
	[SerializeField]
	ParticleSystem type02_2;
	[SerializeField]
	ParticleSystem type03;
	[SerializeField]
	ParticleSystem type03_2;
	[SerializeField]
	ParticleSystem level01;
	[SerializeField]
	ParticleSystem level02;
	[SerializeField]
	ParticleSystem level03;

	/// <summary>
	/// The normal spawns use level01Src to level03Src, the special spawns type01Src to type03Src,
	/// and SpawnBoss uses bossSrc.
	/// </summary>
	[Header("buildings")]
	[SerializeField] GameObject level01Src;
	[SerializeField] GameObject level02Src;
	[SerializeField] GameObject level03Src;
	[SerializeField] GameObject type01Src;
	[SerializeField] GameObject type02Src;
	[SerializeField] GameObject type03Src;
	[SerializeField] GameObject bossSrc;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Runs on each enable, so enabling another stage component moves selectStageInfo and the
	/// background colour to it; the last one enabled wins.
	/// </summary>
	private void OnEnable()
	{
		BuildingManager.Instance.selectStageInfo = this;
		Camera.main.backgroundColor = bgColor;
	}

	/// <summary>
	/// All nine particle methods only forward their system, the position and the count, which
	/// defaults to 14.
	/// </summary>
	public void Type01Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(type01, pos, emitCount);
	}

	public void Type01Particle2(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(type01_2, pos, emitCount);
	}

	public void Type02Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(type02, pos, emitCount);
	}

	public void Type02Particle2(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(type02_2, pos, emitCount);
	}

	public void Type03Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(type03, pos, emitCount);
	}

	public void Type03Particle2(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(type03_2, pos, emitCount);
	}

	public void Level01Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(level01, pos, emitCount);
	}

	public void Level02Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(level02, pos, emitCount);
	}

	public void Level03Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(level03, pos, emitCount);
	}

	/// <summary>
	/// Spawns at x 0 and z 0, 16 units above the player: with the player at y 40 the building
	/// appears at (0, 56, 0). The prefab needs a Building component, since GetComponent returns
	/// null otherwise and that null is what AddBuilding receives.
	/// </summary>
	public override void SpawnFirstNormal()
	{
		var obj = Instantiate(level01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnFirstSpecial()
	{
		var obj = Instantiate(type01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnSecondNormal()
	{
		var obj = Instantiate(level02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnSecondSpecial()
	{
		var obj = Instantiate(type02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnThirdNormal()
	{
		var obj = Instantiate(level03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnThirdSpecial()
	{
		var obj = Instantiate(type03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	/// <summary>
	/// Uses the same placement as the other spawns; only the prefab differs.
	/// </summary>
	public override void SpawnBoss()
	{
		var obj = Instantiate(bossSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}
}

/*
 * Stage component whose spawns use cloud, bird, wing slime and rocket prefabs and whose particle
 * methods expose the matching debris systems plus a boss system. Awake publishes the static
 * Instance, then OnEnable makes this the BuildingManager's selected stage and sets the main camera
 * background from bgColor. Each spawn override places its prefab 16 units above the player and
 * registers the resulting Building with BuildingManager; particle calls go to
 * GameManager.BrokenEffect.
 */
using UnityEngine;

public class StageSkyInfo : StageInfo
{
	/// <summary>
	/// Overwritten in each Awake; with several instances the last awakened one is held.
	/// </summary>
	public static StageSkyInfo Instance;

	/// <summary>
	/// bird, wingSlime and rocket have two variants each, cloud has three and boss one; none is
	/// played directly here.
	/// </summary>
	[Header("ParticleSystems")]
	[SerializeField]
	ParticleSystem bird01;
	[SerializeField]
	ParticleSystem bird02;
	[SerializeField]
	ParticleSystem wingSlime01;
	[SerializeField]
	ParticleSystem wingSlime02;
	[SerializeField]
	ParticleSystem rocket01;
	[SerializeField]
	ParticleSystem rocket02;
	[SerializeField]
	ParticleSystem cloud01;
	[SerializeField]
	ParticleSystem cloud02;
	[SerializeField]
	ParticleSystem cloud03;
	[SerializeField]
	ParticleSystem boss;

	/// <summary>
	/// cloud01Src to cloud03Src feed the first to third normal spawns; birdSrc, wingSlimeSrc and
	/// rocketSrc feed the first to third special spawns.
	/// </summary>
	[Header("buildings")]
	[SerializeField] GameObject cloud01Src;
	[SerializeField] GameObject cloud02Src;
	[SerializeField] GameObject cloud03Src;
	[SerializeField] GameObject birdSrc;
	[SerializeField] GameObject wingSlimeSrc;
	[SerializeField] GameObject rocketSrc;
	[SerializeField] GameObject bossSrc;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Enabling this component takes the selection from any stage enabled earlier, since each
	/// stage's OnEnable assigns itself.
	/// </summary>
	private void OnEnable()
	{
		BuildingManager.Instance.selectStageInfo = this;
		Camera.main.backgroundColor = bgColor;
	}

	/// <summary>
	/// The cloud, bird, wing slime and rocket methods emit 14 particles unless the caller passes a
	/// count.
	/// </summary>
	public void Bird01Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(bird01, pos, emitCount);
	}
	public void Bird02Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(bird02, pos, emitCount);
	}
	public void WingSlime01Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(wingSlime01, pos, emitCount);
	}
	public void WingSlime02Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(wingSlime02, pos, emitCount);
	}
	public void Rocket01Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(rocket01, pos, emitCount);
	}
	public void Rocket02Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(rocket02, pos, emitCount);
	}
	public void Cloud01Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(cloud01, pos, emitCount);
	}
	public void Cloud02Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(cloud02, pos, emitCount);
	}
	public void Cloud03Particle(Vector3 pos, int emitCount = 14)
	{
		GameManager.Instance.BrokenEffect(cloud03, pos, emitCount);
	}
	/// <summary>
	/// The boss burst defaults to 22 particles instead of 14.
	/// </summary>
	public void BossParticle(Vector3 pos, int emitCount = 22)
	{
		GameManager.Instance.BrokenEffect(boss, pos, emitCount);
	}

	/// <summary>
	/// Position uses only the player's height: a player at y 10 yields a cloud at (0, 26, 0)
	/// whatever the player's x.
	/// </summary>
	public override void SpawnFirstNormal()
	{
		var obj = Instantiate(cloud01Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnFirstSpecial()
	{
		var obj = Instantiate(birdSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnSecondNormal()
	{
		var obj = Instantiate(cloud02Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnSecondSpecial()
	{
		var obj = Instantiate(wingSlimeSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnThirdNormal()
	{
		var obj = Instantiate(cloud03Src, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	public override void SpawnThirdSpecial()
	{
		var obj = Instantiate(rocketSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}

	/// <summary>
	/// Needs bossSrc to hold a prefab with a Building component, like every spawn here.
	/// </summary>
	public override void SpawnBoss()
	{
		var obj = Instantiate(bossSrc, new Vector3(0, PlayerController.Instance.transform.position.y + 16, 0), Quaternion.identity);
		var building = obj.GetComponent<Building>();
		BuildingManager.Instance.AddBuilding(building);
	}
}

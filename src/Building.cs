/*
 * Builds a vertical stack of Floor objects as children, fits a box collider to the stack, and lets
 * it fall under level-scaled gravity with a capped fall speed. Each LateUpdate checks the lowest
 * floor's height. Past -2.9 the building is pinned and made kinematic, and on the first such
 * landing it either hurts the player through OnGroundHit or destroys itself, depending on
 * floorAnchor, floorAnchorInverse and the player's anchor and height. Floors report their own
 * breaking through DestroyMe, which reshapes the collider and destroys the building once no floor
 * is left. Subclasses hook in through the empty virtual methods.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Building : MonoBehaviour
{
    #region Variables
    [HideInInspector] public Transform transform;
    [HideInInspector] public Rigidbody2D rigidbody2D;
    public EBuilding myBuildingType;

    public EFloorAnchor floorAnchor = EFloorAnchor.ALL;
    public bool floorAnchorInverse;
    public List<GameObject> floorObjs;
    public List<Floor> floorList = new List<Floor>();
    #endregion

    #region Private Variables
    private BoxCollider2D boxCollider2D;
    /// <summary>
    /// Floor count right after spawning; DestroyMe compares it with the current count to size the
    /// collider.
    /// </summary>
    private int spawnBlockNum;
    /// <summary>
    /// Overlap subtracted per floor when stacking outside the BOSS case, so floor i sits at i *
    /// (buildingHeight - offset).
    /// </summary>
    public float offset;
    private bool isHpBarOpen;
    /// <summary>
    /// Replaced in FloorInit by the first floor sprite's height, which then serves as the spacing
    /// between floors.
    /// </summary>
    private float buildingHeight = 3.788043f;
    #endregion

    #region Public Property
    public float limitVelocity = 10f;
    public bool IsOnGround { get; private set; }
    [HideInInspector] public Collider2D collider2D;
    #endregion

    #region MonoBehaviour
    private void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        transform = GetComponent<Transform>();
        collider2D = GetComponent<Collider2D>();

        FloorInit();
        BuildingInit();
    }
	#endregion

	#region Init
	/// <summary>
	/// Instantiates floors as children, bottom first, so index 0 of floorList holds the lowest
	/// floor, which the rest of the class treats as the ground contact.
	/// </summary>
	private void FloorInit()
	{
		switch (myBuildingType)
		{
			// Boss floors come from floorObjs in order, are spaced by the full sprite height with
			// no offset, and get twenty times the base HP.
			case EBuilding.BOSS:
				for (int i = 0; i < floorObjs.Count; i++)
				{
					GameObject f = Instantiate(floorObjs[i], transform);
					Transform t = f.transform;
					Floor floor = f.GetComponent<Floor>();

					if (i == 0)
					{
						buildingHeight = floor.spriteRenderer[0].bounds.size.y;
                    }
					t.localPosition = new Vector3(0, buildingHeight * i, 0f);
					floor.myBuilding = this;
					floorList.Add(floor);

					floor.SetHp(BuildingManager.Instance.BUILDINGHP * 20);
				}
				break;

			case EBuilding.RANDOM:
				// One draw gives the floor count, 6 to 11.
				for (int i = 0, count = UnityEngine.Random.Range(6, 12); i < count; i++)
				{
					GameObject f = null;
					// Floor 0 is always floorObjs[0]. Each higher floor has a randomAnothorPercent
					// chance (30 by default) of a random prefab from index 1 up. For example, a
					// roll of 22.4 against 30 picks an alternate.
					if (UnityEngine.Random.Range(0f, 100f) <= randomAnothorPercent && i != 0)
					{
						f = floorObjs[UnityEngine.Random.Range(1, floorObjs.Count)];
					}
					else
					{
						f = floorObjs[0];
					}

					GameObject f2 = Instantiate(f, transform);

					Transform t = f2.transform;
					Floor floor = f2.GetComponent<Floor>();

					if (i == 0)
					{
						buildingHeight = floor.spriteRenderer[0].bounds.size.y;

						t.localPosition = new Vector3(0, buildingHeight * i, 0f);
					}
					else
					{
						// Example: height 2, offset 0.1 and i = 3 put the floor at 6 - 0.3 = 5.7.
						t.localPosition = new Vector3(0, buildingHeight * i - offset * i, 0f);
					}

					foreach (SpriteRenderer sr in floor.spriteRenderer)
					{
						// Sorting order rises with height, so upper floors draw over lower ones
						// where they overlap.
						sr.sortingOrder = i;
					}
					floor.myBuilding = this;
					floorList.Add(floor);

					floor.SetHp(BuildingManager.Instance.BUILDINGHP);
				}
				break;

			default:
				for (int i = 0; i < floorObjs.Count; i++)
				{
					GameObject f = Instantiate(floorObjs[i], transform);
					Transform t = f.transform;
					Floor floor = f.GetComponent<Floor>();

					if (i == 0)
					{
						buildingHeight = floor.spriteRenderer[0].bounds.size.y;

						t.localPosition = new Vector3(0, buildingHeight * i, 0f);
					}
					else
					{
						t.localPosition = new Vector3(0, buildingHeight * i - offset * i, 0f);
					}

					foreach (SpriteRenderer sr in floor.spriteRenderer)
					{
						// Same stacking as RANDOM, but every prefab in floorObjs is used in order
						// and sorting starts at 5.
						sr.sortingOrder = 5 + i;
					}
					floor.myBuilding = this;
					floorList.Add(floor);

					floor.SetHp(BuildingManager.Instance.BUILDINGHP);
				}
				break;
		}
	}

	/// <summary>
	/// Must run after FloorInit, since it reads floorList and the measured buildingHeight.
	/// </summary>
	private void BuildingInit()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
        spawnBlockNum = floorList.Count;

        Vector2 size, offset;

        size = boxCollider2D.size;
        // Height matches the stack: 8 floors of 2 with offset 0.1 give 16 - 0.8 = 15.2. The offset
        // below centres the box at 7.6, so it starts at the pivot.
        size = new Vector2(size.x, spawnBlockNum * buildingHeight - this.offset * spawnBlockNum);
        offset = new Vector2(0, size.y / 2f);

        boxCollider2D.size = size;
        boxCollider2D.offset = offset;

        IsOnGround = false;

        int BUILDINGLEVEL = BuildingManager.Instance.BUILDINGLEVEL;
        // Doubling the level makes bosses fall harder; for example, level 13 is treated as 26.
        if (myBuildingType == EBuilding.BOSS) BUILDINGLEVEL *= 2;

		rigidbody2D.mass = 1000;

		float baseGravityScale = rigidbody2D.gravityScale;
        // InverseLerp clamps to 0..1. Level 1 gives gravity x1 and a speed cap of 12, level 25.5
        // gives x3 and 21, and level 50 or more gives x5 and 30.
        float lerpValue = Mathf.InverseLerp(1, 50, BUILDINGLEVEL);
        gravityRatio = 1 + Mathf.Lerp(0, 4f, lerpValue);
        limitVelocity = 10 + Mathf.Lerp(2, 20, lerpValue);
		rigidbody2D.gravityScale = gravityRatio * baseGravityScale;
    }
    #endregion

    #region Update & FixedUpdate
    private void FixedUpdate()
    {
        // Only downward speed is capped, and the replacement velocity is straight down, so any
        // horizontal motion is dropped.
        if (rigidbody2D.velocity.y < -limitVelocity)
		{
            rigidbody2D.velocity = Vector2.down * limitVelocity;
		}
        Fixed_Update();
    }

    protected virtual void Fixed_Update() { }
    private void LateUpdate()
    {
        // With no floors the lowest height stays 0, so neither threshold below is reached.
        float lowestFloorY = 0;

        if (floorList.Count > 0)
        {
            lowestFloorY = floorList[0].transform.position.y;
        }

		// Only the building BuildingManager picks here drives the player's isCrossBuilding flag.
		// At or below -0.9000001 the flag is set when the anchor is ALL, matches the player's
		// anchor, or floorAnchorInverse is on, and left unchanged otherwise. Above that height it
		// is cleared.
		if (BuildingManager.Instance.IsBetterNearBuilding(this))
		{
			if(lowestFloorY <= -0.9000001f)
			{
				if(floorAnchor == EFloorAnchor.ALL)
				{
					PlayerController.Instance.character.isCrossBuilding = true;
				}
				else if(floorAnchor == PlayerController.Instance.myPosAnchor)
				{
					PlayerController.Instance.character.isCrossBuilding = true;
				}
				else if(floorAnchorInverse == true)
				{
					PlayerController.Instance.character.isCrossBuilding = true;
				}
			}
			else
			{
				PlayerController.Instance.character.isCrossBuilding = false;
			}
		}

		if (lowestFloorY < -2.9f)
		{
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.isKinematic = true;

			Vector3 pos = transform.position;
			float yPos = 0;

			if (floorList.Count > 0)
            {
				yPos = floorList[0].transform.localPosition.y;
			}

			// Places the root so that floor 0's local offset lands it on -2.9. The zeroed
			// kinematic body then stays there until BounceBuilding or DestroyMe makes it dynamic
			// again.
			pos.y = -2.9f - yPos;
			transform.position = pos;
			// IsOnGround makes the landing effects and outcome run once per landing;
			// BounceBuilding and DestroyMe clear it.
			if(IsOnGround == false)
			{
				IsOnGround = true;

				GameManager.Instance.DustGroundParticle(floorList[0].transform.position);
				GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);

				// An ALL anchor always hits the player. A matching anchor hits when floor 0 is at
				// or above the player and floorAnchorInverse is off, and destroys the building
				// otherwise. A different anchor destroys the building unless inverted; when
				// inverted it hits if floor 0 is at or above the player.
				if (floorAnchor != EFloorAnchor.ALL)
				{
					if (floorAnchor == PlayerController.Instance.myPosAnchor)
					{
						if (floorList[0].transform.position.y >= PlayerController.Instance.transform.position.y)
						{
							if (floorAnchorInverse)
							{
								DestroyBuilding();
							}
							else
							{
								OnGroundHit();
							}
						}
						else
						{
							DestroyBuilding();
						}
					}
					else
					{
						if (floorAnchorInverse)
						{
							if (floorList[0].transform.position.y >= PlayerController.Instance.transform.position.y)
							{
								OnGroundHit();
							}
							else
							{
								DestroyBuilding();
							}
						}
						else
						{
							DestroyBuilding();
						}
					}
				}
				else
				{
					OnGroundHit();
				}
			}
		}

		// The HP bar opens once, when this is the chosen building and the player is within 8
		// units; from then on it shows floor 0's HP every frame.
		if (!isHpBarOpen)
		{
			if (BuildingManager.Instance.IsBetterNearBuilding(this) == true)
			{
				if ((PlayerController.Instance.transform.position - transform.position).magnitude < 8)
				{
					UIGameManager.Instance.FloorSetActive(true);

					isHpBarOpen = true;
				}
			}
		}
		else
		{
			if(floorList.Count > 0)
			{
                Floor firstFloor = floorList[0];
                UIGameManager.Instance.FloorHp(firstFloor.nowHp, firstFloor.maxHp);
			}
		}
    }
    #endregion

    #region Action
    /// <summary>
    /// Both kinds reset the combo. ITEM buildings then break, and others hurt the player and set
    /// isBuildingOnGround, which makes Floor.Hit zero non-boss floors and bounce bosses.
    /// </summary>
    private void OnGroundHit()
    {
        GameManager.Instance.ResetCombo();
        if (myBuildingType != EBuilding.ITEM)
        {
            UIGameManager.Instance.HitCharacter();
            UIGameManager.Instance.HitBloodScreen();

            PlayerController.Instance.character.isBuildingOnGround = true;


            GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);

			floorList[0].fbe.OnGroundSound();
        }
        else
        {
            DestroyBuilding();
        }
    }

    [SerializeField, Range(0, 100)] private float randomAnothorPercent = 30f;
	private float gravityRatio = 1f;
	/// <summary>
	/// ratio scales the upward impulse and is raised by 1.2 for bosses.
	/// </summary>
	public void BounceBuilding(float ratio = 1f)
    {
        if (floorList.Count > 0)
        {
            floorList[0].AnimatorAction();
            floorList[0].BouncePosition();
        }

        GameManager.Instance.ShieldEffect(floorList[0].transform.position);

		if (myBuildingType == EBuilding.BOSS)
			ratio *= 1.2f;

		transform.position += new Vector3(0, 0.01f, 0);

        // The body must be dynamic for AddForce to move it, and velocity is zeroed so the current
        // fall does not cancel part of the impulse.
        if (rigidbody2D.isKinematic == true) rigidbody2D.isKinematic = false;
        IsOnGround = false;
        rigidbody2D.velocity = Vector2.zero;


        // Example: gravityRatio 3 and ratio 1 give 4500 * 3 * 0.72 = 9720; a boss gets 11664.
        rigidbody2D.AddForce(Vector2.up * 4500 * gravityRatio * 0.72f * ratio, ForceMode2D.Impulse);

        AfterBounce();
    }

    /// <summary>
    /// Called by a Floor as it breaks. The floor leaves floorList before its object is destroyed,
    /// which AllHit's index handling depends on.
    /// </summary>
    public void DestroyMe(Floor floor)
    {
        BeforeDestroyFloor();

        if (floorList.Contains(floor)) floorList.Remove(floor);
        Destroy(floor.gameObject);
        IsOnGround = false;

        int count = floorList.Count;
        int offsetIndex = spawnBlockNum - count;


        Vector2 size, offset;
        // The box spans from the top of the remaining floors to the spawned height. With 8 spawned
        // and 3 left, it is 5 * buildingHeight tall and centred at 5.5 * buildingHeight.
        size = new Vector2(9.057971f, offsetIndex * buildingHeight);
        offset = new Vector2(0, size.y / 2f + buildingHeight * count);

        boxCollider2D.size = size;
        boxCollider2D.offset = offset;

        // Non-boss buildings become dynamic so the remaining floors fall again; a pinned boss
        // stays pinned.
        if (myBuildingType != EBuilding.BOSS)
        {
            if (rigidbody2D.isKinematic == true) rigidbody2D.isKinematic = false;
        }

        if (floorList.Count <= 0)
        {
            DestroyBuilding();
        }
    }

    /// <summary>
    /// Runs the subclass hook, unregisters from BuildingManager and plays break feedback from floor
    /// 0. It clears the player's cross flag if this anchor could have set it. Destroying the root
    /// also removes the child floors.
    /// </summary>
    public void DestroyBuilding()
    {
        BeforeDestroy();

        BuildingManager.Instance.RemoveBuilding(this);

        if (floorList.Count > 0)
        {
            if (floorList[0].fbe)
            {
                floorList[0].fbe.BrokenEffect();
            }

            if (floorList[0].fbe)
            {
                floorList[0].fbe.BrokenSound();
            }
        }

        if (floorAnchor == EFloorAnchor.ALL || floorAnchor == PlayerController.Instance.myPosAnchor)
        {
            PlayerController.Instance.character.isCrossBuilding = false;
        }

        Destroy(this.gameObject);
    }
    #endregion

    #region Hit
    protected virtual void BeforeDestroy() { }

    protected virtual void BeforeDestroyFloor() { }
    public virtual void BeforeHit()
    {

    }

    public virtual void AfterHit() { }

    public virtual void AfterBounce() { }
    /// <summary>
    /// Each floor applies its own hpRatio, so floors can end with different maximums.
    /// </summary>
    public void AllSetHp(BigInteger hp)
    {
        for (int i = 0; i < floorList.Count; i++)
        {
            floorList[i].SetHp(hp);
        }
    }

    /// <summary>
    /// OBelisk와 같은 전체 데미지에 대해서는 이 함수를 받는다.
    /// </summary>
    public void AllHit(BigInteger damage)
    {
        // Hit returns true when the floor died and DestroyMe has already removed it, so i--
        // revisits the index that the next floor slid into.
        for (int i = 0; i < floorList.Count; i++)
        {
            bool destroy = false;

            if (floorList[i].Hit(damage, true))
            {
                destroy = true;
                i--;
            }
            else
            {
                if (PlayerController.Instance.petAttackPowerPercent > 0)
                {
                    // The pet bonus uses whole percents: 0.25 and damage 1000 give 25 * 1000 / 100
                    // = 250. It applies only to floors that survived the main hit.
                    BigInteger petBonusDamage = (int)(PlayerController.Instance.petAttackPowerPercent * 100) * damage / 100;
                    if (floorList[i].Hit(petBonusDamage, false, 1, false, true))
                    {
                        if (!destroy)
                            i--;
                    }
                }
            }
        }
    }
	#endregion
}

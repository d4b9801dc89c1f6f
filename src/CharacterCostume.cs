/*
 * Sets sprites on the character's body-part renderers from costume data looked up through
 * DataManager. The parameterless refresh methods read the keys stored in PlayerInfo's data, while
 * the overloads apply a key passed in directly and leave the stored selection untouched.
 * RefreshCostume runs on Awake and again on every OnEnable, so the figure shows the current
 * selection each time it reappears. Clothes and pants each cover several renderers, while head,
 * hat and shield each cover one.
 */
using UnityEngine;

public class CharacterCostume : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer hatSR;
	[SerializeField]
	private SpriteRenderer headSR;
	[SerializeField]
	private SpriteRenderer shieldSR;

	[SerializeField]
	private SpriteRenderer neckSR;
	[SerializeField]
	private SpriteRenderer bodySR;
	[SerializeField]
	private SpriteRenderer leftArmSR;
	[SerializeField]
	private SpriteRenderer leftElbowSR;
	[SerializeField]
	private SpriteRenderer leftHandSR;
	[SerializeField]
	private SpriteRenderer rightArmSR;
	[SerializeField]
	private SpriteRenderer rightElbowSR;
	[SerializeField]
	private SpriteRenderer rightHandSR;

	[SerializeField]
	private SpriteRenderer buttSR;
	[SerializeField]
	private SpriteRenderer leftFootSR;
	[SerializeField]
	private SpriteRenderer leftLeg2SR;
	[SerializeField]
	private SpriteRenderer leftLeg1SR;
	[SerializeField]
	private SpriteRenderer rightFootSR;
	[SerializeField]
	private SpriteRenderer rightLeg2SR;
	[SerializeField]
	private SpriteRenderer rightLeg1SR;

	private void Awake()
	{
		RefreshCostume();
	}

	private void OnEnable()
	{
		RefreshCostume();
	}

	/// <summary>
	/// Refreshes head, clothes, pants, hat and shield in turn; each part reads its own key, so the
	/// order does not affect the result.
	/// </summary>
	public void RefreshCostume()
	{
		HeadRefresh();
		ClothesRefresh();
		PantsRefresh();
		HatRefresh();
		ShieldRefresh();
	}

	public void HeadRefresh()
	{
		CostumeHeadData data = DataManager.Instance.GetCostumeHead(PlayerInfo.Instance.myData.myCostumeHead);
		headSR.sprite = data.head;
	}
	public void ClothesRefresh()
	{
		CostumeClothesData data = DataManager.Instance.GetCostumeClothes(PlayerInfo.Instance.myData.myCostumeClothes);

		bodySR.sprite = data.body;
		neckSR.sprite = data.neck;
		leftArmSR.sprite = data.left_arm;
		leftElbowSR.sprite = data.left_elbow;
		leftHandSR.sprite = data.left_hand;
		rightArmSR.sprite = data.right_arm;
		rightElbowSR.sprite = data.right_elbow;
		rightHandSR.sprite = data.right_hand;
	}
	public void PantsRefresh()
	{
		CostumePantsData data = DataManager.Instance.GetCostumePants(PlayerInfo.Instance.myData.myCostumePants);

		buttSR.sprite = data.butt;
		leftFootSR.sprite = data.left_foot;
		leftLeg2SR.sprite = data.left_leg2;
		leftLeg1SR.sprite = data.left_leg1;
		rightFootSR.sprite = data.right_foot;
		rightLeg2SR.sprite = data.right_leg2;
		rightLeg1SR.sprite = data.right_leg1;
	}
	public void HatRefresh()
	{
		CostumeHatData data = DataManager.Instance.GetCostumeHat(PlayerInfo.Instance.myData.myCostumeHat);
		// A hat entry without a sprite hides the whole hat object rather than leaving it blank.
		if (data.hat != null)
		{
			hatSR.gameObject.SetActive(true);
			hatSR.sprite = data.hat;
		}
		else
		{
			hatSR.gameObject.SetActive(false);
		}
	}
	public void ShieldRefresh()
	{
		CostumeShieldData data = DataManager.Instance.GetCostumeShield(PlayerInfo.Instance.myData.myCostumeShield);
		// Unlike the hat, a shield entry without a sprite keeps the previous sprite and the object
		// stays visible.
		if (data.shield != null)
		{
			shieldSR.sprite = data.shield;
		}
	}

	/// <summary>
	/// The keyed overloads repeat the logic above but take the key from the caller instead of
	/// PlayerInfo.
	/// </summary>
	public void HeadRefresh(ECostumeHead key)
	{
		CostumeHeadData data = DataManager.Instance.GetCostumeHead(key);
		headSR.sprite = data.head;
	}
	public void ClothesRefresh(ECostumeClothes key)
	{
		CostumeClothesData data = DataManager.Instance.GetCostumeClothes(key);

		bodySR.sprite = data.body;
		neckSR.sprite = data.neck;
		leftArmSR.sprite = data.left_arm;
		leftElbowSR.sprite = data.left_elbow;
		leftHandSR.sprite = data.left_hand;
		rightArmSR.sprite = data.right_arm;
		rightElbowSR.sprite = data.right_elbow;
		rightHandSR.sprite = data.right_hand;
	}
	public void PantsRefresh(ECostumePants key)
	{
		CostumePantsData data = DataManager.Instance.GetCostumePants(key);

		buttSR.sprite = data.butt;
		leftFootSR.sprite = data.left_foot;
		leftLeg2SR.sprite = data.left_leg2;
		leftLeg1SR.sprite = data.left_leg1;
		rightFootSR.sprite = data.right_foot;
		rightLeg2SR.sprite = data.right_leg2;
		rightLeg1SR.sprite = data.right_leg1;
	}
	public void HatRefresh(ECostumeHat key)
	{
		CostumeHatData data = DataManager.Instance.GetCostumeHat(key);
		if (data.hat != null)
		{
			hatSR.gameObject.SetActive(true);
			hatSR.sprite = data.hat;
		}
		else
		{
			// Hides the hat object here too, matching the parameterless version.
			hatSR.gameObject.SetActive(false);
		}
	}
	public void ShieldRefresh(ECostumeShield key)
	{
		CostumeShieldData data = DataManager.Instance.GetCostumeShield(key);
		if (data.shield != null)
		{
			// A null shield sprite again leaves the current one in place.
			shieldSR.sprite = data.shield;
		}
	}
}

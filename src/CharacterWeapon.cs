/*
 * Spawns a weapon prefab under this object and, on each enable, feeds it the data of the weapon
 * selected in InventoryManager.
 */
using UnityEngine;

public class CharacterWeapon : MonoBehaviour
{
	[SerializeField]
	private GameObject weaponObjSrc = null;

	private WeaponBase weaponBase = null;

	private void Awake()
	{
		// Awake runs before the first OnEnable, so weaponBase exists before ReFresh uses it.
		GameObject weaponObj = Instantiate(weaponObjSrc, transform);
		weaponObj.transform.localPosition = Vector3.zero;
		weaponObj.transform.localRotation = Quaternion.identity;
		weaponObj.transform.localScale = Vector3.one;
		weaponBase = weaponObj.GetComponent<WeaponBase>();
	}

	private void OnEnable()
	{
		ReFresh();
	}

	public void ReFresh()
	{
		MyWeaponData myWeaponData = InventoryManager.Instance.GetWeaponData(InventoryManager.Instance.myData.selectWeaponKey);
		weaponBase.SetWeaponBaseData(myWeaponData);
	}
}

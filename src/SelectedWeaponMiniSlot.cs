using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the currently equipped weapon's name, damage and bonus damage, reloading from the saved
/// selected key on every enable.
/// </summary>
public class SelectedWeaponMiniSlot : MonoBehaviour
{
    MyWeaponData selectedWeapon;

    [SerializeField] Image weaponImage;
    [SerializeField] Text weaponNameText;
    [SerializeField] Text weaponDamageText;
    [SerializeField] Text weaponBonusDamageText;
    [SerializeField] Text totalBonusText;

    private void OnEnable()
    {
        SetWeaponData(InventoryManager.Instance.GetWeaponData(InventoryManager.Instance.myData.selectWeaponKey));
    }

    public void SetWeaponData(MyWeaponData data)
    {
        selectedWeapon = data;
        Refresh();
    }

    public void Refresh()
    {
        // A null selection leaves the texts unchanged.
        if (selectedWeapon == null)
            return;

        weaponNameText.text = selectedWeapon.baseData.weaponName;

        weaponDamageText.text = selectedWeapon.Damage.ToStringN0();

        BigInteger totalBonus = InventoryManager.Instance.GetBonusPercent();

        // Bonus damage is damage × percent / 100 in integer math. For example, damage 2000 at 15%
        // shows "+300 (15%)".
        weaponBonusDamageText.text = string.Format("+{0} ({1}%)", selectedWeapon.Damage * totalBonus / 100, totalBonus);

        totalBonusText.text = string.Format("+{0}%", totalBonus);

    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One weapon won from a chest: its icon, translated name and class.
/// </summary>
public class GetItemSlot : MonoBehaviour
{
    [SerializeField] Image weaponImage;
    [SerializeField] Text nameText;
    [SerializeField] Text classText;

    public void SetData(EWeapon key)
    {
        WeaponDataBase data = DataManager.Instance.GetWeaponData(key);
        weaponImage.sprite = data.weaponSprite;
        nameText.text = LanguageManager.instance.translate(data.weaponName);
        nameText.font = LanguageManager.instance.getLanguageFont();
        classText.text = data.weaponClass.ToString();
        classText.color = myColor.GetObjectTierColor(data.weaponClass);
        // The rarer classes come out with the second sound.
        bool rare = data.weaponClass == EObjectClass.A || data.weaponClass == EObjectClass.S;
        AudioManager.Instance.PlaySFX(rare ? "ui_box_itemout02" : "ui_box_itemout01");
    }
}

/*
 * Renders one weapon as an inventory slot and routes taps on it to the shared inventory UI.
 * SetEquipmentSlot fills the whole slot from a MyWeaponData: art, name, tier background, skill
 * icon, level, count progress, the new-item badge and the equipped marker. A level of 0 marks a
 * weapon the player lacks, which is drawn black, locked and not clickable. Level 30 is the cap.
 * SelectThis and UnSelect are driven by taps and by EquipmentSlotManager.AllUnSelectSlot, and both
 * report back to UI_Inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class EquipmentSlot : MonoBehaviour
{
    [HideInInspector]
    public Button myButton;
    public MyWeaponData weaponData { get; private set; }

    [SerializeField] Image bgSlotBoxImage;
    [SerializeField] Image equipmentImage;
    [SerializeField] Image skillIconImage;
    [SerializeField] Text equipmentNameText;
    [SerializeField] Text equipmentLevelText;

    [SerializeField] Text tierText;
    [SerializeField] Text levelText;
    [SerializeField] Text haveCount;
    [SerializeField] Image expImage;
    [SerializeField] Transform panelTransform;

    [SerializeField] GameObject equippedObj;
    [SerializeField] GameObject lockBlackObj;
    [SerializeField] GameObject isNewObj;

    [SerializeField] GameObject expBarObj;
    [SerializeField] GameObject expFullObj;

    [SerializeField] Sprite bgCommonSprite;
    [SerializeField] Sprite bgRareSprite;
    [SerializeField] Sprite bgUniqueSprite;
    [SerializeField] Sprite bgLegendarySprite;

    /// <summary>
    /// The button is fetched here rather than serialized, so the object must carry a Button
    /// component. SelectThis is the only listener added at start.
    /// </summary>
    private void Awake()
    {
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(SelectThis);
    }

    public void SetEquipmentSlot(MyWeaponData weaponData)
    {
        this.weaponData = weaponData;

        equipmentImage.sprite = weaponData.baseData.weaponSprite;

        equipmentNameText.text = weaponData.baseData.weaponName;

        // Any level at or above 30 is shown as the cap value followed by "(MAX)", not as the
        // stored number.
        if (weaponData.Level >= 30)
        {
            equipmentLevelText.text = "Lv. " + 30 + " (MAX)";
        }
        else
        {
            equipmentLevelText.text = "Lv. " +weaponData.Level;
        }

        tierText.text = this.weaponData.baseData.weaponClass.ToString();

        SkillData skillData = DataManager.Instance.GetSkillData(this.weaponData.baseData.weaponSkill);

        skillIconImage.sprite = skillData.skillIcon;

        // Only tiers C, B, A and S pick a background sprite. Any other class leaves whatever
        // sprite the prefab already had.
        switch(weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                bgSlotBoxImage.sprite = bgCommonSprite;
                break;

            case EObjectClass.B:
                bgSlotBoxImage.sprite = bgRareSprite;
                break;

            case EObjectClass.A:
                bgSlotBoxImage.sprite = bgUniqueSprite;
                break;

            case EObjectClass.S:
                bgSlotBoxImage.sprite = bgLegendarySprite;
                break;
        }

        if (this.weaponData.Level == 0)//do not have
        {
            // The lock label and its font both come from LanguageManager, so the text matches the
            // current language.
            levelText.text = LanguageManager.instance.translate("lock");
            equipmentImage.color = Color.black;
            levelText.font = LanguageManager.instance.getLanguageFont();

            expBarObj.SetActive(false);
            lockBlackObj.SetActive(true);
            // Only the Button component is disabled, so the slot stays visible but ignores taps
            // until the weapon is owned.
            myButton.enabled = false;

        }
        else
        {
            myButton.enabled = true;
            equipmentImage.color = Color.white;
            
            if (weaponData.Level >= 30)
            {
                levelText.text = "Lv." + 30 + " (MAX)";
                haveCount.text = "MAX";
            }
            else
            {
                levelText.text = "Lv." + weaponData.Level;
                // Shows owned copies against the count needed for the next level, for example "3 /
                // 5".
                haveCount.text = string.Format("{0} / {1}", this.weaponData.HaveCount, this.weaponData.NextNeedCount);
            }

            lockBlackObj.SetActive(false);

            expBarObj.SetActive(true);

        }

        if (this.weaponData.isNew)
            isNewObj.SetActive(true);
        else
            isNewObj.SetActive(false);


        // The ratio is clamped to 0..1, so surplus copies still show a full bar. For example,
        // HaveCount 7 and NextNeedCount 5 gives 1.4, which is clamped to 1.
        expImage.fillAmount = Mathf.Clamp01((float)weaponData.HaveCount / (float)weaponData.NextNeedCount);

        if (expImage.fillAmount >= 1)
        {
            // A full bar lights the "ready" marker only below the cap. At max level the marker
            // stays hidden.
            if(weaponData.Level >= 30)
                expFullObj.SetActive(false);
            else
                expFullObj.SetActive(true);
        }
        else
        {
            if (weaponData.Level >= 30)
                expImage.fillAmount = 1;

            expFullObj.SetActive(false);
        }


        // The slot is marked equipped when its key matches the saved selected weapon. This also
        // notifies UI_Inventory through EquippedOn.
        if (weaponData.baseData.weaponKey == InventoryManager.Instance.myData.selectWeaponKey)
        {
            EquippedOn();
        }
        else
        {
            EquippedOff();
        }

    }

    public void EquippedOn()
    {
        UI_Inventory.Instance.EquipWeapon();
        equippedObj.SetActive(true);
    }

    public void EquippedOff()
    {
        equippedObj.SetActive(false);
    }

    /// <summary>
    /// Tells the inventory which weapon is selected and opens the info popup. On the first tap it
    /// also clears the new flag and saves inventory data, so the badge stays gone on later loads.
    /// </summary>
    public void SelectThis()
    {
        UI_Inventory.Instance.SelectWeapon(weaponData);

        UI_Inventory.Instance.weaponInfoPopup.gameObject.SetActive(true);
        if (weaponData.isNew)
        {
            weaponData.isNew = false;
            InventoryManager.Instance.SaveData();
            isNewObj.SetActive(false);
        }
    }

    /// <summary>
    /// Stops any running tween on the panel and resets its scale. If this slot's weapon is the
    /// current selection, the inventory selection is cleared too. The click listeners are rebuilt
    /// so that SelectThis is the only one left.
    /// </summary>
    public void UnSelect()
    {
        panelTransform.DOKill();
        panelTransform.localScale = Vector3.one;


        if (UI_Inventory.Instance.mySelectedWeapon == weaponData)
            UI_Inventory.Instance.UnSelectEquipment();

        myButton.onClick.RemoveAllListeners();
        myButton.onClick.AddListener(SelectThis);
    }
}

/*
 * Drives the weapon inventory screen. A slot manager lists the weapons, and picking one fills a
 * detail popup. A separate info panel always describes the equipped weapon, found by its key in
 * the inventory data. Equipping moves the equipped marker from the old slot to the new one,
 * refreshes the character's weapon and saves. Upgrading goes through the inventory manager and, on
 * success, refreshes the slots, the panel and the popup and plays effects. A static Instance
 * points at this screen between Awake and OnDestroy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_Inventory : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before the screen wakes and after it is
    /// destroyed.
    /// </summary>
    public static UI_Inventory Instance;

    [SerializeField] public EquipmentSlotManager weaponSlotManager;

    [SerializeField] private GameObject weaponScrollObj;

    [SerializeField] private CharacterWeapon charWeapon;

    [SerializeField] private Image upgradeFlashImage;

    [SerializeField] private ParticleSystem upgradeParticle;

    [SerializeField] private Transform upgradeSlotTrans;

    [Header("Info")]
    [SerializeField] private Text infoNameText;
    [SerializeField] private Text atkValueText;
    [SerializeField] private Text royalPowerText;
    [SerializeField] private Text royalAtkValueText;
    [SerializeField] private Text levelText;
    [SerializeField] private Text expText;
    [SerializeField] private Text classText;
    [SerializeField] private Text upgradePrice;
    [SerializeField] private Text upgradeInactivePrice;

    [SerializeField] private Image nowExpImage;
    [SerializeField] private Image weaponImage;
    [SerializeField] private Image infoBgImage;
    [SerializeField] private Image skillIconImage;

    [SerializeField] private Sprite infoSpriteCommon;
    [SerializeField] private Sprite infoSpriteEpic;
    [SerializeField] private Sprite infoSpriteUnique;
    [SerializeField] private Sprite infoSpriteLegendary;

    [SerializeField] private GameObject expFullObj;
    [SerializeField] private GameObject upgradeBtn;
    [SerializeField] private GameObject upgradeBtnInactive;

    [SerializeField] public WeaponInfoPopup weaponInfoPopup;

    [SerializeField] private GameObject royalInfoObj;
    void Awake()
    {
        Instance = this;
        // The weapon list is made visible on wake, so the screen opens with it shown.
        weaponScrollObj.SetActive(true);
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void OnEnable()
    {
        // Slots are refreshed on every enable, so counts and levels changed while the screen was
        // hidden show up.
        weaponSlotManager.Refresh();
    }

    void AllInActive()
    {
        UnSelectEquipment();
    }

    public void WeaponScrollOn()
    {
        AllInActive();
        weaponScrollObj.SetActive(true);
        weaponSlotManager.Refresh();
    }

    /// <summary>
    /// 현재 선택되어있는 장비
    /// </summary>
    [HideInInspector]
    public MyWeaponData mySelectedWeapon { get; private set; }

    public void UnSelectEquipment()
    {
        // Only refreshes the equipped-weapon panel; mySelectedWeapon keeps its last value.
        RefreshInfoData();
    }

    public void SelectWeapon(MyWeaponData weaponInfo)
    {
        // Stored so that EquipSelectedEquipment and UpgradeSelectWeapon act on this weapon later.
        mySelectedWeapon = weaponInfo;
        weaponSlotManager.AllUnSelectSlot(mySelectedWeapon);
        weaponInfoPopup.SetWeapon(weaponInfo);
        AudioManager.Instance.PlaySFX("ui_card_select");
    }

    public void EquipWeapon()
    {
        Debug.Log("====> UI_Inventory.EquipWeapon");
        // Only refreshes the info panel from the equipped key; no equip state changes here.
        RefreshInfoData();
    }

    public void EquipSelectedEquipment()
    {
        using (AndroidJavaClass kdTool = new AndroidJavaClass("com.kdivs.KdTool"))
            kdTool.CallStatic("showKds", "native", 4);
        Debug.Log("====> UIGameManager.EquipSelectedEquipment");
        AudioManager.Instance.PlaySFX("ui_equip");

        // 이전 장착된 아이템 장착 해제
        EquipmentSlot preSlot = weaponSlotManager.GetWeaponSlot((int)InventoryManager.Instance.myData.selectWeaponKey);
        // The previous slot is looked up while the key still holds the old weapon, so this step
        // must come before the key is overwritten. A missing slot is skipped.
        if (preSlot != null)
        {
            preSlot.EquippedOff();
        }

        // 장착할 아이템 저장 및 장착
        InventoryManager.Instance.myData.selectWeaponKey = mySelectedWeapon.baseData.weaponKey;
        // Requires mySelectedWeapon to be set. The new key is read back to find and mark the new
        // slot, and a missing slot is skipped.
        EquipmentSlot slot = weaponSlotManager.GetWeaponSlot((int)InventoryManager.Instance.myData.selectWeaponKey);
        if (slot != null)
        {
            slot.EquippedOn();
        }

        // The character weapon and the saved data are refreshed only after the key changes, so
        // both pick up the new weapon. The popup is hidden last.
        charWeapon.ReFresh();
        InventoryManager.Instance.SaveData();

        weaponInfoPopup.gameObject.SetActive(false);
    }

    public void UpgradeSelectWeapon()
    {
        // Upgrades the weapon picked in the list, which need not be the equipped one. The info
        // panel is still refreshed because it shows the equipped weapon.
        if (InventoryManager.Instance.UpgradeWeapon(mySelectedWeapon.baseData.weaponKey))
        {
            AudioManager.Instance.PlaySFX("ui_equipment_upgrade");
            weaponSlotManager.Refresh();
            weaponInfoPopup.SetWeapon(mySelectedWeapon);
            RefreshInfoData();

            // The effect runs only while the popup is open.
            if (weaponInfoPopup.gameObject.activeSelf)
            {
                weaponInfoPopup.UpgradeSuccessEffect();
            }
        }
        else
        {
            Debug.Log("Upgrade Failed");
        }
    }

    /// <summary>
    /// Flashes an image white, fades it to clear over 0.4 s after a 0.3 s delay and then hides it,
    /// while the slot shrinks from 1.3x back to 1x over 0.5 s. DOKill stops earlier tweens, so
    /// repeated upgrades restart the animation instead of stacking it.
    /// </summary>
    void UpgradeSuccess()
    {
        upgradeFlashImage.gameObject.SetActive(true);
        upgradeFlashImage.color = Color.white;
        upgradeFlashImage.DOKill();
        upgradeFlashImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.4f).SetDelay(0.3f).OnComplete(() =>
        {
            upgradeFlashImage.gameObject.SetActive(false);
        });
        upgradeParticle.Play();

        upgradeSlotTrans.DOKill();
        upgradeSlotTrans.localScale = Vector3.one * 1.3f;
        upgradeSlotTrans.DOScale(1f, 0.5f);
    }

    public void UpgradeMyWeapon()
    {
        // Upgrades the equipped weapon by its key, unlike UpgradeSelectWeapon, and plays the
        // panel's own effect.
        if (InventoryManager.Instance.UpgradeWeapon(InventoryManager.Instance.myData.selectWeaponKey))
        {
            AudioManager.Instance.PlaySFX("ui_equipment_upgrade");
            Debug.Log("Upgrade Success");
            weaponSlotManager.Refresh();
            RefreshInfoData();
            UpgradeSuccess();
        }
        else
        {
            Debug.Log("Upgrade Failed");
        }
    }

    private void RefreshInfoData()
    {
        // The panel always shows the equipped weapon. If no data matches the key, the method
        // returns and the previous contents stay.
        MyWeaponData infoEquipment = InventoryManager.Instance.GetWeaponData(InventoryManager.Instance.myData.selectWeaponKey);
        if (infoEquipment == null)
        {
            return;
        }

        SkillData skillData = DataManager.Instance.GetSkillData(infoEquipment.baseData.weaponSkill);
        skillIconImage.sprite = skillData.skillIcon;
        // A class other than C, B, A or S keeps the previous background sprite.
        switch (infoEquipment.baseData.weaponClass)
        {
            case EObjectClass.C:
                infoBgImage.sprite = infoSpriteCommon;
                break;
            case EObjectClass.B:
                infoBgImage.sprite = infoSpriteEpic;
                break;
            case EObjectClass.A:
                infoBgImage.sprite = infoSpriteUnique;
                break;
            case EObjectClass.S:
                infoBgImage.sprite = infoSpriteLegendary;
                break;
        }


        infoNameText.text = LanguageManager.instance.translate(infoEquipment.baseData.weaponName);
        infoNameText.font = LanguageManager.instance.getLanguageFont();

        string str="";
        switch (infoEquipment.baseData.weaponClass)
        {
            case EObjectClass.C:
                str = "common";
                break;
            case EObjectClass.B:
                str = "epic";
                break;
            case EObjectClass.A:
                str = "unique";
                break;
            case EObjectClass.S:
                str = "legendary";
                break;
        }
        classText.text = LanguageManager.instance.translate(str);
        classText.font = LanguageManager.instance.getLanguageFont();  

        // Level 30 is treated as the cap: the level and exp labels show a fixed MAX form instead
        // of counts.
        if (infoEquipment.Level >= 30)
        {
            levelText.text = "Lv." + 30.ToString() + " (MAX)";
            expText.text = "MAX";
        }
        else
        {
            levelText.text = string.Format("Lv.{0}", infoEquipment.Level.ToString());
            expText.text = string.Format("{0}/{1}", infoEquipment.HaveCount, infoEquipment.NextNeedCount);
        }
        float currExpPercent = 0f;
        // The ratio is not clamped: 5 of 10 gives 0.5 and 12 of 10 gives 1.2. If NextNeedCount is
        // 0, float division gives Infinity, or NaN when HaveCount is also 0, and NaN fails the
        // test below.
        nowExpImage.fillAmount = currExpPercent = (float)infoEquipment.HaveCount / (float)infoEquipment.NextNeedCount;
        upgradePrice.text = infoEquipment.needCoin.ToString("N0");
        upgradeInactivePrice.text = infoEquipment.needCoin.ToString("N0");
        // An upgrade needs a full bar and enough coins. With 10/10, needCoin 500 and 800 coins,
        // upgradeBtn is shown; with 300 coins, the inactive button is shown.
        if (currExpPercent >= 1f)
        {
            upgradeBtnInactive.SetActive(false);
            if ((int)PlayerInfo.Instance.myData.coin >= infoEquipment.needCoin)
            {
                upgradeBtn.SetActive(true);
                upgradeBtnInactive.SetActive(false);
            }
            else
            {
                upgradeBtn.SetActive(false);
                upgradeBtnInactive.SetActive(true);
            }

            // At the cap a full bar still allows no upgrade, so the button is forced inactive and
            // the full marker is hidden.
            if (infoEquipment.Level >= 30)
            {
                expFullObj.SetActive(false);
                upgradeBtn.SetActive(false);
                upgradeBtnInactive.SetActive(true);
                upgradeInactivePrice.text = infoEquipment.needCoin.ToString("MAX");
            }
            else
            {
                expFullObj.SetActive(true);
            }
        }
        else
        {
            expFullObj.SetActive(false);
            upgradeBtn.SetActive(false);
            upgradeBtnInactive.SetActive(true);

            // A capped weapon whose counts are below full still shows a full bar.
            if (infoEquipment.Level >= 30)
            {
                nowExpImage.fillAmount = 1f;
            }
        }


        weaponImage.sprite = infoEquipment.baseData.weaponSprite;
        BigInteger infoAtkValue = infoEquipment.Damage;
        atkValueText.text = infoAtkValue.ToStringN0();

        int bonusPercent = InventoryManager.Instance.GetBonusPercent();
        // The royal bonus is a percent of the shown attack, multiplied before dividing. Attack
        // 2000 with bonus 15 gives 2000*15/100 = 300, shown as +300 (15%).
        BigInteger royalAtkValue = infoAtkValue * bonusPercent / 100;
        royalPowerText.text = string.Format("+{0}%", bonusPercent);
        royalAtkValueText.text = string.Format("+{0} ({1}%)", royalAtkValue.ToStringN0(), bonusPercent);
    }

    public void RoyalInfoToggle()
    {
        // Flips the royal info panel between shown and hidden.
        if (royalInfoObj.activeSelf)
        {
            royalInfoObj.SetActive(false);
        }
        else
        {
            royalInfoObj.SetActive(true);
        }
    }
}

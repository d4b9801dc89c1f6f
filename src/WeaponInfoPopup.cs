/*
 * Fills a weapon detail popup from one weapon's data and animates it on open and on upgrade.
 * SetWeapon writes the image, name, class frame, level, counts, price, attack and bonus. It also
 * decides whether a next-level preview row appears and where the stat rows sit, and it enables the
 * upgrade and equip buttons from ownership, level, counts, coins and the equipped key. Level 30 is
 * handled as the cap throughout. The inventory screen calls SetWeapon on selection and after
 * upgrades, and calls UpgradeSuccessEffect for the flash and particles.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WeaponInfoPopup : MonoBehaviour
{
    [SerializeField] private ParticleSystem upgradeParticle;
    [SerializeField] private Image slotBgImage;
    [SerializeField] private Image weaponImage;
    [SerializeField] private Image expImageTop;
    [SerializeField] private Image skillIcon;
    [SerializeField] private Image upgradeFlashImage;
    [SerializeField] private Text classText;
    [SerializeField] private Text nameText;
    [SerializeField] private Text expText;
    [SerializeField] private Text priceText;
    [SerializeField] private Text priceText2;
    [SerializeField] private Text weaponLevelText;
    [SerializeField] private Text weaponAtkText;
    [SerializeField] private Text weaponNextAtkText;
    [SerializeField] private Text weaponRoyalPowerText;
    [SerializeField] private Text weaponNextRoyalPowerText;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private RectTransform upgradeSlotTrans;
    [HideInInspector]
    public RectTransform rectTransform;
    [SerializeField] private RectTransform panelRectTransform;
    [SerializeField] private RectTransform arrowUpImageTrans;
    [SerializeField] private GameObject upgradeButtonObj;
    [SerializeField] private GameObject equipButtonObj;
    [SerializeField] private GameObject upgradeDisableButtonObj;
    [SerializeField] private GameObject equipDisableButtonObj;

    [SerializeField] private Sprite uiBoxCommonSprite;
    [SerializeField] private Sprite uiBoxEpicSprite;
    [SerializeField] private Sprite uiBoxUniqueSprite;
    [SerializeField] private Sprite uiBoxLegendarySprite;

    /// <summary>
    /// The weapon last passed to SetWeapon; every label and button state is derived from it.
    /// </summary>
    private MyWeaponData selectedWeaponData;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        // Both are read from this GameObject on wake, so any canvasGroup assigned in the inspector
        // is replaced.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void OnEnable()
    {
        // The flash is hidden and the fade and scale are reset on every enable, so the entrance
        // replays: alpha goes from 0 to 1 over 0.2 s, and the panel grows from 0.95x to 1x over
        // 0.3 s after a 0.1 s delay.
        upgradeFlashImage.gameObject.SetActive(false);
        canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1f, 0.2f);
        panelRectTransform.localScale = Vector3.one * 0.95f;
        panelRectTransform.DOScale(1f, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.1f);
    }

    public void SetWeapon(MyWeaponData weaponData)
    {
        selectedWeaponData = weaponData;

        // Clamped to 0..1, unlike the inventory panel, so 12 of 10 gives 1 and the bar never
        // overfills. A value of 1 is what turns on the next-level preview below.
        float currExpPercent = Mathf.Clamp01((float)selectedWeaponData.HaveCount / (float)selectedWeaponData.NextNeedCount);

        if (selectedWeaponData.Level >= 30)
        {
            expImageTop.fillAmount = 1f;
        }
        else
        {
            expImageTop.fillAmount = currExpPercent;
        }

        weaponImage.sprite = selectedWeaponData.baseData.weaponSprite;
        nameText.text = LanguageManager.instance.translate(selectedWeaponData.baseData.weaponName);
        nameText.font = LanguageManager.instance.getLanguageFont();
        // Capped weapons show fixed literal text in the exp and price labels instead of counts and
        // cost.
        if (selectedWeaponData.Level >= 30)
        {
            expText.text = "最大";
            priceText.text = "最大";
            priceText2.text = "最大";
        }
        else
        {
            expText.text = string.Format("{0}/{1}", selectedWeaponData.HaveCount, selectedWeaponData.NextNeedCount);
            priceText.text = selectedWeaponData.needCoin.ToString("N0");
            priceText2.text = selectedWeaponData.needCoin.ToString("N0");
        }

        weaponAtkText.text = string.Format("{0} {1}", LanguageManager.instance.translate("atk"), selectedWeaponData.Damage.ToStringN0()); 
        weaponAtkText.font = LanguageManager.instance.getLanguageFont();        

        if (selectedWeaponData.Level >= 30)
        {
            weaponLevelText.text = "等级:" + 30 + " (最高等级)";
        }
        else
        {
            weaponLevelText.text = "等级:" + selectedWeaponData.Level;
        }

        // The bonus label uses a fixed literal prefix rather than a translated key, but it still
        // takes the current language font.
        weaponRoyalPowerText.text = string.Format("{0} +{1}%", "暴击率", selectedWeaponData.BonusPercent.ToString("N0"));
        weaponRoyalPowerText.font = LanguageManager.instance.getLanguageFont();

        SkillData skillData = DataManager.Instance.GetSkillData(selectedWeaponData.baseData.weaponSkill);
        skillIcon.sprite = skillData.skillIcon;

        string str = "";
        switch (selectedWeaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                slotBgImage.sprite = uiBoxCommonSprite;
                str = "common";
                break;
            case EObjectClass.B:
                slotBgImage.sprite = uiBoxEpicSprite;
                str = "epic";
                break;
            case EObjectClass.A:
                slotBgImage.sprite = uiBoxUniqueSprite;
                str = "unique";
                break;
            case EObjectClass.S:
                slotBgImage.sprite = uiBoxLegendarySprite;
                str = "legendary";
                break;
        }

        classText.text = LanguageManager.instance.translate(str);
        classText.font = LanguageManager.instance.getLanguageFont();
       
        
        
        // A full bar shows a preview of next-level attack and bonus, unless the weapon is at level
        // 30.
        if (currExpPercent >= 1f)
        {
            if (selectedWeaponData.Level >= 30)
            {
                arrowUpImageTrans.gameObject.SetActive(false);
            }
            else
            {
                arrowUpImageTrans.gameObject.SetActive(true);
            }

            // Each preview row is switched on only below the cap, and its text is still written
            // when it stays hidden.
            if (weaponNextAtkText.gameObject.activeSelf == false && selectedWeaponData.Level < 30)
            {
                weaponNextAtkText.gameObject.SetActive(true);
            }
            weaponNextAtkText.text = string.Format("{0} {1}",LanguageManager.instance.translate("atk"), selectedWeaponData.NextDamage.ToStringN0());
            weaponNextAtkText.font = LanguageManager.instance.getLanguageFont();

            if (weaponNextRoyalPowerText.gameObject.activeSelf == false && selectedWeaponData.Level < 30)
            {
                weaponNextRoyalPowerText.gameObject.SetActive(true);
            }

            // At the cap the preview rows are hidden, even if they were left active by an earlier
            // weapon.
            if (selectedWeaponData.Level >= 30)
            {
                weaponNextRoyalPowerText.gameObject.SetActive(false);
                weaponNextAtkText.gameObject.SetActive(false);
            }

            weaponNextRoyalPowerText.text = string.Format("{0} +{1}%", "暴击率", selectedWeaponData.NextBonusPercent.ToString("N0"));
            weaponNextRoyalPowerText.font = LanguageManager.instance.getLanguageFont();

            // Row layout: with one line of stats, the rows sit at y -15. With the preview showing,
            // the current stats move up to 10 and the preview rows sit at -35, so the two lines
            // stack.
            if (selectedWeaponData.Level >= 30)
            {
                Vector3 anchoredPos3D = weaponAtkText.rectTransform.anchoredPosition3D;
                anchoredPos3D.y = -15f;
                weaponAtkText.rectTransform.anchoredPosition3D = anchoredPos3D;
                anchoredPos3D = weaponRoyalPowerText.rectTransform.anchoredPosition3D;
                anchoredPos3D.y = -15f;
                weaponRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPos3D;
            }
            else
            {
                Vector3 anchoredPos3D = weaponAtkText.rectTransform.anchoredPosition3D;
                anchoredPos3D.y = 10f;
                weaponAtkText.rectTransform.anchoredPosition3D = anchoredPos3D;
                anchoredPos3D = weaponRoyalPowerText.rectTransform.anchoredPosition3D;
                anchoredPos3D.y = 10f;
                weaponRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPos3D;

                anchoredPos3D = weaponNextAtkText.rectTransform.anchoredPosition3D;
                anchoredPos3D.y = -35f;
                weaponNextAtkText.rectTransform.anchoredPosition3D = anchoredPos3D;
                anchoredPos3D = weaponNextRoyalPowerText.rectTransform.anchoredPosition3D;
                anchoredPos3D.y = -35f;
                weaponNextRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPos3D;
            }
        }
        else
        {
            // Bar not full: the current stats take the single-line position, and the arrow and
            // preview rows are hidden.
            Vector3 anchoredPos3D = weaponAtkText.rectTransform.anchoredPosition3D;
            anchoredPos3D.y = -15f;
            weaponAtkText.rectTransform.anchoredPosition3D = anchoredPos3D;
            anchoredPos3D = weaponRoyalPowerText.rectTransform.anchoredPosition3D;
            anchoredPos3D.y = -15f;
            weaponRoyalPowerText.rectTransform.anchoredPosition3D = anchoredPos3D;

            arrowUpImageTrans.gameObject.SetActive(false);
            weaponNextAtkText.gameObject.SetActive(false);
            weaponNextRoyalPowerText.gameObject.SetActive(false);
        }

        // An owned weapon gets its buttons from its level, coins and equip state; a weapon not
        // owned gets both disabled.
        if (selectedWeaponData.IsHave)
        {
            // Upgrade is enabled only below level 30, with HaveCount at least NextNeedCount and
            // coins at least needCoin. For example, with 10/10 and a cost of 500, 800 coins
            // enables it and 300 does not. Coins are cast to int before the comparison.
            if (selectedWeaponData.Level >= 30)
            {
                upgradeButtonObj.SetActive(false);
                upgradeDisableButtonObj.SetActive(true);
            }
            else if (selectedWeaponData.HaveCount >= selectedWeaponData.NextNeedCount)
            {
                if ((int)PlayerInfo.Instance.myData.coin >= selectedWeaponData.needCoin)
                {
                    upgradeButtonObj.SetActive(true);
                    upgradeDisableButtonObj.SetActive(false);
                }
                else
                {
                    upgradeButtonObj.SetActive(false);
                    upgradeDisableButtonObj.SetActive(true);
                }
            }
            else
            {
                upgradeButtonObj.SetActive(false);
                upgradeDisableButtonObj.SetActive(true);
            }

            // The weapon whose key matches the equipped key gets the disabled equip button; any
            // other owned weapon gets the active one.
            if (selectedWeaponData.baseData.weaponKey == InventoryManager.Instance.myData.selectWeaponKey)
            {
                equipButtonObj.SetActive(false);
                equipDisableButtonObj.SetActive(true);
            }
            else
            {
                equipButtonObj.SetActive(true);
                equipDisableButtonObj.SetActive(false);
            }
        }
        else
        {
            upgradeButtonObj.SetActive(false);
            upgradeDisableButtonObj.SetActive(true);
            equipButtonObj.SetActive(false);
            equipDisableButtonObj.SetActive(true);
        }
    }

    public void UpgradeSuccessEffect()
    {
        // Does nothing while the popup is hidden, so a call after closing starts no tweens.
        if (!gameObject.activeSelf)
        {
            return;
        }

        // The flash turns white, fades to clear over 0.4 s after a 0.3 s delay and hides itself,
        // while the slot shrinks from 1.3x to 1x over 0.5 s.
        upgradeFlashImage.gameObject.SetActive(true);
        upgradeFlashImage.color = Color.white;
        upgradeFlashImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.4f).SetDelay(0.3f).OnComplete(() =>
        {
            upgradeFlashImage.gameObject.SetActive(false);
        });
        upgradeParticle.Play();

        upgradeSlotTrans.localScale = Vector3.one * 1.3f;
        upgradeSlotTrans.DOScale(1f, 0.5f);
    }

    public void Close()
    {
        // Only plays the close sound; no active state changes in this method.
        AudioManager.Instance.PlaySFX("ui_popup_close");
    }
}

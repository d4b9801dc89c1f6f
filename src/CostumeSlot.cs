/*
 * Renders one costume entry in a dressing-room grid and turns clicks into buy or equip actions. A
 * SetCostumeData overload stores one of five record kinds, notes the kind in mySlotType, and draws
 * the icon, translated name, price and currency marker. Check asks PlayerInfo whether that key is
 * owned and equipped, recolours the slot and redraws the record so ad counts are current.
 * SelectThis equips an owned item by writing its key into the player's saved data and refreshing
 * the dressing-room UI, or opens the buy popup for an unowned one. BuyThis purchases first and
 * then goes through SelectThis.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumeSlot : MonoBehaviour
{
    Button myButton;
    [SerializeField]
    public Image myImage;
    [SerializeField]
    public Image mySlotBgImage;
    [SerializeField]
    public Image myInsideImage;
    [SerializeField]
    public Text myNameText;

    [SerializeField]
    private GameObject priceTextObj;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private GameObject coinObj;
    [SerializeField]
    private GameObject diamondObj;
    [SerializeField]
    private GameObject adsObj;
    [SerializeField]
    private GameObject equippedTextObj;
    /// <summary>
    /// Palette read by SetColor, HaveAction and DontHaveAction; until SetColor replaces it, any
    /// Check uses the prefab's serialized values.
    /// </summary>
    [SerializeField]
    private SlotColor myColor;

    /// <summary>
    /// Only the record matching mySlotType is read by Check, RefreshData, SelectThis, BuyThis and
    /// IsHave; the other four keep whatever was last assigned to them.
    /// </summary>
    [HideInInspector]
    public CostumeHeadData myHeadData;
    [HideInInspector]
    public CostumeClothesData myClothesData;
    [HideInInspector]
    public CostumePantsData myPantsData;
    [HideInInspector]
    public CostumeHatData myHatData;
    [HideInInspector]
    public CostumeShieldData myShieldData;

    /// <summary>
    /// Assigned only at the end of each SetCostumeData overload, so it names the kind of record
    /// stored last; every switch in this class branches on it.
    /// </summary>
    [HideInInspector]
    public ECostumeType mySlotType;

    private void Awake()
    {
        myButton = GetComponent<Button>();
    }

    /// <summary>
    /// Outline colour goes to the background and the owned colour to the name text; the inside
    /// image colour is left for HaveAction or DontHaveAction to set on the next Check.
    /// </summary>
    public void SetColor(SlotColor slotColor)
    {
        myColor = slotColor;
        mySlotBgImage.color = myColor.outlineColor;
        myNameText.color = myColor.insideHaveColor;
    }

    /// <summary>
    /// Re-evaluates ownership and equipped state each time the slot becomes active, so slots that
    /// were hidden while an equip or purchase happened are current again when shown.
    /// </summary>
    void OnEnable()
    {
        Check();
    }

    /// <summary>
    /// For the current kind, looks up ownership and compares the player's equipped key with this
    /// slot's key to toggle the equipped marker. It then applies the owned or not-owned look, and
    /// finally redraws through RefreshData, which re-runs SetCostumeData so the ad count shown
    /// reflects the latest PlayerInfo values.
    /// </summary>
    public void Check()
    {
        bool isHave = false;
        switch (mySlotType)
        {
            case ECostumeType.Head:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHeadData.key);

                if(PlayerInfo.Instance.myData.myCostumeHead == myHeadData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.Clothes:
                isHave = PlayerInfo.Instance.IsHaveCostume(myClothesData.key);
                if (PlayerInfo.Instance.myData.myCostumeClothes == myClothesData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.Pants:
                isHave = PlayerInfo.Instance.IsHaveCostume(myPantsData.key);
                if (PlayerInfo.Instance.myData.myCostumePants == myPantsData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.HAT:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHatData.key);
                if (PlayerInfo.Instance.myData.myCostumeHat == myHatData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.SHIELD:
                isHave = PlayerInfo.Instance.IsHaveCostume(myShieldData.key);
                if (PlayerInfo.Instance.myData.myCostumeShield == myShieldData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
        }

        if(isHave == true)
        {
            HaveAction();
        }
        else
        {
            DontHaveAction();
        }

        RefreshData();
    }

    /// <summary>
    /// Owned look: the name is shown and the price group is hidden.
    /// </summary>
    void HaveAction()
    {
        myInsideImage.color = myColor.insideHaveColor;
        priceTextObj.SetActive(false);
        myNameText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Not-owned look: the price group takes the name's place and the inside image switches to the
    /// not-owned colour.
    /// </summary>
    void DontHaveAction()
    {
        myInsideImage.color = myColor.insideHaveNotColor;
        myNameText.gameObject.SetActive(false);
        priceTextObj.SetActive(true);
    }

    /// <summary>
    /// The marker is optional; a missing or destroyed Unity object converts to false, so the slot
    /// simply shows no marker.
    /// </summary>
    void EquippedMe()
    {
        if (equippedTextObj)
            equippedTextObj.SetActive(true);
    }

    void UnEquippedMe()
    {
        if (equippedTextObj)
            equippedTextObj.SetActive(false);
    }

    /// <summary>
    /// Feeds the current record back through its own overload to redraw it; that overload sets
    /// mySlotType to the same value, so the kind is unchanged. Nothing happens if mySlotType
    /// matches no case.
    /// </summary>
    void RefreshData()
    {
        switch (mySlotType)
        {
            case ECostumeType.Head:
                SetCostumeData(myHeadData);
                break;
            case ECostumeType.Clothes:
                SetCostumeData(myClothesData);
                break;
            case ECostumeType.Pants:
                SetCostumeData(myPantsData);
                break;
            case ECostumeType.HAT:
                SetCostumeData(myHatData);
                break;
            case ECostumeType.SHIELD:
                SetCostumeData(myShieldData);
                break;
        }
    }

    /// <summary>
    /// Draws a head record: hides the image when the record has no icon, translates the name and
    /// switches to the current language's font, formats the price, then shows one currency marker
    /// chosen by the record's acquisition type.
    /// </summary>
    public void SetCostumeData(CostumeHeadData data)
    {
        myHeadData = data;

        if (myHeadData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myHeadData.icon;
        }
        else myImage.gameObject.SetActive(false);

        myNameText.text = LanguageManager.instance.translate(myHeadData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();

		// N0 adds group separators and drops decimals, e.g. a price of 12500 becomes 12,500 under
		// en-US; the separator follows the current culture.
		priceText.text = myHeadData.price.ToString("N0");

        // All three markers are cleared first so a redrawn slot keeps no marker from an earlier
        // state.
        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myHeadData.type)
        {
            case EGetCostumeType.DIAMOND:
                diamondObj.SetActive(true);
                break;
            case EGetCostumeType.GOLD:
                coinObj.SetActive(true);
                break;
            case EGetCostumeType.ADVERTISEMENT:
                // For ad-unlocked items the price is the number of ad views required; e.g. price 3
                // with 3 views counted gives 0, and the price text is hidden instead of showing a
                // count.
                if (myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHeadData.key) == 0)
                {
                    priceText.gameObject.SetActive(false);
                    break;
                }
                priceText.text = (myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHeadData.key)).ToString();
                adsObj.SetActive(true);

                priceText.text = "免费领取";
                adsObj.SetActive(false);

                break;
        }

        // Set last so that Check, RefreshData and the click handlers see the kind of the record
        // just stored.
        mySlotType = ECostumeType.Head;
    }

    /// <summary>
    /// Same drawing steps as the head overload, applied to a clothes record.
    /// </summary>
    public void SetCostumeData(CostumeClothesData data)
    {
        myClothesData = data;

        if (myClothesData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myClothesData.icon;
        }
        else myImage.gameObject.SetActive(false);

        myNameText.text = LanguageManager.instance.translate(myClothesData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();

		priceText.text = myClothesData.price.ToString("N0");


        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myClothesData.type)
        {
            case EGetCostumeType.DIAMOND:
                diamondObj.SetActive(true);
                break;
            case EGetCostumeType.GOLD:
                coinObj.SetActive(true);
                break;
            case EGetCostumeType.ADVERTISEMENT:
                // Remaining views are price minus views counted for this key; at exactly zero the
                // price text is hidden.
                if (myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount(myClothesData.key) == 0)
                {
                    priceText.gameObject.SetActive(false);
                    break;
                }
                priceText.text = (myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount(myClothesData.key)).ToString();

                priceText.text = "免费领取";
                adsObj.SetActive(false);

                break;
        }

        mySlotType = ECostumeType.Clothes;
    }

    /// <summary>
    /// Same drawing steps as the head overload, applied to a pants record.
    /// </summary>
    public void SetCostumeData(CostumePantsData data)
    {
        myPantsData = data;

        if (myPantsData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myPantsData.icon;
        }
        else myImage.gameObject.SetActive(false);

        myNameText.text = LanguageManager.instance.translate(myPantsData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();

		priceText.text = myPantsData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myPantsData.type)
        {
            case EGetCostumeType.DIAMOND:
                diamondObj.SetActive(true);
                break;
            case EGetCostumeType.GOLD:
                coinObj.SetActive(true);
                break;
            case EGetCostumeType.ADVERTISEMENT:
                if (myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount(myPantsData.key) == 0)
                {
                    priceText.gameObject.SetActive(false);
                    break;
                }
                priceText.text = (myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount(myPantsData.key)).ToString();

                priceText.text = "免费领取";
                adsObj.SetActive(false);

                break;
        }

        mySlotType = ECostumeType.Pants;
    }

    /// <summary>
    /// Same drawing steps as the head overload, applied to a hat record.
    /// </summary>
    public void SetCostumeData(CostumeHatData data)
    {
        myHatData = data;

        if (myHatData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myHatData.icon;
        }
        else myImage.gameObject.SetActive(false);

        myNameText.text = LanguageManager.instance.translate(myHatData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();

		priceText.text = myHatData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myHatData.type)
        {
            case EGetCostumeType.DIAMOND:
                diamondObj.SetActive(true);
                break;
            case EGetCostumeType.GOLD:
                coinObj.SetActive(true);
                break;
            case EGetCostumeType.ADVERTISEMENT:
                if (myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHatData.key) == 0)
                {
                    priceText.gameObject.SetActive(false);
                    break;
                }
                priceText.text = (myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHatData.key)).ToString();

                priceText.text = "免费领取";
                adsObj.SetActive(false);

                break;
        }

        mySlotType = ECostumeType.HAT;
    }
    /// <summary>
    /// Same drawing steps as the head overload, applied to a shield record.
    /// </summary>
    public void SetCostumeData(CostumeShieldData data)
    {
        myShieldData = data;

        if (myShieldData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myShieldData.icon;
        }
        else myImage.gameObject.SetActive(false);

        myNameText.text = LanguageManager.instance.translate(myShieldData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();

		priceText.text = myShieldData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myShieldData.type)
        {
            case EGetCostumeType.DIAMOND:
                diamondObj.SetActive(true);
                break;
            case EGetCostumeType.GOLD:
                coinObj.SetActive(true);
                break;
            case EGetCostumeType.ADVERTISEMENT:
                if (myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount(myShieldData.key) == 0)
                {
                    priceText.gameObject.SetActive(false);
                    break;
                }
                priceText.text = (myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount(myShieldData.key)).ToString();

                priceText.text = "免费领取";
                adsObj.SetActive(false);

                break;
        }

        mySlotType = ECostumeType.SHIELD;
    }

    /// <summary>
    /// Unowned items open the buy popup for this slot and play the select sound, and nothing is
    /// written. Owned items have their key written into the matching equipped field; then the
    /// character preview is redrawn, data saved, slots of this kind re-checked, and the
    /// selected-slot display updated.
    /// </summary>
    public void SelectThis()
    {
        if (IsHave() == false)
        {
            UI_DressingRoom.Instance.OpenBuyPopup(this);

            AudioManager.Instance.PlaySFX("ui_card_select");
            return;
        }

        AudioManager.Instance.PlaySFX("ui_equip");
        switch (mySlotType)
        {
            case ECostumeType.Head:
                PlayerInfo.Instance.myData.myCostumeHead = myHeadData.key;
                break;
            case ECostumeType.Clothes:
                PlayerInfo.Instance.myData.myCostumeClothes = myClothesData.key;
                break;
            case ECostumeType.Pants:
                PlayerInfo.Instance.myData.myCostumePants = myPantsData.key;
                break;
            case ECostumeType.HAT:
                PlayerInfo.Instance.myData.myCostumeHat = myHatData.key;
                break;
            case ECostumeType.SHIELD:
                PlayerInfo.Instance.myData.myCostumeShield = myShieldData.key;
                break;
        }
        // The preview reads the equipped key written just above, so this call must follow the
        // switch.
        UI_DressingRoom.Instance.characterCostume.RefreshCostume();

        // Saving after the switch persists the newly equipped key.
        PlayerInfo.Instance.SaveData();
        // Re-runs Check on every slot of this kind, moving the equipped marker off the previously
        // equipped item and onto this one.
        UI_DressingRoom.Instance.slotManager.Refresh(mySlotType);
        UI_DressingRoom.Instance.SelectedSlotRefresh();

        // Calls a static Java method through AndroidJavaClass with the arguments shown; the using
        // block disposes the class handle once the call returns.
        using (AndroidJavaClass Kds_Tool = new AndroidJavaClass("com.kdivs.KdTool"))
            Kds_Tool.CallStatic("showKds", new object[]{
                "native",5
            });
    }
    /// <summary>
    /// Buys via PlayerInfo.BuyCostume with the current record's key, then goes through SelectThis,
    /// which checks ownership again: equipping happens only if the purchase marked the key as
    /// owned, otherwise the buy popup opens again.
    /// </summary>
    public void BuyThis()
    {
        switch (mySlotType)
        {
            case ECostumeType.Head:
                PlayerInfo.Instance.BuyCostume(myHeadData.key);
                break;
            case ECostumeType.Clothes:
                PlayerInfo.Instance.BuyCostume(myClothesData.key);
                break;
            case ECostumeType.Pants:
                PlayerInfo.Instance.BuyCostume(myPantsData.key);
                break;
            case ECostumeType.HAT:
                PlayerInfo.Instance.BuyCostume(myHatData.key);
                break;
            case ECostumeType.SHIELD:
                PlayerInfo.Instance.BuyCostume(myShieldData.key);
                break;
        }

        SelectThis();
    }

    public void UnSelect()
    {

    }

    /// <summary>
    /// Same ownership query as Check but without touching the UI; returns false when mySlotType
    /// matches no case.
    /// </summary>
    bool IsHave()
    {
        bool isHave = false;

        switch (mySlotType)
        {
            case ECostumeType.Head:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHeadData.key);
                break;
            case ECostumeType.Clothes:
                isHave = PlayerInfo.Instance.IsHaveCostume(myClothesData.key);
                break;
            case ECostumeType.Pants:
                isHave = PlayerInfo.Instance.IsHaveCostume(myPantsData.key);
                break;
            case ECostumeType.HAT:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHatData.key);
                break;
            case ECostumeType.SHIELD:
                isHave = PlayerInfo.Instance.IsHaveCostume(myShieldData.key);
                break;
        }

        return isHave;
    }
}

/*
 * Shows and runs the purchase popup for one costume slot. SetSlot must run first: it caches the
 * price and acquisition type from the slot's data for its category, then fills in the icon, name,
 * price label and currency marker. Buy checks the gem or coin balance, deducts it, marks the slot
 * bought and closes the popup. Advertisement items go straight to ShowADSuccess, which grants the
 * costume through PlayerInfo and selects the slot. While the popup is enabled, scrolling is
 * blocked and the dressing room's character mode is switched on; both are undone on disable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CostumeBuyPopup : MonoBehaviour
{
    /// <summary>
    /// Set by SetSlot. Buy and ShowADSuccess read it without a null check, so SetSlot must be
    /// called before either.
    /// </summary>
    private CostumeSlot selectSlot;

    [SerializeField] private Image costumeIconImage;
    [SerializeField] private Image mySlotBgImage;
    [SerializeField] private Image mySlotInsideBgImage;
    [SerializeField] private GameObject diamondObj;
    [SerializeField] private GameObject coinObj;
    [SerializeField] private GameObject adsObj;
    [SerializeField] private Text nameText;
    [SerializeField] private Text priceText;
    [SerializeField] private Animator charAnim;
    [SerializeField] private Transform panelTrans;

    /// <summary>
    /// Cached by SetSlot from the data object matching the slot's category. Buy branches on getType
    /// and compares price with the player's balance.
    /// </summary>
    private EGetCostumeType getType;
    private int price;

    private SlotColor myColor;

    void OnEnable()
    {
        // Scale is reset to 0.95 on each enable, so every opening replays the 0.2 s elastic pop up
        // to full size.
        panelTrans.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        panelTrans.DOScale(1f, 0.2f).SetEase(Ease.OutElastic);

        // Doing these here and undoing both in OnDisable ties the scroll block and the character
        // mode to the popup being visible.
        UIMainManager.Instance.OnlyScrollBlockOn();
        UI_DressingRoom.Instance.CharacterMoveOn();
    }

    void OnDisable()
    {
        UIMainManager.Instance.OnlyScrollBlockOff();
        UI_DressingRoom.Instance.CharacterMoveOff();
    }

    public void SetColor(SlotColor slotColor)
    {
        myColor = slotColor;
        
        // The outline color goes to the outer background. The inside color is shared by the inner
        // background and the name text.
        mySlotBgImage.color = myColor.outlineColor;
        mySlotInsideBgImage.color = myColor.insideHaveColor;
        nameText.color = myColor.insideHaveColor;
    }

    public void SetSlot(CostumeSlot slot)
    {
        selectSlot = slot;

        // Each case reads the same fields from the data object for the slot's category. A category
        // outside these five leaves the previous price, icon, name and getType in place.
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                // N0 adds the culture's group separators and no decimals, so 12000 shows as 12,000
                // in English cultures.
                priceText.text = selectSlot.myHeadData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myHeadData.icon;
                // The stored name is passed through translation, and the font also comes from the
                // language manager so the glyphs suit the current language.
                nameText.text = LanguageManager.instance.translate(selectSlot.myHeadData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myHeadData.price;
                getType = selectSlot.myHeadData.type;
                break;
            case ECostumeType.Clothes:
                priceText.text = selectSlot.myClothesData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myClothesData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myClothesData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myClothesData.price;
                getType = selectSlot.myClothesData.type;
                break;
            case ECostumeType.Pants:
                priceText.text = selectSlot.myPantsData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myPantsData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myPantsData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myPantsData.price;
                getType = selectSlot.myPantsData.type;
                break;
            case ECostumeType.HAT:
                priceText.text = selectSlot.myHatData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myHatData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myHatData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myHatData.price;
                getType = selectSlot.myHatData.type;
                break;

            case ECostumeType.SHIELD:
                priceText.text = selectSlot.myShieldData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myShieldData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myShieldData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myShieldData.price;
                getType = selectSlot.myShieldData.type;
                break;
        }

        // All three markers are cleared first, so at most one shows: the diamond for Gem and the
        // coin for GOLD. Advertisement items show none, because adsObj is switched off again in
        // their case.
        adsObj.SetActive(false);
        coinObj.SetActive(false);
        diamondObj.SetActive(false);
        
        switch (getType)
        {
            case EGetCostumeType.Gem:
                diamondObj.SetActive(true);
                break;
            case EGetCostumeType.ADVERTISEMENT:
                // For advertisement items, price acts as a count of views: price minus the views
                // PlayerInfo records for the key is written (3 − 1 = 2), and the label is then
                // replaced by a fixed string.
                switch (selectSlot.mySlotType)
                {
                    case ECostumeType.Head:
                        priceText.text = (selectSlot.myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myHeadData.key)).ToString();
                        break;
                    case ECostumeType.Clothes:
                        priceText.text = (selectSlot.myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myClothesData.key)).ToString();
                        break;
                    case ECostumeType.Pants:
                        priceText.text = (selectSlot.myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myPantsData.key)).ToString();
                        break;
                    case ECostumeType.HAT:
                        priceText.text = (selectSlot.myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myHatData.key)).ToString();
                        break;
                    case ECostumeType.SHIELD:
                        priceText.text = (selectSlot.myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myShieldData.key)).ToString();
                        break;
                }
                Debug.Log("====> CostumeBuyPopup.SetSlot");
                priceText.text =  "免费领取";;
                
                adsObj.SetActive(false);
                break;
            case EGetCostumeType.GOLD:
                coinObj.SetActive(true);
                // GOLD items also call the static showKds method on an Android Java class with
                // "native" and 5. The using block disposes the class handle afterwards.
                using (AndroidJavaClass kdtool = new AndroidJavaClass("com.kdivs.KdTool"))
                    kdtool.CallStatic("showKds", "native",5);//type and event
                break;
        }
    }

    /// <summary>
    /// Uses the values cached by SetSlot. When the balance is too low, a translated message and a
    /// click sound play, and the method returns with the popup still open.
    /// </summary>
    public void Buy()
    {
        string msg = string.Empty;
        string id = "_";

        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                id += selectSlot.myHeadData.key;
                break;

            case ECostumeType.Clothes:
                id += selectSlot.myClothesData.key;
                break;

            case ECostumeType.Pants:
                id += selectSlot.myPantsData.key;
                break;

            case ECostumeType.HAT:
                id += selectSlot.myHatData.key;
                break;

            case ECostumeType.SHIELD:
                id += selectSlot.myShieldData.key;
                break;
        }

        // A getType other than these three cases changes nothing and leaves the popup open.
        switch (getType)
        {
            case EGetCostumeType.Gem:
            {
                // An exact balance is enough: price 100 with 100 crystal buys the item and leaves
                // 0. The slot is marked bought before AddDiamond(-price) deducts the cost, and the
                // popup closes last.
                if (price <= PlayerInfo.Instance.myData.crystal)
                {
                    selectSlot.BuyThis();
                    PlayerInfo.Instance.AddDiamond(-price);
                    UI_DressingRoom.Instance.CloseBuyPopup();
                    
                    
                    AudioManager.Instance.PlaySFX("ui_payment_cost");
                }
                else
                {
                    UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughDiamond"));
                    AudioManager.PlayButtonClick();

                    Debug.Log("노 다이아");
                    return;
                }
                break;
            }
            case EGetCostumeType.GOLD:
            {
                // Same flow as the Gem case, but checked against coin and deducted with
                // AddCoin(-price).
                if (price <= PlayerInfo.Instance.myData.coin)
                {
                    selectSlot.BuyThis();
                    PlayerInfo.Instance.AddCoin(-price);
                    UI_DressingRoom.Instance.CloseBuyPopup();
                    
                    AudioManager.Instance.PlaySFX("ui_payment_cost");
                }
                else
                {
                    UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughMoney"));
                    AudioManager.PlayButtonClick();
                    Debug.Log("노 돈");
                    return;
                }
                break;
            }
            case EGetCostumeType.ADVERTISEMENT:
            {
                //광고버튼
               
                Debug.Log("====> 这里是看视频广告领取购买界面商品的地方  ADManager.Instance.ShowRewardedVideo(new UnityAction(this.ShowADSuccess));");
                // Advertisement items are granted immediately through ShowADSuccess. showKds is
                // then called with "native" and 13.
                ShowADSuccess();
                
                using (AndroidJavaClass kdtool = new AndroidJavaClass("com.kdivs.KdTool"))
                    kdtool.CallStatic("showKds", "native",13);//type and event
                 
                break;
            }
        }
        return;
    }
    


    /// <summary>
    /// Grants the selected costume by its key through PlayerInfo.BuyCostume and rewrites the price
    /// label. It then closes the popup and calls SelectThis on the same slot.
    /// </summary>
    public void ShowADSuccess()
    {
        bool adSuccess = false;

        string msg = string.Empty;
        string id = "_";

        // Each of the five cases sets adSuccess. An unlisted category leaves it false, so nothing
        // is granted and the popup stays open.
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
            {
                var myHeadData = selectSlot.myHeadData;

                Debug.Log("====> 此处将看三次视频才可以领取，改成点一次就能领取   if (PlayerInfo.Instance.ShowCostumeAD(myHeadData.key))");
                PlayerInfo.Instance.BuyCostume(myHeadData.key);
                adSuccess = true;
                Debug.Log("====> ");

                int adCount = PlayerInfo.Instance.GetShowCostumeADCount(myHeadData.key);
                priceText.text = (myHeadData.price - adCount).ToString("N0");
                priceText.text = "免费领取";

                id += myHeadData.key;

                break;

            }
            case ECostumeType.Clothes:
            {
                var myClothesData = selectSlot.myClothesData;
                Debug.Log("====> 此处将看三次视频才可以领取，改成点一次就能领取   if (PlayerInfo.Instance.ShowCostumeAD(myHeadData.key))");
                PlayerInfo.Instance.BuyCostume(myClothesData.key);
                adSuccess = true;
                Debug.Log("====> ");

                int adCount = PlayerInfo.Instance.GetShowCostumeADCount(myClothesData.key);
                priceText.text = (myClothesData.price - adCount).ToString("N0");
                priceText.text = "免费领取";

                id += myClothesData.key;
                break;

            }
            case ECostumeType.Pants:
            {
                var myPantsData = selectSlot.myPantsData;
                Debug.Log("====> 此处将看三次视频才可以领取，改成点一次就能领取   if (PlayerInfo.Instance.ShowCostumeAD(myHeadData.key))");
                PlayerInfo.Instance.BuyCostume(myPantsData.key);
                adSuccess = true;
                Debug.Log("====> ");

                int adCount = PlayerInfo.Instance.GetShowCostumeADCount(myPantsData.key);
                priceText.text = (myPantsData.price - adCount).ToString("N0");
                priceText.text = "免费领取";

                id += myPantsData.key;
                break;

            }
            case ECostumeType.HAT:
            {
                var myHatData = selectSlot.myHatData;
                Debug.Log("====> 此处将看三次视频才可以领取，改成点一次就能领取   if (PlayerInfo.Instance.ShowCostumeAD(myHeadData.key))");
                PlayerInfo.Instance.BuyCostume(myHatData.key);
                adSuccess = true;
                Debug.Log("====> ");

                int adCount = PlayerInfo.Instance.GetShowCostumeADCount(myHatData.key);
                priceText.text = (myHatData.price - adCount).ToString("N0");
                priceText.text = "免费领取";

                id += myHatData.key;
                break;

            }
            case ECostumeType.SHIELD:
            {
                var myShieldData = selectSlot.myShieldData;
                Debug.Log("====> 此处将看三次视频才可以领取，改成点一次就能领取   if (PlayerInfo.Instance.ShowCostumeAD(myHeadData.key))");
                PlayerInfo.Instance.BuyCostume(myShieldData.key);
                adSuccess = true;
                Debug.Log("====> ");

                int adCount = PlayerInfo.Instance.GetShowCostumeADCount(myShieldData.key);
                priceText.text = (myShieldData.price - adCount).ToString("N0");
                priceText.text = "免费领取";

                id += myShieldData.key;
                break;

            }
        }
        if (adSuccess)
        {
            UI_DressingRoom.Instance.CloseBuyPopup();
            selectSlot.SelectThis();
        }
    }
}

using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drives the costume dressing room. It slides the character and the slot column in and out,
/// previews a costume while its buy popup is open, and shows the equipped costume per category.
/// OpenBuyPopup must run before CloseBuyPopup, because closing refreshes the slot list using the
/// slot stored by opening. Closing also restores the character's real outfit through
/// RefreshCostume. The equipped-slot panels are reloaded from PlayerInfo on enable and after each
/// popup closes.
/// </summary>
public class UI_DressingRoom : MonoBehaviour
{
    public static UI_DressingRoom Instance;

    public CharacterCostume characterCostume;
    public CostumeSlotManager slotManager;

    public CharacterCostume buyPopCharCostume;

    /// <summary>
    /// Holds the slots' starting anchored positions so CharacterMoveOff can return them. It has
    /// five entries, so slotRectTrans may hold at most five slots.
    /// </summary>
    Vector3[] prevPos = new Vector3[5];

    [SerializeField] GameObject buyPopupObj;
    [SerializeField] CostumeBuyPopup buyPopup;

    [SerializeField] GameObject[] activeButtons;
    [SerializeField] GameObject[] inActiveButtons;

    [SerializeField] SelectedSlot clothesSlot;
    [SerializeField] SelectedSlot pantsSlot;
    [SerializeField] SelectedSlot shieldSlot;
    [SerializeField] SelectedSlot headSlot;
    [SerializeField] SelectedSlot hatSlot;

    [SerializeField] RectTransform characterLightBulbTrans;

    [SerializeField] RectTransform[] slotRectTrans;

    [SerializeField] Transform[] characterTransform;

    CostumeSlot selectedCostumeSlot;

    [SerializeField] GameObject[] hatDisableObjs;

    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < slotRectTrans.Length; i++)
            prevPos[i] = slotRectTrans[i].anchoredPosition3D;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void OnEnable()
    {
        SelectedSlotRefresh();
    }

    /// <summary>
    /// Each target has its running tweens killed before the new one starts, so a move issued
    /// mid-animation replaces the old one. The light bulb and the characters go to x = 0 and the
    /// slots slide to x = 300.
    /// </summary>
    public void CharacterMoveOn()
    {
        characterLightBulbTrans.DOKill();
        characterLightBulbTrans.DOAnchorPosX(0, 0.8f).SetEase(Ease.InOutQuad);

        float delay = 0;

        for (int i = 0; i < slotRectTrans.Length; i++)
        {
            slotRectTrans[i].DOKill();
            slotRectTrans[i].DOAnchorPosX(300f, 0.5f).SetEase(Ease.InOutSine);
            delay += 0.05f;
        }


        for (int i = 0; i < characterTransform.Length; i++)
        {
            characterTransform[i].DOKill();
            characterTransform[i].DOLocalMoveX(0, 0.8f).SetEase(Ease.InOutQuad);
        }
    }

    /// <summary>
    /// Sends the light bulb and the characters back to x = -435 and returns each slot to the
    /// position captured in Awake.
    /// </summary>
    public void CharacterMoveOff()
    {
        characterLightBulbTrans.DOKill();
        characterLightBulbTrans.DOAnchorPosX(-435, 0.8f).SetEase(Ease.InOutQuad);

        for (int i = 0; i < slotRectTrans.Length; i++)
        {
            slotRectTrans[i].DOKill();
            slotRectTrans[i].DOAnchorPos3D(prevPos[i], 0.5f).SetEase(Ease.InOutSine);
        }

        for (int i = 0; i < characterTransform.Length; i++)
        {
            characterTransform[i].DOKill();
            characterTransform[i].DOLocalMoveX(-435, 0.8f).SetEase(Ease.InOutQuad);
        }
    }

    public void OpenBuyPopup(CostumeSlot selectSlot)
    {
        buyPopupObj.SetActive(true);
        selectedCostumeSlot = selectSlot;
        buyPopup.SetSlot(selectSlot);

        // Starts as GOLD, so a slot type that matches no case keeps that value. Each case also
        // previews the slot's costume on the dressing-room character before the popup shows it.
        EGetCostumeType type = EGetCostumeType.GOLD;

        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                characterCostume.HeadRefresh(selectSlot.myHeadData.key);
                type = selectSlot.myHeadData.type;
                break;

            case ECostumeType.Clothes:
                characterCostume.ClothesRefresh(selectSlot.myClothesData.key);
                type = selectSlot.myClothesData.type;
                break;

            case ECostumeType.Pants:
                characterCostume.PantsRefresh(selectSlot.myPantsData.key);
                type = selectSlot.myPantsData.type;
                break;

            case ECostumeType.HAT:
                characterCostume.HatRefresh(selectSlot.myHatData.key);
                type = selectSlot.myHatData.type;
                break;

            case ECostumeType.SHIELD:
                characterCostume.ShieldRefresh(selectSlot.myShieldData.key);
                type = selectSlot.myShieldData.type;
                break;
        }


        // The popup color comes from the slot manager's colors, chosen by how the costume is
        // obtained.
        if (type == default(EGetCostumeType))
            buyPopup.SetColor(slotManager.adColor);
        else if (type == EGetCostumeType.GOLD)
            buyPopup.SetColor(slotManager.diamondColor);
        else if (type == EGetCostumeType.ADVERTISEMENT)
            buyPopup.SetColor(slotManager.goldColor);
    }

    public void CloseBuyPopup()
    {
        AudioManager.Instance.PlaySFX("ui_popup_close");

        buyPopupObj.SetActive(false);

        SelectedSlotRefresh();

        slotManager.Refresh(selectedCostumeSlot.mySlotType);
        characterCostume.RefreshCostume();
    }

    public void AllInActiveButtons()
    {
        for (int i = 0; i < activeButtons.Length; i++)
            activeButtons[i].SetActive(false);

        for (int i = 0; i < inActiveButtons.Length; i++)
            inActiveButtons[i].SetActive(true);
    }

    /// <summary>
    /// Only turns the given index on. AllInActiveButtons resets every button to its inactive look.
    /// Index 3 hides the hat-disable objects and every other index shows them.
    /// </summary>
    public void ActiveButton(int num)
    {
        activeButtons[num].SetActive(true);
        inActiveButtons[num].SetActive(false);
        AudioManager.Instance.PlaySFX("ui_slot_change");

        if (num != 3)
        {
            for (int i = 0; i < hatDisableObjs.Length; i++)
                hatDisableObjs[i].SetActive(true);
        }
        else
        {
            for (int i = 0; i < hatDisableObjs.Length; i++)
                hatDisableObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Each panel looks up costume data from the key PlayerInfo has equipped for that category.
    /// </summary>
    public void SelectedSlotRefresh()
    {
        clothesSlot.SetCostumeData(DataManager.Instance.GetCostumeClothes(PlayerInfo.Instance.myData.myCostumeClothes));
        pantsSlot.SetCostumeData(DataManager.Instance.GetCostumePants(PlayerInfo.Instance.myData.myCostumePants));
        headSlot.SetCostumeData(DataManager.Instance.GetCostumeHead(PlayerInfo.Instance.myData.myCostumeHead));
        hatSlot.SetCostumeData(DataManager.Instance.GetCostumeHat(PlayerInfo.Instance.myData.myCostumeHat));
        shieldSlot.SetCostumeData(DataManager.Instance.GetCostumeShield(PlayerInfo.Instance.myData.myCostumeShield));
    }
}

/*
 * Shows one pet in the collection: its icon and a selection mark when owned, an egg icon
 * otherwise, the translated name, and a background chosen by grade. SelectThis toggles the
 * equipped pet in the save data and asks UI_Pet to refresh every slot, so each slot re-reads
 * ownership and selection.
 */
using UnityEngine;
using UnityEngine.UI;
public class PetSlot : MonoBehaviour
{
    [SerializeField]
    private Image slotBackGround;
    [SerializeField]
    private Image petIcon;
    [SerializeField]
    private GameObject eggIconObj;
    [SerializeField]
    private GameObject selectedObj;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Sprite bgNormalSprite, bgEpicSprite, bgUniqueSprite, bgLegendSprite;
    private PetData myPet;

    /// <summary>
    /// Must run before Refresh or SelectThis, since both read myPet.
    /// </summary>
    public void SetPetData(PetData petData)
    {
        myPet = petData;
        Refresh();
    }
    public void Refresh()
    {
        if (IsHave())
        {
            eggIconObj.SetActive(false);
            petIcon.gameObject.SetActive(true);
            petIcon.sprite = myPet.icon;

            if (PlayerInfo.Instance.myData.myPet == myPet.key)
            {
                selectedObj.SetActive(true);
            }
            else
            {
                selectedObj.SetActive(false);
            }
            // Owned pets get a lighter name colour than unowned ones (RGBA in 0–255).
            nameText.color = myColor.GetColor(159, 99, 169, 255);

        }
        else
        {
            petIcon.gameObject.SetActive(false);
            eggIconObj.SetActive(true);
            selectedObj.SetActive(false);
            nameText.color = myColor.GetColor(55, 36, 60, 255);
        }
        nameText.text = LanguageManager.instance.translate(myPet.name);
        nameText.font = LanguageManager.instance.getLanguageFont();
        // C, B, A and S map to the normal, epic, unique and legend backgrounds; any other grade
        // leaves the current sprite in place.
        switch (myPet.grade)
        {
            case EObjectClass.C:
                slotBackGround.sprite = bgNormalSprite;
                break;
            case EObjectClass.B:
                slotBackGround.sprite = bgEpicSprite;
                break;
            case EObjectClass.A:
                slotBackGround.sprite = bgUniqueSprite;
                break;
            case EObjectClass.S:
                slotBackGround.sprite = bgLegendSprite;
                break;
        }
    }
    private bool IsHave()
    {
        return PlayerInfo.Instance.IsHavePet(myPet.key);
    }
    public void SelectThis()
    {
        if (IsHave())
        {
            AudioManager.Instance.PlaySFX("ui_equip");
            // Tapping the equipped pet unequips it by setting NONE, and tapping any other owned
            // pet equips it; both branches save and redraw.
            if (PlayerInfo.Instance.myData.myPet == myPet.key)
            {
                PlayerInfo.Instance.myData.myPet = EPet.NONE;
                PlayerInfo.Instance.SaveData();
                UI_Pet.Instance.PetRefresh();
                UI_Pet.Instance.PetSlotRefresh();
            }
            else
            {
                PlayerInfo.Instance.myData.myPet = myPet.key;
                PlayerInfo.Instance.SaveData();
                UI_Pet.Instance.PetRefresh();
                UI_Pet.Instance.PetSlotRefresh();
            }
        }
        else
        {
            // Unowned pets cannot be equipped, so only a translated message is shown.
            UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("nohavepet"));
        }

    }


}

/*
 * Pet collection screen, reached by other scripts through the static Instance. Awake builds one
 * slot per pet id 1 to 11: grade A goes under the unique list, grade S uses the legend prefab
 * under the legendary list, and the rest go under the main list. PetRefresh updates the
 * equipped-pet panel, the spawner, the get/full buttons and the legend arrow colours, while
 * PetSlotRefresh redraws every slot. PetGaCha spends 300 crystals and opens the egg, recording
 * that in petGachaPlaying so re-enabling the screen reopens it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UI_Pet : MonoBehaviour
{
    public static UI_Pet Instance;

    [SerializeField]
    private Transform contentTrans;
    [SerializeField]
    private Transform contentUniqueTrans;
    [SerializeField]
    private Transform contentLegendaryTrans;
    [SerializeField]
    private Image selectedPetIconImage;
    [SerializeField]
    private Image legendLeftArrowImage;
    [SerializeField]
    private Image legendRightArrowImage;
    [SerializeField]
    private Text selectedPetNameText;
    [SerializeField]
    private Text selectedPetContentText;
    [SerializeField]
    private PetSpawner petSpawner;
    [SerializeField]
    private GameObject petSlotSrc;
    [SerializeField]
    private GameObject petLegendSlotSrc;
    [SerializeField]
    private GameObject gachaObject;
    [SerializeField]
    private GameObject getButtonObj;
    [SerializeField]
    private GameObject getFullButtonObj;
    private List<PetSlot> petSlotList = new List<PetSlot>();
    private PetData selectedPetData;

    [SerializeField]
    private GameObject infoObj;
    [SerializeField]
    private GameObject messageObj;

    private void Awake()
    {
        // Set in Awake, so PetGacha and PetSlot can only call through Instance after this object
        // has awoken.
        Instance = this;
        // Covers ids 1 to 11, while the egg draw and the full check use only 1 to 10.
        for (int i = 1; i < 12; i++)
        {
            PetData petdata = DataManager.Instance.GetPetData((EPet)i);
            Transform tempTrans = contentTrans;
            if (petdata.grade == EObjectClass.A)
            {
                tempTrans = contentUniqueTrans;
            }
            else if (petdata.grade == EObjectClass.S)
            {
                tempTrans = contentLegendaryTrans;
            }
            GameObject go = null;
            //전설
            if (petdata.grade == EObjectClass.S)
            {
                go = Instantiate(petLegendSlotSrc, tempTrans);
            }
            else
            {
                go = Instantiate(petSlotSrc, tempTrans);

            }
            PetSlot petSlot = go.GetComponent<PetSlot>();
            petSlot.SetPetData(petdata);
            petSlotList.Add(petSlot);
        }
    }
    private void OnEnable()
    {
        PetRefresh();

        if (PlayerInfo.Instance.myData.petGachaPlaying)
        {
            gachaObject.SetActive(true);
        }
        else
        {
            gachaObject.SetActive(false);
        }
    }

    public void SetPetData(PetData data)
    {
        selectedPetData = data;
        selectedPetIconImage.color = Color.white;
        selectedPetIconImage.sprite = selectedPetData.icon;
        selectedPetNameText.text = LanguageManager.instance.translate(selectedPetData.name);
        selectedPetNameText.font = LanguageManager.instance.getLanguageFont();
        selectedPetContentText.text = LanguageManager.instance.translate(selectedPetData.content);
        selectedPetContentText.font = LanguageManager.instance.getLanguageFont();
    }

    public void PetRefresh()
    {
        // Owning both DRAGONREAPER and ANGELCAT grants PEGASUS here on each refresh; the two
        // arrows below light up white for each one owned.
        if (PlayerInfo.Instance.IsHavePet(EPet.DRAGONREAPER))
        {
            if (PlayerInfo.Instance.IsHavePet(EPet.ANGELCAT))
            {
                PlayerInfo.Instance.GetPet(EPet.PEGASUS);
            }
        }
        petSpawner.Refresh();
        // With nothing equipped, the icon turns transparent, the texts are cleared and the message
        // replaces the info panel.
        if (PlayerInfo.Instance.myData.myPet == EPet.NONE)
        {
            selectedPetIconImage.sprite = null;
            selectedPetIconImage.color = new Color(1, 1, 1, 0);
            selectedPetNameText.text = string.Empty;
            selectedPetContentText.text = string.Empty;
            infoObj.SetActive(false);
            messageObj.SetActive(true);
        }
        else
        {
            infoObj.SetActive(true);
            messageObj.SetActive(false);
            SetPetData(DataManager.Instance.GetPetData(PlayerInfo.Instance.myData.myPet));
        }
        PetFullCheck();
        if (PlayerInfo.Instance.IsHavePet(EPet.DRAGONREAPER))
        {
            legendLeftArrowImage.color = Color.white;
        }
        else
        {
            legendLeftArrowImage.color = myColor.GetColor(35, 28, 56, 255);
        }
        if (PlayerInfo.Instance.IsHavePet(EPet.ANGELCAT))
        {
            legendRightArrowImage.color = Color.white;
        }
        else
        {
            legendRightArrowImage.color = myColor.GetColor(35, 28, 56, 255);
        }
    }
    private void PetFullCheck()
    {
        bool isFull = true;
        // Full only when every id from 1 to 10 is owned; that same range is what PetGacha draws
        // from, so the get button disappears before its list can be empty.
        for (int i = 1; i < 11; i++)
        {
            if (!PlayerInfo.Instance.IsHavePet((EPet)i))
            {
                isFull = false;
            }
        }
        if (isFull)
        {
            getButtonObj.SetActive(false);
            getFullButtonObj.SetActive(true);
        }
        else
        {
            getButtonObj.SetActive(true);
            getFullButtonObj.SetActive(false);
        }
    }

    public void PetSlotRefresh()
    {
        for (int i = 0; i < petSlotList.Count; i++)
        {
            petSlotList[i].Refresh();
        }
    }

    public void PetGaCha()
    {

        // Checks myData.crystal but deducts through AddDiamond with -300 over 0.2 s. The playing
        // flag is set first so the egg reopens if the screen is re-enabled before a pet is drawn.
        if (PlayerInfo.Instance.myData.crystal >= 300)
        {
            PlayerInfo.Instance.myData.petGachaPlaying = true;
            PlayerInfo.Instance.AddDiamond(-300, true, 0, 0.2f);
            gachaObject.SetActive(true);
            Debug.Log("====> 这里是banner展示的地方ADManager.Instance.ShowBanner();");

            // Same static Java call as the settings popup, here with 10 as the second argument.
            using (AndroidJavaClass tool2 = new AndroidJavaClass("com.kdivs.KdTool"))
                tool2.CallStatic("showKds", "native", 10);
        }
        else
        {
            UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughDiamond"));
        }
    }
}

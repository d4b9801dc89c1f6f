/*
 * Builds and switches the grid of costume slots. On Awake it instantiates one CostumeSlot per
 * record from each of the five DataManager lists, fills and colours it, moves it under the grid
 * for its acquisition type, and keeps it in a per-kind list. OpenSlot hides the slots of the kind
 * shown before and shows those of the requested kind, and Refresh re-runs Check on every slot of
 * one kind after an equip or purchase. Head slots stay active after spawning while the other kinds
 * start hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CostumeSlotManager : MonoBehaviour
{
    [SerializeField]
    private GameObject costumeSlotSrc;

    /// <summary>
    /// Parent grids by acquisition type: gold, ad and diamond. Every slot is first instantiated
    /// under the gold grid and then moved.
    /// </summary>
    [SerializeField]
    private Transform gridTransGold;
    [SerializeField]
    private Transform gridTransAD;
    [SerializeField]
    private Transform gridTransDia;

    /// <summary>
    /// Switched off and back on across one frame whenever a new kind is shown; see NextFrame.
    /// </summary>
    [SerializeField]
	private GameObject lineTemp;

    /// <summary>
    /// Per-kind slot lists, filled in DataManager order by SpawnCostumeList and walked by Refresh
    /// and OpenSlot.
    /// </summary>
    private List<CostumeSlot> headSlotList = new List<CostumeSlot>();
    private List<CostumeSlot> clothesSlotList = new List<CostumeSlot>();
    private List<CostumeSlot> pantsSlotList = new List<CostumeSlot>();
    private List<CostumeSlot> hatSlotList = new List<CostumeSlot>();
    private List<CostumeSlot> shieldSlotList = new List<CostumeSlot>();

    public SlotColor diamondColor;
    public SlotColor goldColor;
    public SlotColor adColor;
    /// <summary>
    /// Kind whose slots are currently shown. It starts at the enum's default value, so OpenSlot
    /// treats that kind as already open and returns early for it.
    /// </summary>
    ECostumeType myLastSelectType;


    /// <summary>
    /// Slots are spawned in Awake, so DataManager.Instance and its lists must already be filled by
    /// then.
    /// </summary>
    void Awake()
    {
        SpawnCostumeList();
    }

    /// <summary>
    /// Only the requested kind is re-checked; slots of other kinds update through their own
    /// OnEnable when next shown.
    /// </summary>
    public void Refresh(ECostumeType refreshType)
    {
        switch (refreshType)
        {
            case ECostumeType.Head:
                foreach (CostumeSlot slot in headSlotList)
                {
                    slot.Check();
                }
                break;
            case ECostumeType.Clothes:
                foreach (CostumeSlot slot in clothesSlotList)
                {
                    slot.Check();
                }
                break;
            case ECostumeType.Pants:
                foreach (CostumeSlot slot in pantsSlotList)
                {
                    slot.Check();
                }
                break;
            case ECostumeType.HAT:
                foreach (CostumeSlot slot in hatSlotList)
                {
                    slot.Check();
                }
                break;
            case ECostumeType.SHIELD:
                foreach (CostumeSlot slot in shieldSlotList)
                {
                    slot.Check();
                }
                break;
        }
    }

    /// <summary>
    /// Returns with nothing spawned if no prefab is assigned, leaving every list empty so Refresh
    /// and OpenSlot do nothing.
    /// </summary>
    void SpawnCostumeList()
    {
        if (costumeSlotSrc == null)
            return;

        List<CostumeHeadData> headDataList = DataManager.Instance.costumeHeadDataList;
        for (int i = 0; i < headDataList.Count; i++)
        {
            GameObject obj = Instantiate(costumeSlotSrc, gridTransGold);
            CostumeSlot temp = obj.GetComponent<CostumeSlot>();
            // Filling the slot sets its mySlotType, which the Check at the end of this iteration
            // depends on.
            temp.SetCostumeData( headDataList [i] );
            headSlotList.Add(temp);

            // The acquisition type decides which grid the slot ends under; a record of none of the
            // three types stays under the gold grid with the prefab's colours.
            if (headDataList[i].type == EGetCostumeType.ADVERTISEMENT)
            {
                temp.SetColor(goldColor);
                temp.transform.SetParent(gridTransAD);
            }
            else if (headDataList [i].type == EGetCostumeType.DIAMOND)
            {
                temp.SetColor(adColor);
                temp.transform.SetParent(gridTransDia);
            }
            else if (headDataList [i].type == EGetCostumeType.GOLD)
            {
                temp.SetColor(diamondColor);
                temp.transform.SetParent(gridTransGold);
            }

            // Runs after SetColor so the owned and not-owned colours come from the palette just
            // assigned.
            temp.Check();
        }

        {
            List<CostumeClothesData> clotheDataList = DataManager.Instance.costumeClothesDataList;
            for (int i = 0; i < clotheDataList.Count; i++)
            {
                GameObject obj = Instantiate(costumeSlotSrc, gridTransGold);
                CostumeSlot temp = obj.GetComponent<CostumeSlot>();
                temp.SetCostumeData( clotheDataList [i] );
                // Non-head slots are deactivated right after being filled, so only head slots are
                // visible until OpenSlot switches kind; their Check below still runs while
                // inactive.
                obj.SetActive(false);
                clothesSlotList.Add(temp);

                if (clotheDataList[i].type == EGetCostumeType.ADVERTISEMENT)
                {
                    temp.SetColor(goldColor);
                    temp.transform.SetParent(gridTransAD);
                }
                else if (clotheDataList [i].type == EGetCostumeType.DIAMOND)
                {
                    temp.SetColor(adColor);
                    temp.transform.SetParent(gridTransDia);
                }
                else if (clotheDataList [i].type == EGetCostumeType.GOLD)
                {
                    temp.SetColor(diamondColor);
                    temp.transform.SetParent(gridTransGold);
                }

                temp.Check();
            }
        }

        {
            List<CostumePantsData> pantsDataList = DataManager.Instance.costumePantsDataList;
            for (int i = 0; i < pantsDataList.Count; i++)
            {
                GameObject obj = Instantiate(costumeSlotSrc, gridTransGold);
                CostumeSlot temp = obj.GetComponent<CostumeSlot>();
                temp.SetCostumeData( pantsDataList [i] );
                obj.SetActive(false);
                pantsSlotList.Add(temp);

                if (pantsDataList[i].type == EGetCostumeType.ADVERTISEMENT)
                {
                    temp.SetColor(goldColor);
                    temp.transform.SetParent(gridTransAD);
                }
                else if (pantsDataList [i].type == EGetCostumeType.DIAMOND)
                {
                    temp.SetColor(adColor);
                    temp.transform.SetParent(gridTransDia);
                }
                else if (pantsDataList [i].type == EGetCostumeType.GOLD)
                {
                    temp.SetColor(diamondColor);
                    temp.transform.SetParent(gridTransGold);
                }

                temp.Check();
            }
        }

        {
            List<CostumeHatData> hatDataList = DataManager.Instance.costumeHatDataList;
            for (int i = 0; i < hatDataList.Count; i++)
            {
                GameObject obj = Instantiate(costumeSlotSrc, gridTransGold);
                CostumeSlot temp = obj.GetComponent<CostumeSlot>();
                temp.SetCostumeData( hatDataList [i] );
                obj.SetActive(false);
                hatSlotList.Add(temp);

                if (hatDataList[i].type == EGetCostumeType.ADVERTISEMENT)
                {
                    temp.SetColor(goldColor);
                    temp.transform.SetParent(gridTransAD);
                }
                else if (hatDataList [i].type == EGetCostumeType.DIAMOND)
                {
                    temp.SetColor(adColor);
                    temp.transform.SetParent(gridTransDia);
                }
                else if (hatDataList [i].type == EGetCostumeType.GOLD)
                {
                    temp.SetColor(diamondColor);
                    temp.transform.SetParent(gridTransGold);
                }

                temp.Check();
            }
        }

        {
            List<CostumeShieldData> shieldDataList = DataManager.Instance.costumeShieldDataList;
            for (int i = 0; i < shieldDataList.Count; i++)
            {
                GameObject obj = Instantiate(costumeSlotSrc, gridTransGold);
                CostumeSlot temp = obj.GetComponent<CostumeSlot>();
                temp.SetCostumeData( shieldDataList [i] );
                obj.SetActive(false);
                shieldSlotList.Add(temp);

                if (shieldDataList[i].type == EGetCostumeType.ADVERTISEMENT)
                {
                    temp.SetColor(goldColor);
                    temp.transform.SetParent(gridTransAD);
                }
                else if (shieldDataList [i].type == EGetCostumeType.DIAMOND)
                {
                    temp.SetColor(adColor);
                    temp.transform.SetParent(gridTransDia);
                }
                else if (shieldDataList [i].type == EGetCostumeType.GOLD)
                {
                    temp.SetColor(diamondColor);
                    temp.transform.SetParent(gridTransGold);
                }

                temp.Check();
            }
        }
    }

    public void OpenHead()
    {
        OpenSlot(ECostumeType.Head);
    }
    public void OpenClothes()
    {
        OpenSlot(ECostumeType.Clothes);
    }
    public void OpenPants()
    {
        OpenSlot(ECostumeType.Pants);
    }
    public void OpenHat()
    {
        OpenSlot(ECostumeType.HAT);
    }
    public void OpenShield()
    {
        OpenSlot(ECostumeType.SHIELD);
    }

    /// <summary>
    /// Hides every slot of the previous kind, records the new kind, then shows its slots and sets
    /// each one's world position to the origin before starting NextFrame. Activating a slot fires
    /// its OnEnable, so each slot shown here re-runs Check.
    /// </summary>
    public void OpenSlot(ECostumeType selectType)
    {
        if (myLastSelectType == selectType)
            return;

        switch (myLastSelectType)
        {
            case ECostumeType.Head:
                foreach (CostumeSlot slot in headSlotList)
                {
                    slot.gameObject.SetActive(false);
                }
                break;
            case ECostumeType.Clothes:
                foreach (CostumeSlot slot in clothesSlotList)
                {
                    slot.gameObject.SetActive(false);
                }
                break;
            case ECostumeType.Pants:
                foreach (CostumeSlot slot in pantsSlotList)
                {
                    slot.gameObject.SetActive(false);
                }
                break;
            case ECostumeType.HAT:
                foreach (CostumeSlot slot in hatSlotList)
                {
                    slot.gameObject.SetActive(false);
                }
                break;
            case ECostumeType.SHIELD:
                foreach (CostumeSlot slot in shieldSlotList)
                {
                    slot.gameObject.SetActive(false);
                }
                break;
        }
        myLastSelectType = selectType;
        switch (myLastSelectType)
        {
            case ECostumeType.Head:
                foreach (CostumeSlot slot in headSlotList)
                {
                    slot.gameObject.SetActive(true);
					slot.transform.position = Vector3.zero;
                }
                break;
            case ECostumeType.Clothes:
                foreach (CostumeSlot slot in clothesSlotList)
                {
                    slot.gameObject.SetActive(true);
					slot.transform.position = Vector3.zero;
                }
                break;
            case ECostumeType.Pants:
                foreach (CostumeSlot slot in pantsSlotList)
                {
                    slot.gameObject.SetActive(true);
					slot.transform.position = Vector3.zero;
                }
                break;
            case ECostumeType.HAT:
                foreach (CostumeSlot slot in hatSlotList)
                {
                    slot.gameObject.SetActive(true);
					slot.transform.position = Vector3.zero;
                }
                break;
            case ECostumeType.SHIELD:
                foreach (CostumeSlot slot in shieldSlotList)
                {
                    slot.gameObject.SetActive(true);
					slot.transform.position = Vector3.zero;
                }
                break;
        }

		StartCoroutine(NextFrame());
    }

	/// <summary>
	/// Turns lineTemp off, waits one frame via yield return null, then turns it back on, so it
	/// passes through disable and enable after the newly shown slots have existed for a frame.
	/// </summary>
	IEnumerator NextFrame()
	{
		lineTemp.SetActive(false);

		yield return null;

		lineTemp.SetActive(true);
	}
}

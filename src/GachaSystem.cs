/*
 * Shows the rewards from a chest opening one at a time. OnEnable scrolls the content back to the
 * start, destroys the slots left from the previous opening and shows the chest image. Scrolling
 * stays blocked until the object is disabled. Each ShowNextWeapon call hides the chest and the
 * slot shown before it, then spawns a fresh slot for the given weapon. The Set*Box methods choose
 * the chest sprite shown before the first weapon appears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaSystem : MonoBehaviour
{
    [SerializeField]
    private GameObject getItemSlotSrc;
    [SerializeField]
    private RectTransform contentTrans;
    [SerializeField]
    private Image chestImage;
    [SerializeField]
    private GameObject okButton;
    /// <summary>
    /// Only the newest slot stays visible; older ones remain in getItemSlotList but inactive until
    /// the next OnEnable destroys them.
    /// </summary>
    private GameObject prevSpawnObj;
    /// <summary>
    /// Every slot spawned since the last enable, kept so OnEnable can destroy them all in one pass.
    /// </summary>
    private List<GetItemSlot> getItemSlotList = new List<GetItemSlot>();
    [SerializeField]
    private Sprite woodBoxSprite, silverBoxSprite, goldBoxSprite;

    private void OnEnable()
    {
        contentTrans.anchoredPosition3D = Vector3.zero;
        foreach (var item in getItemSlotList)
        {
            Destroy(item.gameObject);
        }
        getItemSlotList.Clear();

        UIMainManager.Instance.OnlyScrollBlockOn();
        chestImage.gameObject.SetActive(true);
    }
    private void OnDisable()
    {
        UIMainManager.Instance.OnlyScrollBlockOff();
    }
    public void ShowNextWeapon(EWeapon key)
    {
        if (chestImage.gameObject.activeSelf)
        {
            chestImage.gameObject.SetActive(false);
        }
        if (prevSpawnObj != null)
        {
            prevSpawnObj.SetActive(false);
        }
        GameObject go = Instantiate(getItemSlotSrc, contentTrans);
        GetItemSlot getitemslot = go.GetComponent<GetItemSlot>();
        getitemslot.SetData(key);
        prevSpawnObj = go;
        getItemSlotList.Add(getitemslot);
    }
    public void SetWoodBox()
    {
        chestImage.sprite = woodBoxSprite;
    }
    public void SetSilverBox()
    {
        chestImage.sprite = silverBoxSprite;
    }
    public void SetGoldBox()
    {
        chestImage.sprite = goldBoxSprite;
    }


}

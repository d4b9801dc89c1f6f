/*
 * Builds and rebuilds the grid of weapon slots and tracks the progress checklist for the royal
 * blade reward. Refresh first checks that reward, then destroys every existing slot and spawns a
 * fresh one per weapon key. The order matters: a weapon granted by the check is already in
 * inventory data when the new slots read it. Slots are kept in a dictionary keyed by weapon index.
 * Other code uses that dictionary to look up one slot or to unselect all but one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class EquipmentSlotManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened manager is the one reached through Instance.
    /// </summary>
    public static EquipmentSlotManager Instance;

    [SerializeField] Transform[] gridTrans;
    [SerializeField] GameObject equipmentSlotSrc;

    [SerializeField] Text[] checkTextActives;
    [SerializeField] Text[] checkTextInActives;


    /// <summary>
    /// Maps each weapon index to its live slot. It must be cleared before slots are spawned again,
    /// because Dictionary.Add throws on a duplicate key.
    /// </summary>
    Dictionary<int, EquipmentSlot> weaponSlotDic = new Dictionary<int, EquipmentSlot>();

    List<GameObject> blankSlotList = new List<GameObject>();


    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    public void Refresh()
    {
        CheckLegendaryRoyalBlade();

        AllRemove();

        SpawnEquipmentList();
    }

    /// <summary>
    /// Each of the four tier-4 weapons meets its goal at level 5 or higher. Indexes 0 to 3 of the
    /// two text arrays show the met or unmet label for sword, axe, spear and stick. When all four
    /// are met, one royal blade is added, but only if the player does not own it yet.
    /// </summary>
    void CheckLegendaryRoyalBlade()
    {
        MyWeaponData sword4 = InventoryManager.Instance.GetWeaponData(EWeapon.SWORD_04);
        MyWeaponData axe4 = InventoryManager.Instance.GetWeaponData(EWeapon.AXE_04);
        MyWeaponData spear4 = InventoryManager.Instance.GetWeaponData(EWeapon.SPEAR_04);
        MyWeaponData stick4 = InventoryManager.Instance.GetWeaponData(EWeapon.STICK_04);

        bool isHave = true;

        if (sword4.Level < 5)
        {
            checkTextActives[0].gameObject.SetActive(false);
            checkTextInActives[0].gameObject.SetActive(true);
            isHave = false;
        }
        else
        {
            checkTextActives[0].gameObject.SetActive(true);
            checkTextInActives[0].gameObject.SetActive(false);
        }

        if (axe4.Level < 5)
        {
            checkTextActives[1].gameObject.SetActive(false);
            checkTextInActives[1].gameObject.SetActive(true);
            isHave = false;
        }
        else
        {
            checkTextActives[1].gameObject.SetActive(true);
            checkTextInActives[1].gameObject.SetActive(false);
        }

        if (spear4.Level < 5)
        {
            checkTextActives[2].gameObject.SetActive(false);
            checkTextInActives[2].gameObject.SetActive(true);
            isHave = false;
        }
        else
        {
            checkTextActives[2].gameObject.SetActive(true);
            checkTextInActives[2].gameObject.SetActive(false);
        }

        if (stick4.Level < 5)
        {
            checkTextActives[3].gameObject.SetActive(false);
            checkTextInActives[3].gameObject.SetActive(true);
            isHave = false;
        }
        else
        {
            checkTextActives[3].gameObject.SetActive(true);
            checkTextInActives[3].gameObject.SetActive(false);
        }
        
        
        if(isHave)
        {
            MyWeaponData royalBlade = InventoryManager.Instance.GetWeaponData(EWeapon.ROYALBLADE);

            if(!royalBlade.IsHave)
            {
                InventoryManager.Instance.AddNewWeapon(EWeapon.ROYALBLADE, 1);
            }
        }
    }

    /// <summary>
    /// Instantiates slots for weapon indexes 0 through 15, because the loop returns once i reaches
    /// 16. num / 4 puts four slots under each grid parent, so slots 0 to 3 go to gridTrans[0] and
    /// slots 4 to 7 go to gridTrans[1]. That needs at least four grid parents.
    /// </summary>
    void SpawnEquipmentList()
    {
        if (equipmentSlotSrc == null)
            return;

        int num = 0;

        for (int i = 0; i < 17; i++)
        {
            if (i >= 16)
                return;

            GameObject obj = Instantiate(equipmentSlotSrc, gridTrans[num / 4]);

            EquipmentSlot equipmentSlot = obj.GetComponent<EquipmentSlot>();
            equipmentSlot.SetEquipmentSlot(InventoryManager.Instance.myWeaponDataDic[(EWeapon)i]);
            weaponSlotDic.Add(i, equipmentSlot);
            num++;
        }
    }
    /// <summary>
    /// The values are copied to a list before destroying. Destroy is deferred to the end of the
    /// frame, and the dictionary is cleared right away so the spawn that follows can reuse the same
    /// keys.
    /// </summary>
    void AllRemove()
    {
        List<EquipmentSlot> equipmentSlots = new List<EquipmentSlot>(weaponSlotDic.Values);

        for (int i = 0; i < equipmentSlots.Count; i++)
        {
            Destroy(equipmentSlots[i].gameObject);
        }

        weaponSlotDic.Clear();

    }


    /// <summary>
    /// Compares weapon data by reference and calls UnSelect on every slot whose weapon is not the
    /// given one.
    /// </summary>
    public void AllUnSelectSlot(MyWeaponData selectWeapon)
    {
        foreach (var slot in weaponSlotDic)
        {
            if (slot.Value.weaponData != selectWeapon)
            {
                slot.Value.UnSelect();
            }
        }
    }

    /// <summary>
    /// Returns null when no slot exists for the id, for example before the first Refresh.
    /// </summary>
    public EquipmentSlot GetWeaponSlot(int id)
    {
        if (weaponSlotDic.ContainsKey(id))
            return weaponSlotDic[id];
        else
            return null;
    }
}

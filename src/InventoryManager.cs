/*
 * Holds the player's weapon inventory, saved as JSON in ObscuredPrefs under one key. Each weapon
 * entry lives both in myData.myWeaponDataList, which is what gets serialised, and in
 * myWeaponDataDic for lookup by key. Both hold the same objects, so edits made through the
 * dictionary reach the saved list. Loading rebuilds the dictionary and gives every key from 0 to
 * 16 an entry, with unowned ones at level 0. AddNewWeapon and a successful UpgradeWeapon save
 * immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class InventoryManager : MonoBehaviour
{
    private static InventoryManager sInstance;

    public BigInteger damage;

    public MyInventoryData myData;

    private UnityEvent saveButton = new UnityEvent();
    private UnityEvent loadButton = new UnityEvent();
    public Dictionary<EWeapon, MyWeaponData> myWeaponDataDic = new Dictionary<EWeapon, MyWeaponData>();

    public static InventoryManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                // AddComponent runs Awake at once, which claims sInstance and loads the saved data
                // before this assignment repeats it.
                sInstance = new GameObject("@InventoryManager").AddComponent<InventoryManager>();
            }
            return sInstance;
        }
    }

    private void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            saveButton.AddListener(SaveData);
            loadButton.AddListener(LoadData);
            DontDestroyOnLoad(gameObject);
            LoadData();
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public int GetBonusPercent()
    {
        int bonusPercent = 0;

        // Sums over every dictionary entry, including unowned ones.
        foreach (var pair in myWeaponDataDic)
        {
            bonusPercent += pair.Value.BonusPercent;
        }

        return bonusPercent;
    }

    public void AddNewWeapon(EWeapon key, int count = 1)
    {
        if(!myWeaponDataDic.ContainsKey(key))
        {
            // A key with no entry gets a new level-1 object added to both the list and the
            // dictionary.
            MyWeaponData temp = new MyWeaponData();
            temp.IsHave = true;
            temp.Level = 1;
            temp.HaveCount = count;
            myData.myWeaponDataList.Add(temp);
            myWeaponDataDic.Add(key, temp);
            Debug.Log("1");
            temp.isNew = true;
        }
        else
        {
            MyWeaponData weaponData = myWeaponDataDic[key];

            if(weaponData.Level == 0)
                weaponData.Level = 1;

            // A previously unowned entry has its count set, not added. An unowned weapon given 3
            // ends with 3, while an owned one holding 2 ends with 5.
            if (weaponData.IsHave == false)
            {
                weaponData.Level = 1;
                weaponData.IsHave = true;
                weaponData.HaveCount = count;
            }
            else
                weaponData.HaveCount += count;

            weaponData.isNew = true;
        }

        SaveData();
    }

    public bool UpgradeWeapon(EWeapon key)
    {
        if (myWeaponDataDic.ContainsKey(key))
        {
            MyWeaponData weaponData = myWeaponDataDic[key];

            // Coins, ownership and copies are checked before any change, so a failed upgrade
            // leaves the weapon untouched.
            int needCoin = weaponData.needCoin;
            //돈없음
            if(PlayerInfo.Instance.myData.coin < needCoin)
            {
                Debug.Log("Need Moneny");
                UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughMoney"));
                return false;
            }

            // Missing copies return false with no message, unlike the coin check. Both
            // NextNeedCount reads happen before Level is raised. Example: with 5 copies and 3
            // needed, 2 are left at the next level.
            if (weaponData.IsHave == false || weaponData.HaveCount < weaponData.NextNeedCount)
                return false;

            weaponData.HaveCount -= weaponData.NextNeedCount;
            weaponData.Level++;

            PlayerInfo.Instance.AddCoin(-needCoin);
            SaveData();
            return true;
        }
        else
        {
            Debug.Log("Dont Have Weapon");
            return false;
        }
    }

    public MyWeaponData GetWeaponData(EWeapon key)
    {
        if (myWeaponDataDic.ContainsKey(key))
            return myWeaponDataDic[key];
        else
            return null;
    }

    public void SaveData()
    {
        if(myData == null)
        {
            Debug.Log("myData is Null");
            return;
        }

        string data = JsonUtility.ToJson(myData);

        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("INVENTORY", data);
        // Writes the preferences out now rather than waiting for the application to quit.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    /// <summary>
    /// Raises the event bound to SaveData in Awake. Only the instance that claimed sInstance has
    /// listeners, so on a duplicate it does nothing.
    /// </summary>
    public void execute()
    {
        saveButton.Invoke();
    }

    public void execute2()
    {
        loadButton.Invoke();
    }

    public void LoadData()
    {
        string data = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("INVENTORY");

        if(string.IsNullOrEmpty(data) == false)
        {
            myData = JsonUtility.FromJson<MyInventoryData>(data);
            // A second load (the load button) replaces the list, so the lookup is rebuilt from it.
            myWeaponDataDic.Clear();

            for(int i=0;i< myData.myWeaponDataList.Count;i++)
            {
                // Replaces the deserialised baseData with DataManager's object for the saved
                // weaponKey, so only the key needs to survive the round trip.
                myData.myWeaponDataList[i].baseData = DataManager.Instance.GetWeaponData(myData.myWeaponDataList[i].baseData.weaponKey);
                // If a key repeats, the first entry wins the lookup and later ones stay only in
                // the list, logged with their index.
                if (myWeaponDataDic.ContainsKey(myData.myWeaponDataList[i].baseData.weaponKey) == false)
                    myWeaponDataDic.Add(myData.myWeaponDataList[i].baseData.weaponKey, myData.myWeaponDataList[i]);
                else
                {
                    Debug.Log(myData.myWeaponDataList[i].baseData.weaponKey + ", " + i);
                }
            }

            // Adds an unowned placeholder for any key from 0 to 16 missing from the saved data, so
            // every lookup in that range finds an entry.
            for(int i=0;i< 17;i++)
            {
                if (myWeaponDataDic.ContainsKey((EWeapon)i) == false)
                {
                    var wData = new MyWeaponData();
                    wData.baseData = DataManager.Instance.GetWeaponData((EWeapon)i);
                    wData.IsHave = false;
                    wData.HaveCount = 0;
                    wData.Level = 0;

                    myWeaponDataDic.Add((EWeapon)i, wData);
                    myData.myWeaponDataList.Add(wData);
                }
            }
        }
        else
        {
            myData = new MyInventoryData();
            myData.myWeaponDataList = new List<MyWeaponData>();

            for(int i=0;i< 17;i++)
            {
                var wData = new MyWeaponData();
                wData.baseData = DataManager.Instance.GetWeaponData((EWeapon)i);
                // With no save, only key 0 starts owned, with one copy at level 1, and the fresh
                // inventory is saved at once.
                if((EWeapon)i == 0)
                {
                    wData.IsHave = true;
                    wData.HaveCount = 1;
                    wData.Level = 1;
                }
                else
                {
                    wData.IsHave = false;
                    wData.HaveCount = 0;
                    wData.Level = 0;
                }

                myData.myWeaponDataList.Add(wData);

                myWeaponDataDic.Add((EWeapon)i, wData);
            }

            myData.selectWeaponKey = EWeapon.SWORD_01;

            SaveData();
        }
    }
}

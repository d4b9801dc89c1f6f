/*
 * Keeps the player's persistent state in one object that survives scene loads: the serialized
 * MyData blob, plus separate per-item ObscuredPrefs flags and counters for pets, costumes, stages,
 * packs and reward-video cool-downs. Awake of the first instance loads the blob, or creates
 * default data and grants the starting costumes, then reads the cool-downs and seeds the displayed
 * coin and crystal values. Methods that change MyData call SaveData, which rewrites the whole
 * blob. AddCoin and AddDiamond update the real balance at once and animate SHOWCOIN and
 * SHOWCRYSTAL toward it with coroutines.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Percent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    private static PlayerInfo sInstance;
    public MyData myData;

    private const string MYDATA = "MyData";
    private const string HAVECHECKPET = "ISHAVEPET_{0}";

    private const string CostumeHeadKey = "COSTUME_HEAD_{0}";
    private const string CostumeClothesKey = "COSTUME_CLOTHES_{0}";
    private const string CostumePantsKey = "COSTUME_PANTS_{0}";
    private const string CostumeHatKey = "COSTUME_HAT_{0}";
    private const string CostumeShieldKey = "COSTUME_SHIELD_{0}";

    private const string CostumeShowAdCount = "_AdShowCount";

    private float coinDelay;
    private float coinDuration = 0.2f;
    private float diaDelay;
    private float diaDuration = 0.2f;

    private const string DIAMONDCOOLTIME = "DiamondCoolTime";
    private const string GOLDBOXCOOLTIME = "GoldBoxCoolTime";
    private const string EXPENSIVEGOLDBOXCOOLTIME = "ExpensiveGoldBoxCoolTime";
    private const string STAGECLEARKEY = "IsClearStage_{0}";

    public static PlayerInfo Instance
    {
        get
        {
            if (sInstance == null)
            {
                // AddComponent runs the new component's Awake right away, and that Awake loads the
                // save data, so the first access anywhere loads data even without a scene
                // instance.
                sInstance = new GameObject("@PlayerInfo").AddComponent<PlayerInfo>();
                DontDestroyOnLoad(sInstance.gameObject);
            }

            return sInstance;
        }
    }

    /// <summary>
    /// Displayed balances; they trail myData.coin and myData.crystal while the count-up coroutines
    /// run and match them once the coroutines finish.
    /// </summary>
    public int SHOWCOIN { get; set; }
    public int SHOWCRYSTAL { get; set; }

    public int selectStageNum { get; set; }

    public string facebookURL { get; private set; }
    public bool howToGet { get; private set; }

    private void Awake()
    {
        facebookURL = string.Empty;
        howToGet = false;

        if (sInstance == null)
        {
            sInstance = this;

            DontDestroyOnLoad(this);

            Application.targetFrameRate = 60;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // LoadData must come before the two lines that read myData.coin and myData.crystal,
            // because myData is null until it runs.
            LoadData();
            LoadRewardVideoCoolTime();
            SHOWCOIN = myData.coin;
            SHOWCRYSTAL = myData.crystal;
        }
        else
        {
            // A later PlayerInfo removes its whole GameObject and returns before loading anything,
            // so the first instance's data stays the only copy.
            Destroy(gameObject);
            return;
        }
    }

    
    void Start()
    {
    }

	public void LoadExtraData(bool isSuccess)
	{
		if (CrossPromotion.ExtraData != null)
        {
            facebookURL = CrossPromotion.ExtraData.GetString("facebook");
            // The "how" value is read as a number and cast to int; any nonzero result sets
            // howToGet, and 0 clears it.
            howToGet = (int)CrossPromotion.ExtraData.GetNumber("how") == 0 ? false : true;
        }
	}

    public void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();

        // Serializes the whole MyData graph every time, so each method that calls SaveData
        // rewrites all player data, not just the field it changed.
        bf.Serialize(stream, myData);

        // The bytes are stored as Base64 text in a string pref, and LoadData reverses this with
        // FromBase64String before deserializing.
        ObscuredPrefs.SetString(MYDATA, Convert.ToBase64String(stream.GetBuffer()));
        ObscuredPrefs.Save();
    }

    void LoadData()
    {
        string saveData = ObscuredPrefs.GetString(MYDATA);

        // An empty or missing entry is treated as a new player and leads to fresh defaults.
        if (!string.IsNullOrEmpty(saveData))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder restricts which types the stream may name; a disallowed type throws
            // SerializationException, and no MyData is produced.
            bf.Binder = new SaveDataBinder();

            MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(saveData));

            myData = (MyData)bf.Deserialize(stream);
        }
        else
        {
            // myData must exist before the BuyCostume calls, since each of them calls SaveData,
            // which serializes myData.
            myData = new MyData();

            // Grants the default item of each costume slot, so a new player starts out owning one
            // item per slot.
            BuyCostume(ECostumeClothes.Normal);
            BuyCostume(ECostumeHead.Normal);
            BuyCostume(ECostumePants.Normal);
            BuyCostume(ECostumeHat.NONE);
            BuyCostume(ECostumeShield.DEFAULT);

            SaveData();
        }
    }

    /// <summary>
    /// 저장 데이터 역직렬화 시 허용된 타입만 사용
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the type name the stream carries; a name that cannot be resolved gives null
            // and is rejected like a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, so MyData[] passes exactly when MyData
            // does.
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            // Each generic argument must pass, and then the generic type itself falls through to
            // the checks below; List<int> passes because Int32 is in System and List is in
            // System.Collections.Generic, both in the core library.
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg)) return false;
                }
            }
            // Delegates are refused even from allowed assemblies, because this check runs before
            // the assembly test.
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }

            Assembly assembly = type.Assembly;
            // Any type from the assembly that defines MyData, or from the one that defines
            // ObscuredInt, is accepted without namespace checks.
            if (assembly == typeof(MyData).Assembly || assembly == typeof(ObscuredInt).Assembly)
            {
                return true;
            }

            // From the core library only the System and System.Collections.Generic namespaces are
            // allowed, minus the delegate serialization holder; types in System.IO or
            // System.Reflection, for example, are rejected.
            return assembly == typeof(object).Assembly
                && (type.Namespace == "System" || type.Namespace == "System.Collections.Generic")
                && type.FullName != "System.DelegateSerializationHolder";
        }
    }

    public void SoundOn()
    {
        myData.isSoundOn = true;
        SaveData();
    }

    public void SoundOff()
    {
        myData.isSoundOn = false;
        SaveData();
    }

    public void MusicOn()
    {
        myData.isMusicOn = true;
        SaveData();
    }

    public void MusicOff()
    {
        myData.isMusicOn = false;
        SaveData();
    }

    public bool IsHavePet(EPet key)
    {
        bool b = false;
        // The key uses the enum's numeric value, so renumbering EPet changes which stored flag
        // each pet reads.
        b = ObscuredPrefs.GetBool(string.Format(HAVECHECKPET, (int)key), false);
        return b;
    }

    public void GetPet(EPet key)
    {
        ObscuredPrefs.SetBool(string.Format(HAVECHECKPET, (int)key), true);
    }

    #region 코스튬 구매 플래그

    public bool IsHaveCostume(ECostumeHead key)
    {
        bool b = false;
        // Costume keys embed each slot enum's numeric value, so reordering a costume enum
        // reassigns saved ownership.
        b = ObscuredPrefs.GetBool(string.Format(CostumeHeadKey, (int)key), false);
        return b;
    }
    public bool IsHaveCostume(ECostumeClothes key)
    {
        bool b = false;
        b = ObscuredPrefs.GetBool(string.Format(CostumeClothesKey, (int)key), false);
        return b;
    }
    public bool IsHaveCostume(ECostumePants key)
    {
        bool b = false;
        b = ObscuredPrefs.GetBool(string.Format(CostumePantsKey, (int)key), false);
        return b;
    }
    public bool IsHaveCostume(ECostumeHat key)
    {
        bool b = false;
        b = ObscuredPrefs.GetBool(string.Format(CostumeHatKey, (int)key), false);
        return b;
    }
    public bool IsHaveCostume(ECostumeShield key)
    {
        bool b = false;
        b = ObscuredPrefs.GetBool(string.Format(CostumeShieldKey, (int)key), false);
        return b;
    }

    public void BuyCostume(ECostumeHead key)
    {
        // The ownership flag lives in its own ObscuredPrefs key, not in myData; SaveData here
        // still rewrites the whole MyData blob.
        ObscuredPrefs.SetBool(string.Format(CostumeHeadKey, (int)key), true);
        SaveData();
    }
    public void BuyCostume(ECostumeClothes key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumeClothesKey, (int)key), true);
        SaveData();
    }
    public void BuyCostume(ECostumePants key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumePantsKey, (int)key), true);
        SaveData();
    }
    public void BuyCostume(ECostumeHat key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumeHatKey, (int)key), true);
        SaveData();
    }
    public void BuyCostume(ECostumeShield key)
    {
        ObscuredPrefs.SetBool(string.Format(CostumeShieldKey, (int)key), true);
        SaveData();
    }
    #endregion

    #region 코스튬 광고 보기
    public bool ShowCostumeAD(ECostumeHead key)
    {
        // The counter key is the ownership key with a suffix appended, so each costume has its own
        // view count beside its flag.
        string codekey = string.Format(CostumeHeadKey, (int)key);
        codekey += CostumeShowAdCount;

        int showCount = ObscuredPrefs.GetInt(codekey, 0);
        showCount++;

        // The count is stored before the price check, so every call records one more view, even
        // after the threshold has been reached.
        ObscuredPrefs.SetInt(codekey, showCount);

        var head = DataManager.Instance.GetCostumeHead(key);

        // The costume's price is compared against the number of views: with price 3, the first two
        // calls return false and the third returns true.
        if (head.price <= showCount)
        {
            return true;
        }

        return false;
    }
    public bool ShowCostumeAD(ECostumeClothes key)
    {
        string codekey = string.Format(CostumeClothesKey, (int)key);
        codekey += CostumeShowAdCount;

        int showCount = ObscuredPrefs.GetInt(codekey, 0);
        showCount++;

        ObscuredPrefs.SetInt(codekey, showCount);

        var clothes = DataManager.Instance.GetCostumeClothes(key);

        if (clothes.price <= showCount)
        {
            return true;
        }

        return false;
    }
    public bool ShowCostumeAD(ECostumePants key)
    {
        string codekey = string.Format(CostumePantsKey, (int)key);
        codekey += CostumeShowAdCount;

        int showCount = ObscuredPrefs.GetInt(codekey, 0);
        showCount++;

        ObscuredPrefs.SetInt(codekey, showCount);

        var pants = DataManager.Instance.GetCostumePants(key);

        if (pants.price <= showCount)
        {
            return true;
        }

        return false;
    }
    public bool ShowCostumeAD(ECostumeHat key)
    {
        string codekey = string.Format(CostumeHatKey, (int)key);
        codekey += CostumeShowAdCount;

        int showCount = ObscuredPrefs.GetInt(codekey, 0);
        showCount++;

        ObscuredPrefs.SetInt(codekey, showCount);

        var hat = DataManager.Instance.GetCostumeHat(key);

        if (hat.price <= showCount)
        {
            return true;
        }

        return false;
    }
    public bool ShowCostumeAD(ECostumeShield key)
    {
        string codekey = string.Format(CostumeShieldKey, (int)key);
        codekey += CostumeShowAdCount;

        int showCount = ObscuredPrefs.GetInt(codekey, 0);
        showCount++;

        ObscuredPrefs.SetInt(codekey, showCount);

        var shield = DataManager.Instance.GetCostumeShield(key);

        if (shield.price <= showCount)
        {
            return true;
        }

        return false;
    }

    public int GetShowCostumeADCount(ECostumeHead key)
    {
        // Reads the same suffixed key that ShowCostumeAD increments, without changing it; returns
        // 0 when no view has been recorded.
        int result = 0;

        string codekey = string.Format(CostumeHeadKey, (int)key);
        codekey += CostumeShowAdCount;

        result = ObscuredPrefs.GetInt(codekey, 0);

        return result;
    }
    public int GetShowCostumeADCount(ECostumeClothes key)
    {
        int result = 0;

        string codekey = string.Format(CostumeClothesKey, (int)key);
        codekey += CostumeShowAdCount;

        result = ObscuredPrefs.GetInt(codekey, 0);

        return result;
    }
    public int GetShowCostumeADCount(ECostumePants key)
    {
        int result = 0;

        string codekey = string.Format(CostumePantsKey, (int)key);
        codekey += CostumeShowAdCount;

        result = ObscuredPrefs.GetInt(codekey, 0);

        return result;
    }
    public int GetShowCostumeADCount(ECostumeHat key)
    {
        int result = 0;

        string codekey = string.Format(CostumeHatKey, (int)key);
        codekey += CostumeShowAdCount;

        result = ObscuredPrefs.GetInt(codekey, 0);

        return result;
    }
    public int GetShowCostumeADCount(ECostumeShield key)
    {
        int result = 0;

        string codekey = string.Format(CostumeShieldKey, (int)key);
        codekey += CostumeShowAdCount;

        result = ObscuredPrefs.GetInt(codekey, 0);

        return result;
    }
    #endregion

    public void AddCoin(int i, bool isSave = true, float delay = 0.0f, float duration = 0.2f)
    {
        // The real balance changes at once; only the displayed SHOWCOIN is animated.
        myData.coin += i;

        if (isSave) SaveData();

        coinDelay = delay;
        coinDuration = duration;

        // Restarting by name stops a count-up that is still running, and the new one starts from
        // whatever SHOWCOIN shows now, so the display does not jump back.
        StopCoroutine("CoinCoroutine");
        StartCoroutine("CoinCoroutine");
    }

    IEnumerator CoinCoroutine()
    {
        ObscuredInt tempCoin = SHOWCOIN;

        float t = 0.0f;

        float d = 0.0f;

        // The delay is measured in real time, while the count-up below advances with
        // Time.deltaTime and so follows the time scale.
        yield return new WaitForSecondsRealtime(coinDelay);

        while (true)
        {
            t += Time.deltaTime;
            d = t / coinDuration;

            // Mathf.Lerp clamps d to 1, so an overshooting last frame still lands on the balance;
            // counting from 100 to 200 over 0.2 s shows 150 after 0.1 s.
            SHOWCOIN = (int)Mathf.Lerp(tempCoin, myData.coin, d);

            if (d >= 1.0f) break;

            yield return null;
        }
    }

    public void AddDiamond(int i, bool isSave = true, float delay = 0.0f, float duration = 0.2f)
    {
        myData.crystal += i;

        if (isSave) SaveData();

        diaDelay = delay;
        diaDuration = duration;

        StopCoroutine("CrystalCoroutine");
        StartCoroutine("CrystalCoroutine");
    }

    IEnumerator CrystalCoroutine()
    {
        // Same pattern as the coin count-up, using diaDelay and diaDuration; myData.crystal is
        // read each frame, so later additions are picked up.
        ObscuredInt tempCry = SHOWCRYSTAL;

        float t = 0.0f;

        float d = 0.0f;

        yield return new WaitForSecondsRealtime(diaDelay);

        while (true)
        {
            t += Time.deltaTime;
            d = t / diaDuration;

            SHOWCRYSTAL = (int)Mathf.Lerp(tempCry, myData.crystal, d);

            if (d >= 1.0f) break;

            yield return null;
        }
    }

    /// <summary>
    /// 남은 쿨타임
    /// </summary>
    public DateTime diamondRewardVideoCoolTime { get; private set; }
    /// <summary>
    /// Each of these holds the moment its cool-down ends, not a remaining span; a value that was
    /// never set stays the default DateTime, which reads as already expired.
    /// </summary>
    public DateTime goldBoxRewardVideoCoolTime { get; private set; }
    public DateTime expensiveGoldBoxRewardVideoCoolTime { get; private set; }

    /// <summary>
    /// 남은 쿨타임 string 반환
    /// </summary>
    public string GetRewardVideoLeftCoolTime(ERewardVideo rewardVideo)
    {
        // An unlisted video type keeps DateTime.Now, which gives a span of zero or less and
        // therefore "00:00".
        DateTime tempTime = DateTime.Now;
        switch (rewardVideo)
        {
            case ERewardVideo.FREE_DIAMOND:
                tempTime = diamondRewardVideoCoolTime;
                break;

            case ERewardVideo.FREE_GOLDBOX:
                tempTime = goldBoxRewardVideoCoolTime;
                break;

            case ERewardVideo.FREE_EXPENSIVEGOLDBOX:
                tempTime = expensiveGoldBoxRewardVideoCoolTime;
                break;
        }
        var deltaTime = tempTime.Subtract(DateTime.Now);
        return GetTimeToString(deltaTime);
    }

    private string GetTimeToString(TimeSpan timeSpan)
    {
        // Zero or negative spans print as 00:00; otherwise minutes and seconds are shown with two
        // digits each, so 4 min 7 s gives "04:07".
        if (timeSpan.TotalSeconds > 0)
        {
            return string.Format("{0}:{1}", timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
        }
        return "00:00";
    }

    /// <summary>
    /// 보상 영상 쿨타임 시작
    /// </summary>
    public void ShowAdsDiamondRewardVideo(ERewardVideo rewardVideo, int coolTime)
    {
        DateTime tempTime;
        DateTime DT = DateTime.Now;
        // The cool-down ends coolTime minutes plus 2 seconds from now; with coolTime 5 at 12:00:00
        // it ends at 12:05:02.
        tempTime = DT.AddMinutes(coolTime).AddSeconds(2.0f);
        string key = string.Empty;
        switch (rewardVideo)
        {
            case ERewardVideo.FREE_DIAMOND:
                key = DIAMONDCOOLTIME;
                diamondRewardVideoCoolTime = tempTime;
                break;

            case ERewardVideo.FREE_GOLDBOX:
                key = GOLDBOXCOOLTIME;
                goldBoxRewardVideoCoolTime = tempTime;
                break;

            case ERewardVideo.FREE_EXPENSIVEGOLDBOX:
                key = EXPENSIVEGOLDBOXCOOLTIME;
                expensiveGoldBoxRewardVideoCoolTime = tempTime;
                break;
        }

        // Stored as the DateTime.ToBinary value in text, so LoadRewardVideoCoolTime can rebuild
        // the same instant after a restart.
        ObscuredPrefs.SetString(key, tempTime.ToBinary().ToString());
        Debug.Log($"{key} CoolTime : {tempTime.ToString()}");
    }

    private void LoadRewardVideoCoolTime()
    {
        // -1 marks that nothing is stored; a stored string that is not a number makes
        // Convert.ToInt64 throw.
        long temp = -1;

        string dataValue = ObscuredPrefs.GetString(DIAMONDCOOLTIME, String.Empty);

        if (dataValue != string.Empty)
        {
            temp = Convert.ToInt64(dataValue);
        }

        // When nothing was stored, the property keeps its default DateTime, which GetTimeToString
        // shows as 00:00.
        if (temp != -1)
        {
            diamondRewardVideoCoolTime = DateTime.FromBinary(temp);
        }

        temp = -1;

        dataValue = ObscuredPrefs.GetString(GOLDBOXCOOLTIME, String.Empty);
        if (dataValue != string.Empty)
        {
            temp = Convert.ToInt64(dataValue);
        }

        if (temp != -1)
        {
            goldBoxRewardVideoCoolTime = DateTime.FromBinary(temp);
        }

        temp = -1;

        dataValue = ObscuredPrefs.GetString(EXPENSIVEGOLDBOXCOOLTIME, String.Empty);
        if (dataValue != string.Empty)
        {
            temp = Convert.ToInt64(dataValue);
        }

        if (temp != -1)
        {
            expensiveGoldBoxRewardVideoCoolTime = DateTime.FromBinary(temp);
        }
    }

    public bool IsClearStage(int stageNum)
    {
        // The key embeds the stage number directly, giving one flag per stage.
        string key = string.Format(STAGECLEARKEY, stageNum);
        return ObscuredPrefs.GetBool(key);
    }

    public void ClearStage(int stageNum)
    {
        string key = string.Format(STAGECLEARKEY, stageNum);
        ObscuredPrefs.SetBool(key, true);
    }

    public bool IsBuyStarterPack()
    {
        // Uses a plain string key, unlike the formatted keys above; no method in this class clears
        // the flag.
        bool result = ObscuredPrefs.GetBool("STARTERPACKBUY", false);
        return result;
    }

    public void BuyStarterPack()
    {
        ObscuredPrefs.SetBool("STARTERPACKBUY", true);
    }

    public bool IsBoughtPackge(EStorePack packType)
    {
        // The key is the enum member's name plus "BOUGHT", so renaming an EStorePack member loses
        // its saved purchase.
        bool result = ObscuredPrefs.GetBool(packType.ToString() + "BOUGHT", false);
        return result;
    }

    public void BuyPackge(EStorePack packType)
    {
        ObscuredPrefs.SetBool(packType.ToString() + "BOUGHT", true);
    }
}

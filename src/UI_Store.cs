using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop page (main menu page 4): chests bought with coins or diamonds, free rewards each behind a
/// rewarded video and its cooldown, and the packs sold through IapManager. Its public methods are
/// the shop's buttons.
/// </summary>
public class UI_Store : MonoBehaviour
{
    [SerializeField] GachaSystem gachaSystem;
    [SerializeField] GetItemDirection getItemDirection;
    // Time left of FREE_DIAMOND, FREE_GOLDBOX and FREE_EXPENSIVEGOLDBOX, in that order.
    [SerializeField] Text[] freeCoolTimeTexts;
    [SerializeField] GameObject starterPackBoughtObj;
    // Shown on pack n ((EStorePack)n) once it is bought.
    [SerializeField] GameObject[] packBoughtObjs;

    // Chests 0 wood, 1 silver, 2 gold: price, and whether it is paid in diamonds (else coins).
    static readonly int[] BoxPrice = { 1000, 5000, 100 };
    static readonly bool[] BoxPaidInDiamond = { false, false, true };
    // Chests 0 wood, 1 silver, 2 gold, 3 expensive gold (free only; shown as the gold chest):
    // weapons drawn, and the weight of each weapon of class S, A, B, C (EObjectClass order).
    static readonly int[] BoxWeaponCount = { 1, 3, 3, 10 };
    static readonly int[,] BoxClassWeight = { { 0, 5, 25, 70 }, { 2, 13, 35, 50 }, { 7, 28, 45, 20 }, { 7, 28, 45, 20 } };
    // Chests hold weapons 0..15; the legendary weapon (16) is never drawn.
    const int DrawableWeapons = 16;

    // Free rewards in button order: diamonds, the gold chest, the expensive gold chest.
    static readonly ERewardVideo[] FreeRewards = { ERewardVideo.FREE_DIAMOND, ERewardVideo.FREE_GOLDBOX, ERewardVideo.FREE_EXPENSIVEGOLDBOX };
    // Under an hour each, since PlayerInfo shows the time left as minutes and seconds.
    static readonly int[] FreeCoolMinutes = { 10, 30, 50 };
    const int FreeDiamonds = 30;

    private void OnEnable()
    {
        RefreshPacks();
    }

    private void Update()
    {
        for (int i = 0; i < freeCoolTimeTexts.Length; i++)
        {
            freeCoolTimeTexts[i].text = PlayerInfo.Instance.GetRewardVideoLeftCoolTime(FreeRewards[i]);
        }
    }

    /// <summary>
    /// The shop menu button: moves to the shop page, which completes the go-to-shop tutorial step.
    /// </summary>
    public void OpenShop()
    {
        UIMainManager.Instance.ScrollMoveIndex(4);
        if (PlayerInfo.Instance.myData.isShowSecondTutorialsGoShop) UIMainManager.Instance.TutorialGoShopComplete();
    }

    public void BuyWoodBox() { BuyBox(0); }
    public void BuySilverBox() { BuyBox(1); }
    public void BuyGoldBox() { BuyBox(2); }

    private void BuyBox(int box)
    {
        int price = BoxPrice[box];
        if (BoxPaidInDiamond[box])
        {
            if (PlayerInfo.Instance.myData.crystal < price)
            {
                NotEnough("notEnoughDiamond");
                return;
            }
            PlayerInfo.Instance.AddDiamond(-price);
        }
        else
        {
            if (PlayerInfo.Instance.myData.coin < price)
            {
                NotEnough("notEnoughMoney");
                return;
            }
            PlayerInfo.Instance.AddCoin(-price);
        }
        AudioManager.Instance.PlaySFX("ui_payment_cost");
        OpenBox(box);
        if (PlayerInfo.Instance.myData.isShowSecondTutorialsGacha) UIMainManager.Instance.TutorialGaChaComplete();
    }

    private void NotEnough(string word)
    {
        UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate(word));
        AudioManager.PlayButtonClick();
    }

    /// <summary>
    /// The weapons go to the inventory at once; the chest panel then shows them one by one.
    /// </summary>
    private void OpenBox(int box)
    {
        EWeapon[] won = new EWeapon[BoxWeaponCount[box]];
        for (int i = 0; i < won.Length; i++)
        {
            won[i] = Draw(box);
            InventoryManager.Instance.AddNewWeapon(won[i]);
        }

        // Off and on again, so a panel still open resets for this chest.
        gachaSystem.gameObject.SetActive(false);
        gachaSystem.gameObject.SetActive(true);
        if (box == 0) gachaSystem.SetWoodBox();
        else if (box == 1) gachaSystem.SetSilverBox();
        else gachaSystem.SetGoldBox();
        gachaSystem.StartCoroutine(ShowWeapons(won));
    }

    private IEnumerator ShowWeapons(EWeapon[] won)
    {
        foreach (EWeapon key in won)
        {
            yield return new WaitForSeconds(1.0f);
            gachaSystem.ShowNextWeapon(key);
        }
    }

    private EWeapon Draw(int box)
    {
        int total = 0;
        for (int i = 0; i < DrawableWeapons; i++) total += Weight(box, (EWeapon)i);
        int r = Random.Range(0, total);
        for (int i = 0; i < DrawableWeapons; i++)
        {
            r -= Weight(box, (EWeapon)i);
            if (r < 0) return (EWeapon)i;
        }
        return EWeapon.SWORD_01;
    }

    private int Weight(int box, EWeapon key)
    {
        return BoxClassWeight[box, (int)DataManager.Instance.GetWeaponData(key).weaponClass];
    }

    /// <summary>
    /// The chest panel's OK button; after the tutorial's chest it points on to the inventory.
    /// </summary>
    public void CloseBox()
    {
        gachaSystem.gameObject.SetActive(false);
        AudioManager.Instance.PlaySFX("ui_popup_close");
        if (PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory) UIMainManager.Instance.TutorialGoInvenStart();
    }

    public void FreeDiamond() { FreeReward(0); }
    public void FreeGoldBox() { FreeReward(1); }
    public void FreeExpensiveGoldBox() { FreeReward(2); }

    private void FreeReward(int n)
    {
        ERewardVideo reward = FreeRewards[n];
        System.DateTime coolTime = reward == ERewardVideo.FREE_DIAMOND ? PlayerInfo.Instance.diamondRewardVideoCoolTime
            : reward == ERewardVideo.FREE_GOLDBOX ? PlayerInfo.Instance.goldBoxRewardVideoCoolTime
            : PlayerInfo.Instance.expensiveGoldBoxRewardVideoCoolTime;
        // Still cooling down: tells the time left.
        if (coolTime > System.DateTime.Now)
        {
            UIMainManager.Instance.CenterMessage(PlayerInfo.Instance.GetRewardVideoLeftCoolTime(reward));
            return;
        }

        Debug.Log("====> rewarded video for " + reward + " : ADManager.Instance.ShowRewardedVideo, granted at once");
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(reward, FreeCoolMinutes[n]);
        if (reward == ERewardVideo.FREE_DIAMOND)
        {
            PlayerInfo.Instance.AddDiamond(FreeDiamonds, true, 1.6f, 0.6f);
            getItemDirection.GetDiamond();
        }
        else
        {
            // The gold chest, or the expensive gold chest.
            OpenBox(n + 1);
        }
    }

    public void BuyStarterPack()
    {
        IapManager.Instance.BuyStarterPack(paid => RefreshPacks());
    }

    public void BuyPack(int pack)
    {
        IapManager.Instance.BuyPack((EStorePack)pack, paid => RefreshPacks());
    }

    private void RefreshPacks()
    {
        starterPackBoughtObj.SetActive(PlayerInfo.Instance.IsBuyStarterPack());
        for (int i = 0; i < packBoughtObjs.Length; i++)
        {
            packBoughtObjs[i].SetActive(PlayerInfo.Instance.IsBoughtPackge((EStorePack)i));
        }
    }
}

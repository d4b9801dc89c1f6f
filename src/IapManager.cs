using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: shows the purchase overlay, asks the app store, and only when paid marks the
/// pack bought, grants what it holds, saves and hides the overlay. Every pack is bought once.
/// </summary>
public class IapManager : MonoBehaviour
{
    private static IapManager sInstance;

    // Set by FrontUI.Start: show and hide the purchase overlay.
    public Action loadingBlockOn;
    public Action loadingBlockOff;

    // What pack n ((EStorePack)n) holds: the store's product id, diamonds, ad removal, double coins.
    public static readonly string[] PackProductIds = { "pack_remove_ads", "pack_double_coin", "pack_diamond" };
    public static readonly int[] PackDiamonds = { 0, 0, 1000 };
    public static readonly bool[] PackRemoveAds = { true, false, false };
    public static readonly bool[] PackDoubleCoin = { false, true, false };

    public const string StarterPackProductId = "pack_starter";
    public const int StarterPackDiamonds = 300;

    public static IapManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObject("@IapManager").AddComponent<IapManager>();
                DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

    /// <summary>
    /// done gets whether the pack was paid; a pack already bought or not sold is not asked for.
    /// </summary>
    public void BuyPack(EStorePack pack, Action<bool> done = null)
    {
        int n = (int)pack;
        if (n < 0 || n >= PackProductIds.Length || PlayerInfo.Instance.IsBoughtPackge(pack))
        {
            if (done != null) done(false);
            return;
        }
        Purchase(PackProductIds[n], PackDiamonds[n], PackRemoveAds[n], PackDoubleCoin[n], () => PlayerInfo.Instance.BuyPackge(pack), done);
    }

    /// <summary>
    /// The starter pack: ads removed and StarterPackDiamonds.
    /// </summary>
    public void BuyStarterPack(Action<bool> done = null)
    {
        if (PlayerInfo.Instance.IsBuyStarterPack())
        {
            if (done != null) done(false);
            return;
        }
        Purchase(StarterPackProductId, StarterPackDiamonds, true, false, PlayerInfo.Instance.BuyStarterPack, done);
    }

    private void Purchase(string productId, int diamonds, bool removeAds, bool doubleCoin, Action markBought, Action<bool> done)
    {
        if (loadingBlockOn != null) loadingBlockOn();
        AppStore.Purchase(productId, paid =>
        {
            if (paid)
            {
                markBought();
                if (removeAds) PlayerInfo.Instance.myData.isRemoveADS = true;
                if (doubleCoin) PlayerInfo.Instance.myData.isDoubleCoin = true;
                if (diamonds > 0) PlayerInfo.Instance.AddDiamond(diamonds, false);
                PlayerInfo.Instance.SaveData();
                AudioManager.Instance.PlaySFX("ui_inapp_buy");
            }
            if (loadingBlockOff != null) loadingBlockOff();
            if (done != null) done(paid);
        });
    }
}

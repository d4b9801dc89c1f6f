using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's saved blob (PlayerInfo.SaveData). It holds only game, anti-cheat and System types,
/// so PlayerInfo's SaveDataBinder lets it load.
/// </summary>
[Serializable]
public class MyData
{
    public ObscuredInt coin;
    public ObscuredInt crystal;
    public ObscuredInt myBestWave;
    public ObscuredInt gamePlayCount;

    public ObscuredBool isSoundOn = true;
    public ObscuredBool isMusicOn = true;
    public ObscuredBool isRemoveADS;
    public ObscuredBool isDoubleCoin;

    // True once the first tutorial has been played; the second-tutorial flags mark the step to show.
    public ObscuredBool isShowTutorials;
    public ObscuredBool isShowSecondTutorialsGoShop;
    public ObscuredBool isShowSecondTutorialsGacha;
    public ObscuredBool isShowSecondTutorialsGoInventory;
    public ObscuredBool isShowSecondTutorialsUpgrade;

    public ObscuredBool gameClear;
    public ObscuredBool getHiddenItem;
    public ObscuredBool petGachaPlaying;
    public ObscuredBool watchedRateUs;

    public ECostumeHead myCostumeHead;
    public ECostumeClothes myCostumeClothes;
    public ECostumePants myCostumePants;
    public ECostumeHat myCostumeHat;
    public ECostumeShield myCostumeShield;
    public EPet myPet;
}

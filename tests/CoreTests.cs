/*
 * Runs xUnit checks on the save, the data tables, word lookup and background music. Most tests
 * start with BootScene, so PlayerInfo and the managers are awake before any step. The save test
 * writes through PlayerInfo, calls Quit, and then reads PlayerInfo.Instance again, so the values
 * it checks must come back from what SaveData stored. The refused-save test instead puts a crafted
 * value into ObscuredPrefs and reads the console output.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>The save, the data lists, the words and the music, through the boot scene play/ builds.</summary>
public class CoreTests
{
    /// <summary>The first scene's objects, awake, with PlayerInfo made on first use as the game does.</summary>
    static void BootScene()
    {
        TestHost.Fresh();
        EngineLoop.Build(global::BootScene.Build);
    }

    /// <summary>Drops every live object, as quitting the app does, and keeps the save file.</summary>
    static void Quit() => EngineLoop.Reset();

    [Fact]
    public void ASavedPlayerIsLoadedByTheNextRun()
    {
        BootScene();
        PlayerInfo.Instance.myData.coin = 1234;
        PlayerInfo.Instance.myData.isMusicOn = false;
        PlayerInfo.Instance.SaveData();
        Quit();
        // After Quit, this read is a new PlayerInfo, so 1234 can only come from the saved data.
        Assert.Equal(1234, (int)PlayerInfo.Instance.myData.coin);
        Assert.False(PlayerInfo.Instance.myData.isMusicOn);
        // The test never sets this costume, so the loaded save must bring more than the two
        // changed fields.
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostumeHead.Normal));
    }

    [Fact]
    public void ASaveHoldingAForeignTypeIsRefused()
    {
        TestHost.Fresh();
        var stream = new MemoryStream();
#pragma warning disable SYSLIB0011
        // A Hashtable is not one of the save's own types, so the loader must reject it even though
        // BinaryFormatter can read it back.
        new BinaryFormatter().Serialize(stream, new Hashtable { { "coin", 99999 } });
#pragma warning restore SYSLIB0011
        // Written as base64 under MyData, so PlayerInfo's load finds it in place of a real save.
        ObscuredPrefs.SetString("MyData", Convert.ToBase64String(stream.ToArray()));
        var log = new StringWriter();
        // The refusal only shows on the console, so standard output is captured to check the
        // message.
        Console.SetOut(log);
        // A refused save leaves myData null rather than half filled.
        try { Assert.Null(PlayerInfo.Instance.myData); }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        Assert.Contains("Type not allowed: System.Collections.Hashtable", log.ToString());
    }

    [Fact]
    public void TheShownCoinsCountUpToTheBalanceOverFrames()
    {
        BootScene();
        PlayerInfo.Instance.AddCoin(500);
        Assert.Equal(500, (int)PlayerInfo.Instance.myData.coin);
        // The shown count is still zero although the balance is already 500. It catches up only as
        // frames run.
        Assert.Equal(0, PlayerInfo.Instance.SHOWCOIN);
        EngineLoop.Run(1f);
        Assert.Equal(500, PlayerInfo.Instance.SHOWCOIN);
    }

    [Fact]
    public void DataManagerAnswersEachListAndAFreshDefaultForAnUnknownKey()
    {
        BootScene();
        var data = DataManager.Instance;
        Assert.Equal(EObjectClass.S, data.GetWeaponData(EWeapon.ROYALBLADE).weaponClass);
        Assert.Equal(ESkill.SPELL_FLAME, data.GetSkillData(ESkill.SPELL_FLAME).skillType);
        Assert.Equal(EPet.PEGASUS, data.GetPetData(EPet.PEGASUS).key);
        Assert.Equal(ECostumeHat.NONE, data.GetCostumeHat(ECostumeHat.NONE).key);
        Assert.NotEmpty(data.GetCostumeHead(ECostumeHead.Normal).name);
        Assert.NotEmpty(data.GetCostumeClothes(ECostumeClothes.Normal).name);
        Assert.NotEmpty(data.GetCostumePants(ECostumePants.Normal).name);
        Assert.NotEmpty(data.GetCostumeShield(ECostumeShield.DEFAULT).name);

        PetData unknown = data.GetPetData(EPet.END);
        Assert.Null(unknown.name);
        // Each miss returns a new default object, not one cached instance.
        Assert.NotSame(unknown, data.GetPetData(EPet.END));
    }

    [Fact]
    public void WordsFallBackToTheDefaultLanguageAndAnUnknownIdIsEmpty()
    {
        BootScene();
        var words = LanguageManager.instance;
        string shop = words.translate("shop");
        Assert.NotEmpty(shop);
        words.language = SystemLanguage.English;
        // The same word must come back after the switch to English, which the fallback to the
        // default language gives.
        Assert.Equal(shop, words.translate("shop"));
        // An id found in no language gives an empty string, neither null nor the id itself.
        Assert.Equal(string.Empty, words.translate("no such word"));
    }

    [Fact]
    public void UnpausingTellsAResumedTrackFromNone()
    {
        BootScene();
        // Nothing is paused yet, so unpausing reports false.
        Assert.False(BGMManager.Instance.UnPauseBGM());
        BGMManager.Instance.PlayBGM("rpg_16_loop");
        BGMManager.Instance.PauseBGM();
        Assert.True(BGMManager.Instance.UnPauseBGM());
        // A second unpause finds nothing paused, so only the first one after a pause returns true.
        Assert.False(BGMManager.Instance.UnPauseBGM());
    }
}

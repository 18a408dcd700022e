/*
 * Drives the start scene through the Play and Engine helpers: each test loads or opens the scene,
 * clicks named buttons, then checks what is shown, label text, music state and values read back
 * from SaveData.xml and Options.xml. Several tests build on earlier clicks, so their steps cannot
 * be reordered freely.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void FirstRunWritesTheSaveFilesAndLeavesAnExistingOne()
    {
        string folder = Play.Folder();
        // Options.xml exists before the first open with Music and Sound at 1, so the checks below
        // show the scene keeps it: Music stays 1, the music is silent and the muted button is
        // shown.
        File.WriteAllText(Path.Combine(folder, "Options.xml"), "<Options><Music>1</Music><Sound>1</Sound></Options>");
        Play.Open("Start");
        XMLManager xml = new XMLManager();
        // The shop and buff files must come out with exactly XMLManager's default contents.
        Assert.Equal(xml.shopDataContent, File.ReadAllText(xml.shopDataXmlPath));
        Assert.Equal(xml.buffDataContent, File.ReadAllText(xml.buffDataXmlPath));
        // A new save holds 60000 gold and marks ID5 as owned, the figures the other tests start
        // from.
        Assert.Equal("60000", Play.Saved("SaveData.xml", "GoldCount"));
        Assert.Equal("1", Play.Saved("SaveData.xml", "ID5"));
        Assert.Equal("1", Play.Saved("Options.xml", "Music"));
        Assert.False(Play.MusicPlays());
        Assert.True(Play.Shown("SoundClose_btn"));
    }

    [Fact]
    public void StartScreenShowsMoneyAndHighScore()
    {
        Play.Load("Start");
        Assert.Equal("60000", Play.Label("StarLabel"));
        // The label name carries a trailing space and must be matched exactly; it reads 0 until
        // HeightScore is saved.
        Assert.Equal("0", Play.Label("ScoreLabel "));
        Play.Save("SaveData.xml", "HeightScore", "120");
        Play.Open("Start");
        Assert.Equal("120", Play.Label("ScoreLabel "));
        Engine.Click("TapToPlay_btn");
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void SettingsShowAndWriteTheOptions()
    {
        Play.Load("Start");
        Engine.Click("Setup_btn");
        Assert.True(Play.Shown("SetupPanel"));
        Assert.False(Play.Shown("SelectShipPanel"));
        Assert.True(Play.Shown("Music_btn"));
        Assert.False(Play.Shown("Sound_btn_Close"));

        // Sound_btn writes Sound as 1 and swaps in its closed twin; the music buttons toggle Music
        // between 1, silent, and 0, playing.
        Engine.Click("Sound_btn");
        Assert.Equal("1", Play.Saved("Options.xml", "Sound"));
        Assert.True(Play.Shown("Sound_btn_Close"));
        Engine.Click("Music_btn");
        Assert.Equal("1", Play.Saved("Options.xml", "Music"));
        Assert.False(Play.MusicPlays());
        Engine.Click("Music_btn_Close");
        Assert.Equal("0", Play.Saved("Options.xml", "Music"));
        Assert.True(Play.MusicPlays());
        // Music is muted again so both options are 1 when the panel closes.
        Engine.Click("Music_btn");

        // Close returns to ship selection, and with Sound at 1 SoundClose_btn replaces Sound_btn.
        Engine.Click("Close");
        Assert.False(Play.Shown("SetupPanel"));
        Assert.True(Play.Shown("SelectShipPanel"));
        Assert.True(Play.Shown("SoundClose_btn"));
        Assert.False(Play.Shown("Sound_btn"));
    }

    [Fact]
    public void SoundButtonMutesSoundAndMusicTogether()
    {
        Play.Load("Start");
        Assert.True(Play.MusicPlays());
        // Unlike the settings buttons, this one writes Sound and Music together, and
        // SoundClose_btn sets both back to 0.
        Engine.Click("Sound_btn");
        Assert.Equal("1", Play.Saved("Options.xml", "Sound"));
        Assert.Equal("1", Play.Saved("Options.xml", "Music"));
        Assert.False(Play.MusicPlays());
        Assert.True(Play.Shown("SoundClose_btn"));
        Engine.Click("SoundClose_btn");
        Assert.Equal("0", Play.Saved("Options.xml", "Sound"));
        Assert.Equal("0", Play.Saved("Options.xml", "Music"));
        Assert.True(Play.MusicPlays());
        Assert.True(Play.Shown("Sound_btn"));
    }

    [Fact]
    public void ShopShowsOneItemAtATimeAndHomeClosesIt()
    {
        Play.Load("Start");
        Engine.Click("Shop_btn");
        Assert.Equal("运动小哥哥", Play.Label("ShopItemNameLable"));
        Assert.Equal("+2", Play.Label("ShopItemSpeedLable"));
        Assert.Equal("+3", Play.Label("ShopItemRotateLable"));
        Assert.Equal("2000", Play.Label("ShopPriceLable"));
        Assert.True(Play.Shown("ShipItem_1(Clone)"));
        // The left arrow is hidden on the first item and the right arrow on the last; three steps
        // right reach the last item here.
        Assert.False(Play.Shown("ShopLeftBtn"));
        Assert.False(Play.Shown("TapToPlay_btn"));

        Engine.Click("ShopRightBtn");
        Engine.Click("ShopRightBtn");
        Engine.Click("ShopRightBtn");
        Assert.Equal("金发小姐姐", Play.Label("ShopItemNameLable"));
        Assert.False(Play.Shown("ShopRightBtn"));
        Engine.Click("ShopLeftBtn");
        Assert.Equal("帅气小哥哥", Play.Label("ShopItemNameLable"));
        Assert.True(Play.Shown("ShopRightBtn"));

        Engine.Click("Home_btn");
        Assert.False(Play.Shown("ShopPanel"));
        Assert.True(Play.Shown("TapToPlay_btn"));
        Assert.True(Play.Shown("Score"));
        // Home must also remove the cloned shop item, not only hide the panel.
        Assert.Null(GameObject.Find("UI Root").GetComponent<Transform>().Find("ShopPanel/ShopItem(Clone)"));
    }

    [Fact]
    public void BuyingPaysWhatTheMoneyCoversAndNothingElse()
    {
        Play.Load("Start");
        // With 2500 gold the first item at 2000 is affordable: 2500 - 2000 leaves 500, shown on
        // StarLabel and saved.
        Play.Save("SaveData.xml", "GoldCount", "2500");
        Engine.Click("Shop_btn");
        Assert.True(Engine.Click("ShopPriceBG"));
        Assert.Equal("500", Play.Label("StarLabel"));
        Assert.Equal("500", Play.Saved("SaveData.xml", "GoldCount"));
        Assert.Equal("1", Play.Saved("SaveData.xml", "ID1"));
        Engine.Frame();
        Assert.True(Play.Shown("ShopBoughtBG"));

        Engine.Click("ShopRightBtn");
        Engine.Frame();
        // The 500 left does not cover the next item: its price turns red, its background gray, and
        // the click buys nothing, leaving gold 500 and ID2 0.
        Assert.Equal(Color.red, GameObject.Find("ShopPriceLable").GetComponent<UILabel>().color);
        Assert.Equal(Color.gray, GameObject.Find("ShopPriceBG").GetComponent<UISprite>().color);
        Assert.False(Engine.Click("ShopPriceBG"));
        Assert.Equal("500", Play.Saved("SaveData.xml", "GoldCount"));
        Assert.Equal("0", Play.Saved("SaveData.xml", "ID2"));
        Assert.False(Play.Shown("ShopBoughtBG"));
    }

    [Fact]
    public void ChoosingACharacterStepsThroughTheOwnedOnesAndIsKept()
    {
        Play.Load("Start");
        // On a fresh save ship 5 is shown and both select arrows stay hidden, so there is nothing
        // to step to.
        Assert.True(Play.Shown("ShipItem_5(Clone)"));
        Assert.False(Play.Shown("SelectLeftBtn"));
        Assert.False(Play.Shown("SelectRightBtn"));
        Assert.Equal("5", Play.Saved("SaveData.xml", "PlayerShip"));

        Engine.Click("Shop_btn");
        Engine.Click("ShopPriceBG");
        Engine.Click("ShopRightBtn");
        Engine.Click("ShopRightBtn");
        Engine.Click("ShopPriceBG");
        Engine.Click("Home_btn");
        Assert.True(Play.Shown("ShipItem_1(Clone)"));
        Assert.Equal("1", Play.Saved("SaveData.xml", "PlayerShip"));
        Assert.False(Play.Shown("SelectLeftBtn"));

        // Owned ships now run 1, 3 and one more: stepping right saves PlayerShip 3 with Index 1,
        // and a second step hides the right arrow.
        Engine.Click("SelectRightBtn");
        Assert.True(Play.Shown("ShipItem_3(Clone)"));
        Assert.False(Play.Shown("ShipItem_1(Clone)"));
        Assert.Equal("3", Play.Saved("SaveData.xml", "PlayerShip"));
        Assert.Equal("1", Play.Saved("SaveData.xml", "Index"));
        Engine.Click("SelectRightBtn");
        Assert.False(Play.Shown("SelectRightBtn"));
        Engine.Click("SelectLeftBtn");

        Play.Open("Start");
        Assert.True(Play.Shown("ShipItem_3(Clone)"));
        Assert.Equal("3", Play.Saved("SaveData.xml", "PlayerShip"));
    }
}

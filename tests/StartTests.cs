// The start: DataManager loads the ten tables, fills PlayerData and opens the main screen
// with the first-run defaults.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_LoadsTheTablesAndOpensTheMainScreen()
    {
        var scene = GameScene.Load();
        var data = scene.dataManager;
        // 72 + 1 entries here against 73 in battlePreDictionary; both counts, like the table
        // counts below, pin the shipped tables.
        Assert.Equal(72 + 1, data.BattleindexDictionary.Count);
        Assert.Equal(73, data.battlePreDictionary.Count);
        Assert.Equal(9, data.battleskilllistsDictionary.Count);
        Assert.Equal(8, data.ShielditemDictionary.Count);
        Assert.NotEmpty(data.asteriodidifficults);
        Assert.NotEmpty(data.asterioidsizeareas);
        Assert.NotEmpty(data.itemlistsDictionary);
        Assert.NotEmpty(data.guideDictionary);
        var player = PlayerData.GetInstance();
        // The order of the keys matters, because Assert.Equal compares the two sequences element
        // by element.
        Assert.Equal(new[] { 1001, 1002, 1003, 1004 }, player.GetAllShieldItem().Keys);
        // The player gets one card gain entry for each row of the cardgain table.
        Assert.Equal(data.cardgainDictionary.Count, player.GetCardGainEntityDictionary().Count);
        Assert.True(player.CheckSkillIsUnlock(1002));
        Assert.True(player.MusciStatus && player.SoundStatus && player.VibrateStatus);
        Assert.True(player.IsFirstGuide);
        Assert.Equal(0, player.CharacterIndex);

        var content = scene.mainScreen.Find("CharacterBox/middle/Scroll View/Viewport/Content");
        // Nine character entries: only index 0 is selectable and shows click_check, while indices
        // 1 to 8 have a disabled Button, an active lock child and the click_lock sprite.
        Assert.Equal(9, content.childCount);
        Assert.Equal("click_check", content.GetChild(0).Find("bk").GetComponent<Image>().sprite.name);
        for (int i = 1; i < 9; i++)
        {
            Assert.False(content.GetChild(i).GetComponent<Button>().enabled);
            Assert.True(content.GetChild(i).Find("lock").gameObject.activeSelf);
            Assert.Equal("click_lock", content.GetChild(i).Find("bk").GetComponent<Image>().sprite.name);
        }
        // With CharacterIndex 0, the chapter label reads as chapter 1.
        Assert.Equal("第 1 章", scene.mainScreen.Find("characterIndex/text").GetComponent<TextMeshProUGUI>().text);
        var music = scene.mainCamera.GetComponent<AudioSource>();
        Assert.Equal("Bgm_1", music.clip.name);
        // The main camera's AudioSource must already be playing Bgm_1 once the main screen opens.
        Assert.True(music.isPlaying);
        scene.NoExceptions();
    }
}

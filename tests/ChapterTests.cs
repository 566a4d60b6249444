// Chapter choice: the chapter dialog opens and closes, and an unlocked chapter is picked.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChapterTests
{
    [Fact]
    public void ChapterDialog_OpensPicksAnUnlockedChapterAndStartsIt()
    {
        var scene = GameScene.Build();
        // These values are saved on the first scene's folder, and the scene is then loaded again
        // on the same folder, so the new start reads ISSAVE and a CharacterIndex of 1.
        ES3.Save<int>(ConstantManager.ISSAVE, 1);
        ES3.Save<int>(ConstantManager.CharacterIndex, 1);
        scene = GameScene.Load(scene.saveDir);
        var player = PlayerData.GetInstance();
        Assert.True(player.MusciStatus && player.SoundStatus && player.VibrateStatus);
        Assert.False(player.IsFirstGuide);
        Assert.Equal("第 2 章", scene.mainScreen.Find("characterIndex/text").GetComponent<TextMeshProUGUI>().text);
        var box = scene.mainScreen.Find("CharacterBox");
        var content = box.Find("middle/Scroll View/Viewport/Content");

        GameScene.Tap(scene.mainScreen, "characterIndex");
        Assert.True(box.gameObject.activeSelf);
        // The dialog opens with an animation, so the test waits for isani to clear before checking
        // its scale of one. Entry 2's Button must be disabled.
        GameScene.Until(() => !scene.dataManager.isani, 3f, "the dialog opened");
        Assert.Equal(new Vector3(1, 1, 1), box.localScale);
        Assert.False(content.GetChild(2).GetComponent<Button>().enabled);

        // Picking entry 1 must close the dialog, give entry 1 the click_check sprite and entry 0
        // click_bk, and leave the title text unchanged.
        GameScene.Tap(content.GetChild(1).gameObject);
        GameScene.Until(() => !scene.dataManager.isani, 3f, "the dialog closed");
        Assert.False(scene.mainScreen.Find("Buttons/Image").gameObject.activeSelf);
        Assert.Equal("click_check", content.GetChild(1).Find("bk").GetComponent<Image>().sprite.name);
        Assert.Equal("click_bk", content.GetChild(0).Find("bk").GetComponent<Image>().sprite.name);
        Assert.Equal("第 2 章", scene.mainScreen.Find("characterIndex/text").GetComponent<TextMeshProUGUI>().text);

        // Starting from here must set StarArriveIndex to 9 and show the preparation titled "2-1".
        GameScene.Tap(scene.mainScreen, "Buttons/StartGame");
        Assert.Equal(9, PlayerData.GetInstance().StarArriveIndex);
        Assert.True(scene.battlePre.activeInHierarchy);
        Assert.Equal("2-1", scene.battlePre.transform.Find("Top/text").GetComponent<TextMeshProUGUI>().text);
        scene.NoExceptions();
    }
}

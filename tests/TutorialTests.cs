// The tutorial: the first StartGame runs the guided battle; tapping through its texts runs its
// three phases; at its end FIRSTCHALLENGE is saved and the game goes on to the battle preparation.
using TMPro;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static string GuideText(GameScene scene, int id)
    {
        return ConstantManager.GetLanguageTextIsExist(scene.dataManager.allTextEditorsDictionary,
            scene.dataManager.guideDictionary[id].text);
    }

    static void TapThrough(GameScene scene, Transform mask, params int[] ids)
    {
        foreach (var id in ids)
        {
            Assert.Equal(GuideText(scene, id), mask.Find("text").GetComponent<TextMeshProUGUI>().text);
            GameScene.Tap(mask.gameObject);
        }
    }

    [Fact]
    public void Tutorial_RunsItsThreePhasesByTapsAndThenOpensThePreparation()
    {
        var scene = GameScene.Load(tutorialDone: false);
        GameScene.Tap(scene.mainScreen, "Buttons/StartGame");
        Assert.True(scene.shipBattle.activeSelf);
        var mask = scene.battle.transform.Find("GuideManager/FullScreenMask");

        TapThrough(scene, mask, 1018, 1019);
        Assert.False(mask.gameObject.activeSelf);
        Assert.Equal(4, scene.asteroids.transform.childCount);
        GameScene.Until(() => mask.gameObject.activeSelf, 5f, "the second phase");
        TapThrough(scene, mask, 1021, 1022);
        GameScene.Until(() => mask.gameObject.activeSelf, 5f, "the third phase");
        Assert.False(ES3.KeyExists(ConstantManager.FIRSTCHALLENGE));
        TapThrough(scene, mask, 1025, 1026);

        Assert.True(ES3.KeyExists(ConstantManager.FIRSTCHALLENGE));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(scene.battlePre.activeInHierarchy);
        Assert.False(scene.shipBattle.activeSelf);

        // The first-time hint after the cards are dealt shows, and a tap closes it.
        var hint = scene.battlePre.transform.Find("GuideManager/FirstAsterioid");
        GameScene.Until(() => hint.gameObject.activeInHierarchy, 5f, "the card hint");
        Assert.Equal(GuideText(scene, 1007), hint.Find("text").GetComponent<TextMeshProUGUI>().text);
        GameScene.Tap(hint.gameObject);
        Assert.False(hint.gameObject.activeSelf);
        Assert.True(hint.parent.GetComponent<GuideManagers>().isFinish);
        scene.NoExceptions();
    }
}

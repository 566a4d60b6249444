// Battle preparation: three weighted cards, pick one (or all three after an ad), extra cards
// for a later chapter, the owned-gains box, shield choice, skill buttons with cool-down, start.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game only through GameScene and UnityHost helpers, and reads results from
/// the scene objects, the ES3 save and the PlayerData singleton.
/// </summary>
public class PreparationTests
{
    [Fact]
    public void Preparation_PicksACardAndAShieldAndStartsTheBattleWithThem()
    {
        var scene = GameScene.LoadSeen();
        // The pool size is taken before the preparation opens, so that the check after the battle
        // starts can show that exactly one card left the pool.
        var cardCount = PlayerData.GetInstance().GetCardGainEntityDictionary().Count;
        scene.OpenPreparation();
        var positive = scene.battlePre.transform.Find("Bottom/Positive");
        // The first three children of Positive are kept in order, so that after the start their
        // activeSelf values can be compared as a list.
        var titles = Enumerable.Range(0, 3).Select(i => positive.GetChild(i)).ToList();
        Assert.All(titles, card => Assert.True(card.gameObject.activeSelf));
        // Card 1 is selected by default before any tap, and only one card is selected at a time.
        Assert.True(scene.CardChosen(1) && !scene.CardChosen(2));

        GameScene.Tap(positive.Find("card_2").gameObject);
        Assert.True(scene.CardChosen(2) && !scene.CardChosen(1) && !scene.CardChosen(3));
        // The title is read while card_2 is selected, to compare later with the card name stored
        // in the current gains.
        var picked = positive.Find("card_2/Title").GetComponent<TextMeshProUGUI>().text;

        // Tapping 1003 sets the controller's SkillType and moves the ring from the 1001 button to
        // the 1003 button.
        GameScene.Tap(scene.battlePre.transform, "SkillPreparationList/1003");
        Assert.Equal(1003, scene.controller.SkillType);
        Assert.True(scene.battlePre.transform.Find("SkillPreparationList/1003/skill_ring").gameObject.activeSelf);
        Assert.False(scene.battlePre.transform.Find("SkillPreparationList/1001/skill_ring").gameObject.activeSelf);
        // One 0.02 s step must run before the first child under Sheilds becomes the
        // RotationSheild_double clone.
        UnityHost.Step(0.02f);
        Assert.Equal("RotationSheild_double(Clone)", scene.shipshow.transform.Find("Done_Player/Sheilds").GetChild(0).name);

        GameScene.Tap(scene.battlePre.transform, "Buttons/StartBattle");
        // After 0.8 s the start has finished, and only the picked card (index 1) is still active.
        UnityHost.Run(0.8f);
        Assert.Equal(new[] { false, true, false }, titles.Select(card => card.gameObject.activeSelf));
        var current = PlayerData.GetInstance().GetCurrentCardGainEntities();
        Assert.Single(current);
        Assert.Equal(picked, current[0].CardName);
        // The picked card moves from the pool into the current gains: one entry there, and the
        // pool is one smaller than before.
        Assert.Equal(cardCount - 1, PlayerData.GetInstance().GetCardGainEntityDictionary().Count);
        Assert.True(scene.battle.activeInHierarchy);
        Assert.Equal(1003, scene.controller.SkillType);
        Assert.Equal("Bgm_0", scene.mainCamera.GetComponent<AudioSource>().clip.name);
        scene.NoExceptions();
    }

    /// <summary>
    /// With only two cards left in the pool, all three slots are still active and nothing throws.
    /// </summary>
    [Fact]
    public void Preparation_DealsThreeCardsFromAPoolOfTwo()
    {
        var scene = GameScene.LoadSeen();
        var cards = PlayerData.GetInstance().GetCardGainEntityDictionary();
        // ToList copies the keys first, so the removal loop does not change the collection it is
        // walking; every key after the first two is removed.
        foreach (var id in cards.Keys.Skip(2).ToList())
        {
            cards.Remove(id);
        }
        scene.OpenPreparation();
        var dealt = scene.battlePre.transform.Find("Bottom/Positive");
        Assert.All(GameScene.Children(dealt), card => Assert.True(card.gameObject.activeSelf));
        scene.NoExceptions();
    }

    /// <summary>
    /// Save flags are written after Build and then read by a fresh Load on the same saveDir, as on
    /// a real restart; CharacterIndex 1 selects the later chapter.
    /// </summary>
    [Fact]
    public void Preparation_LaterChapterDealsItsExtraCardsIntoTheOwnedGains()
    {
        var scene = GameScene.Build();
        ES3.Save<int>(ConstantManager.ISSAVE, 1);
        ES3.Save<int>(ConstantManager.CharacterIndex, 1);
        foreach (var key in new[] { ConstantManager.ISFIRSTSHOWCARD, ConstantManager.ISFIRSTBOXSHOW })
        {
            ES3.Save<int>(key, 1);
        }
        scene = GameScene.Load(scene.saveDir);
        var player = PlayerData.GetInstance();
        var cardCount = player.GetCardGainEntityDictionary().Count;
        GameScene.Tap(scene.mainScreen, "Buttons/StartGame");
        var compensation = scene.battlePre.transform.Find("CompensationCardList");
        Assert.True(compensation.gameObject.activeSelf);
        Assert.Equal(ConstantManager.GetLanguageTextIsExist(scene.dataManager.allTextEditorsDictionary, "ZJXZ_001").Replace("\\n", "\n"),
            compensation.Find("text").GetComponent<TextMeshProUGUI>().text);
        // The five extra cards leave the pool as soon as the preparation opens, before the list is
        // tapped.
        Assert.Equal(cardCount - 5, player.GetCardGainEntityDictionary().Count);

        UnityHost.Run(1.6f);
        GameScene.Tap(compensation.gameObject);
        Assert.False(compensation.gameObject.activeSelf);
        // Closing the list takes no further cards from the pool.
        Assert.Equal(cardCount - 5, player.GetCardGainEntityDictionary().Count);
        UnityHost.Run(2.6f);

        GameScene.Tap(scene.battlePre.transform, "Buttons/MyOwnGain");
        var box = scene.battlePre.transform.Find("CharacterBox");
        Assert.True(box.gameObject.activeSelf);
        var shown = box.Find("middle/Scroll View/Viewport/Content");
        // The box shows one row for each distinct name and parameter pair; for example, two gains
        // "A" with parameter 1 share a single row.
        Assert.Equal(player.GetCurrentCardGainEntities().Select(c => c.CardName + "_" + c.Parameter).Distinct().Count(), shown.childCount);
        GameScene.Tap(box, "MyOwnGain");
        Assert.False(box.gameObject.activeSelf);
        scene.NoExceptions();
    }

    [Fact]
    public void Preparation_SkillButtonStartsItsSkillAndCoolsDown()
    {
        var scene = GameScene.LoadSeen();
        scene.OpenPreparation();
        // 1002 is the skill under test, while the 1001 button is expected to have its Button
        // component disabled.
        var skillButton = GameScene.Children(scene.battlePre.transform.Find("SheildItemList")).First(t => t.name == "1002");
        Assert.False(GameScene.Children(scene.battlePre.transform.Find("SheildItemList")).First(t => t.name == "1001").GetComponent<Button>().enabled);
        var rotation = scene.shipshow.transform.Find("Done_Player/Sheilds").GetChild(0).GetComponent<Done_Rotation>();
        UnityHost.Step(0.02f);

        GameScene.Tap(skillButton.gameObject);
        // The tap multiplies the base SheildSpeed by the speed that the battle skill list gives
        // for "1002".
        Assert.Equal(ConstantManager.SheildSpeed * scene.dataManager.battleskilllistsDictionary["1002"].speed, rotation.speed);
        var process = skillButton.Find("process").GetComponent<Image>();
        UnityHost.Run(2f);
        // After 2 s the cool-down bar is partway, neither empty nor full.
        Assert.InRange(process.fillAmount, 0.01f, 0.99f);
        var cooling = process.fillAmount;
        GameScene.Tap(skillButton.gameObject);
        // A tap during the cool-down must not refill the bar.
        Assert.True(process.fillAmount <= cooling);
        UnityHost.Run(3.2f);
        // At 5.2 s in total the skill has ended: the speed is back to the base value and the bar
        // is empty.
        Assert.Equal(ConstantManager.SheildSpeed, rotation.speed);
        Assert.Equal(0f, process.fillAmount);
        scene.NoExceptions();
    }
}

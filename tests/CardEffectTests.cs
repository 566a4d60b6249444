// The card effects that the battle rests on: shield and skill cards raise only the chosen shield and
// the unlocked skills, from their ori values again each battle; an asteroid card slows the Wall.
using System.Linq;
using UnityEngine;
using Xunit;

public class CardEffectTests
{
    [Fact]
    public void Cards_RaiseOnlyTheChosenShieldAndUnlockedSkillsFromTheirOriValues()
    {
        var scene = GameScene.LoadSeen();
        var player = PlayerData.GetInstance();
        var all = player.GetCardGainEntityDictionary().Values.ToList();
        CardGainEntity Card(int type, string target, int parameter)
        {
            return all.First(c => c.Type == type && c.Parameter == parameter && (target == null || c.TargetId[0] == target));
        }
        var cards = new[]
        {
            Card(CardTypeEnum.SheildType, "1001", 1), Card(CardTypeEnum.SheildType, "1003", 1),
            Card(CardTypeEnum.SkillType, "1002", 2), Card(CardTypeEnum.SkillType, "1001", 1),
            Card(CardTypeEnum.SkillRockGenerate, null, 1),
        };
        // A skill card for two unlocked skills raises each of them.
        cards[2].TargetId = new[] { "1002", "1004" };
        player.AddToUnlockShieldSkillItem(player.GetShieldSkillItemById(1004));
        player.GetCardGainEntityDictionary().Clear();
        foreach (var card in cards)
        {
            player.AddCardGainEntityDictionary(card);
            player.AddCurrentCardGainEntities(card);
        }

        scene.StartLevel();
        var shields = scene.dataManager.ShielditemDictionary;
        var skills = scene.dataManager.battleskilllistsDictionary;
        for (int round = 0; round < 2; round++)
        {
            Assert.Equal(shields[1001].oriShieldSpeed + float.Parse(cards[0].Value), shields[1001].shieldSpeed, 0.0001);
            Assert.Equal(shields[1002].oriShieldSpeed + float.Parse(cards[0].Value), shields[1002].shieldSpeed, 0.0001);
            Assert.Equal(shields[1003].oriShieldSpeed, shields[1003].shieldSpeed);
            Assert.Equal(skills["1002"].oriTime + 2, skills["1002"].time);
            Assert.Equal((int) skills["1002"].time, player.allShieldSkillItems[1002].CurrentTime);
            Assert.Equal(skills["1004"].oriTime + 2, skills["1004"].time);
            Assert.Equal(skills["1001"].oriWidth, skills["1001"].width);
            scene.controller.StartBattle(0, 1001);
        }

        // The asteroid card takes its share off the planet's own move.
        scene.controller.StopAllCoroutines();
        UnityHost.Run(1.1f);
        var before = scene.wall.transform.localPosition.z;
        scene.controller.SetAsterioidWallMoveByType(0);
        UnityHost.Run(1.05f);
        var share = float.Parse(cards[4].CardAddSum) / 100;
        Assert.Equal(-(19f + 2f) / 100 * 1.5f * (1 - share), scene.wall.transform.localPosition.z - before, 0.001);

        player.GetCurrentCardGainEntities().Clear();
        scene.controller.StartBattle(0, 1001);
        Assert.Equal((int) skills["1002"].oriTime, player.allShieldSkillItems[1002].CurrentTime);
        scene.NoExceptions();
    }
}

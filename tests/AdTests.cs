// Job 10, the ad reward: SetMessage reaches the SDK stand-in, whose answer reaches FromAndroidADResulg.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests
{
    static bool Chosen(GameScene scene, int card)
    {
        return scene.battlePre.transform.Find("Bottom/Positive/card_" + card + "/particle").gameObject.activeSelf;
    }

    [Fact]
    public void AdReward_ReachesTheGameAndChoosesAllThreeCards()
    {
        var scene = GameScene.LoadSeen();
        scene.OpenPreparation();
        GameScene.Tap(scene.battlePre.transform, "Buttons/GuangGao");
        UnityHost.Step(0.02f);
        Assert.True(Chosen(scene, 1) && Chosen(scene, 2) && Chosen(scene, 3));
        Assert.False(scene.battlePre.transform.Find("Buttons/GuangGao").GetComponent<Button>().enabled);

        GameScene.Tap(scene.battlePre.transform, "Buttons/StartBattle");
        UnityHost.Run(0.8f);
        Assert.Equal(3, PlayerData.GetInstance().GetCurrentCardGainEntities().Count);
        scene.NoExceptions();
    }
}

// The ad reward: SetMessage reaches the SDK stand-in, whose answer reaches FromAndroidADResulg.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Taps the ad button on the preparation screen, expects all three cards chosen and the button
/// disabled one step later, then starts the battle and expects three card gains.
/// </summary>
public class AdTests
{
    [Fact]
    public void AdReward_ReachesTheGameAndChoosesAllThreeCards()
    {
        var scene = GameScene.LoadSeen();
        scene.OpenPreparation();
        GameScene.Tap(scene.battlePre.transform, "Buttons/GuangGao");
        UnityHost.Step(0.02f);
        Assert.True(scene.CardChosen(1) && scene.CardChosen(2) && scene.CardChosen(3));
        Assert.False(scene.battlePre.transform.Find("Buttons/GuangGao").GetComponent<Button>().enabled);

        GameScene.Tap(scene.battlePre.transform, "Buttons/StartBattle");
        // 0.8 seconds at the default 0.02 step is 40 frames.
        UnityHost.Run(0.8f);
        Assert.Equal(3, PlayerData.GetInstance().GetCurrentCardGainEntities().Count);
        scene.NoExceptions();
    }
}

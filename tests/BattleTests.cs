// The battle: countdown, waves from the difficulty table, the Wall moving, victory and the next
// level with the chapter unlock, defeat with revive by ad or restart with the rank list.
using System.Linq;
using PathologicalGames;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays whole battles through the scene helper and the stepped player loop, asserting on scene
/// objects, player data and saved values. Spawned counts active children under the asteroid
/// container and is the wave probe in the first two tests. Each test loads the scene with LoadSeen,
/// moves time with Until, Run or single Steps, fakes taps and trigger messages, and ends with
/// NoExceptions.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Only children whose own activeSelf is set count, so inactive children under the container
    /// read as not spawned.
    /// </summary>
    static int Spawned(GameScene scene)
    {
        return GameScene.Children(scene.asteroids.transform).Count(t => t.gameObject.activeSelf);
    }

    [Fact]
    public void Battle_WinsTheLastLevelOfAChapterAndUnlocksTheNext()
    {
        var scene = GameScene.LoadSeen();
        // Level 8 is treated by the asserts below as the chapter's last: the win leads to
        // character index 1, reached index 9 and the title 2-1.
        scene.StartLevel(8);
        GameScene.Until(() => Spawned(scene) > 0, 3f, "the first wave");
        scene.PickUpKits(2);
        var button = scene.battle.transform.Find("Button");
        GameScene.Until(() => button.gameObject.activeSelf, 25f, "the end of the battle");
        Assert.InRange(scene.wall.transform.localPosition.z, 0f, 18f);
        // 1.2 seconds is 60 steps of 0.02, after which no asteroid may be active and the ship's
        // InitObj must be empty.
        UnityHost.Run(1.2f);
        Assert.Equal(0, Spawned(scene));
        Assert.Equal(0, scene.shipBattle.transform.Find("InitObj").childCount);

        GameScene.Tap(button.gameObject);
        var success = scene.jiesuan.transform.Find("success");
        var digits = success.Find("shoudai/JumpText/ImageList");
        GameScene.Until(() => success.gameObject.activeInHierarchy, 5f, "the victory screen");
        // The number counts up from the score the battle started with.
        var shown = string.Concat(GameScene.Children(digits).Select(t => t.GetComponent<UnityEngine.UI.Image>().sprite.name));
        // Read as soon as the screen appears, the shown value must still be below the final score;
        // shown is the failure message.
        Assert.True(int.Parse(shown) < (int) scene.controller._currentScore.score, shown);
        UnityHost.Run(1.1f);
        var score = ((int) scene.controller._currentScore.score).ToString();
        // The last digit sits in child 6 and one child is active per digit: a score of 1234 shows
        // 4 in child 6 with four children active.
        Assert.Equal(score.Substring(score.Length - 1), digits.GetChild(6).GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(score.Length, GameScene.Children(digits).Count(t => t.gameObject.activeSelf));
        GameScene.Tap(success, "NextButton");
        Assert.Equal(1, PlayerData.GetInstance().CharacterIndex);
        Assert.Equal(1, ES3.Load<int>(ConstantManager.CharacterIndex));
        Assert.Equal(9, PlayerData.GetInstance().StarArriveIndex);
        Assert.True(scene.battlePre.activeInHierarchy);
        Assert.Equal("2-1", scene.battlePre.transform.Find("Top/text").GetComponent<TextMeshProUGUI>().text);
        scene.NoExceptions();
    }

    [Fact]
    public void Wave_EachAsteroidTakesTheMethodOfItsDrawnType()
    {
        var scene = GameScene.LoadSeen();
        foreach (var wave in scene.dataManager.asteriodidifficults.Values)
        {
            wave.typeProperty = "1,0,1;2,100,0";
        }
        // The prefab's flag is set to true, so any spawned asteroid whose flag still reads true
        // fails the check below.
        PoolManager.Pools["star"].prefabs["planet_belt_05"].GetComponent<Done_DestroyByContact>().collisionTag = true;
        scene.StartLevel();
        GameScene.Until(() => Spawned(scene) > 0, 3f, "the first wave");
        Assert.All(GameScene.Children(scene.asteroids.transform), t => Assert.False(t.GetComponent<Done_DestroyByContact>().collisionTag));
        scene.NoExceptions();
    }

    [Fact]
    public void Battle_DefeatIsRevivedByAnAdThenRestartedWithTheRankList()
    {
        var scene = GameScene.LoadSeen();
        scene.StartLevel();
        UnityHost.Run(2f);
        var boundary = scene.shipBattle.transform.Find("ShipHpBoundary").gameObject;
        // Calls the boundary's OnTriggerEnter with the Wall's collider directly, which leads to
        // the fail screen.
        boundary.SendMessage("OnTriggerEnter", scene.wall.GetComponent<Collider>());
        var fail = scene.jiesuan.transform.Find("fail");
        GameScene.Until(() => fail.gameObject.activeInHierarchy, 5f, "the fail screen");
        var existTime = scene.controller.existTime;

        GameScene.Tap(fail, "CharacterBox/middle/guanggaoButton");
        // One step after the ad tap the result screen must be closed and the battle shown again
        // with existTime unchanged.
        UnityHost.Step(0.02f);
        Assert.False(scene.jiesuan.activeSelf);
        Assert.True(scene.battle.activeInHierarchy);
        Assert.Equal(existTime, scene.controller.existTime);
        UnityHost.Run(3.5f);
        Assert.True(scene.controller.existTime > existTime);

        // A second defeat after the revive opens reStart, and fail stays hidden.
        boundary.SendMessage("OnTriggerEnter", scene.wall.GetComponent<Collider>());
        var reStart = scene.jiesuan.transform.Find("reStart");
        GameScene.Until(() => reStart.gameObject.activeInHierarchy, 5f, "the restart screen");
        Assert.False(fail.gameObject.activeSelf);
        var ranks = reStart.Find("CharacterBox/middle/Scroll View/Viewport/Content");
        Assert.Equal(1, ranks.childCount);
        Assert.Equal(((int) scene.controller._currentScore.score).ToString(), ranks.GetChild(0).Find("text").GetComponent<TextMeshProUGUI>().text);

        GameScene.Tap(reStart, "restaartButton");
        Assert.False(scene.battleObj.activeSelf);
        Assert.True(scene.mainScreen.gameObject.activeInHierarchy);
        scene.NoExceptions();
    }

    [Fact]
    public void WallMove_FollowsTheEventType()
    {
        var scene = GameScene.LoadSeen();
        scene.StartLevel();
        // Only the events move the Wall here: the battle's own clock is stopped.
        scene.controller.StopAllCoroutines();
        UnityHost.Run(1.1f);
        var wall = scene.wall.transform;
        // (19 - (-2)) / 100 = 0.21; each event type moves the Wall by a multiple of it, e.g.
        // Move(0) expects -0.315 and Move(3) 1.26.
        var baseDistance = (19f - (-2f)) / 100;
        // Returns the change in the Wall's local z over the event plus 1.05 seconds, which is 53
        // steps because StepsFor rounds 52.5 up.
        float Move(int type)
        {
            var before = wall.localPosition.z;
            scene.controller.SetAsterioidWallMoveByType(type);
            UnityHost.Run(1.05f);
            return wall.localPosition.z - before;
        }
        // down "1.5,2,4": the planet 1.5, a passed asteroid 2, a ship hit 4; bjx kits 6, 4 and 2 back.
        Assert.Equal(-baseDistance * 1.5f, Move(0), 0.001);
        Assert.Equal(-baseDistance * 4, Move(1), 0.001);
        Assert.Equal(-baseDistance * 2, Move(2), 0.001);
        Assert.Equal(baseDistance * 6, Move(3), 0.001);
        Assert.Equal(baseDistance * 2, Move(5), 0.001);
        Assert.Equal(0f, Move(9), 0.001);
        scene.NoExceptions();
    }
}

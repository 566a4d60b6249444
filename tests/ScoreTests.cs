// The score: each battle's score is saved once and the rank list keeps the top ten.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ScoreTests
{
    /// <summary>
    /// Twelve distinct scores are saved, then id120 is saved again; the score list keeps 12
    /// entries, and the rank list keeps the top ten (30 to 120) in ascending order, while 10 and 20
    /// are dropped.
    /// </summary>
    [Fact]
    public void Score_EachBattleIsSavedOnceAndTheRankListKeepsTheTopTen()
    {
        var scene = GameScene.Load();
        var scores = new[] { 50, 10, 120, 70, 30, 90, 20, 110, 60, 40, 100, 80 };
        foreach (var score in scores)
        {
            scene.getObjUse.SaveBattleScore(new BattleScoreEntity("id" + score, score, "", ""));
        }
        scene.getObjUse.SaveBattleScore(new BattleScoreEntity("id120", 120, "", ""));

        var ranks = ES3.Load<List<int>>(ConstantManager.BATTLERANKLIST);
        Assert.Equal(scores.OrderByDescending(s => s).Take(10).OrderBy(s => s), ranks);
        Assert.Equal(scores.Length, ES3.Load<Dictionary<string, string>>(ConstantManager.BATTLESCORELIST).Count);
        // PlayerData's in-memory rank list must match the saved one.
        Assert.Equal(ranks, PlayerData.GetInstance().BattleScoreRankList);
        scene.NoExceptions();
    }
}

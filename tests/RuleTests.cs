// Rules that several parts of the game rest on: the weighted pick ConstantManager.GetSuitableNumber
// and the ship HP clamp in PlayerData.AddShipHpValue.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Seed 11 makes the 20000 draws repeatable; the weights sum to 10, so the expected shares are
    /// 0.1, 0.3 and 0.6 with 0.02 tolerance, and indexes 0 and 3, with weight zero, never come up.
    /// </summary>
    [Fact]
    public void SuitableNumber_PicksByWeightAndNeverAZeroWeight()
    {
        Random.InitState(11);
        var weights = new[] { 0, 1, 3, 0, 6 };
        var counts = new int[weights.Length];
        for (int i = 0; i < 20000; i++)
        {
            counts[ConstantManager.GetSuitableNumber(weights)]++;
        }
        Assert.Equal(0, counts[0]);
        Assert.Equal(0, counts[3]);
        Assert.InRange(counts[1] / 20000.0, 0.1 - 0.02, 0.1 + 0.02);
        Assert.InRange(counts[2] / 20000.0, 0.3 - 0.02, 0.3 + 0.02);
        Assert.InRange(counts[4] / 20000.0, 0.6 - 0.02, 0.6 + 0.02);
    }

    /// <summary>
    /// Neither an empty array nor an all-zero array throws; both give index 0.
    /// </summary>
    [Fact]
    public void SuitableNumber_EmptyOrAllZeroGivesZero()
    {
        Random.InitState(11);
        Assert.Equal(0, ConstantManager.GetSuitableNumber(new int[0]));
        Assert.Equal(0, ConstantManager.GetSuitableNumber(new[] { 0, 0, 0 }));
    }

    /// <summary>
    /// -1000 clamps to 0, and 7 is kept as is; 7 + 4 = 11 then equals currentMaxShipHpValue, so the
    /// test passes only when that maximum lies between 7 and 11.
    /// </summary>
    [Fact]
    public void ShipHp_StaysBetweenZeroAndTheMax()
    {
        var player = PlayerData.GetInstance();
        player.AddShipHpValue(-1000);
        Assert.Equal(0, player.GetShipHpValue());
        player.AddShipHpValue(7);
        Assert.Equal(7, player.GetShipHpValue());
        player.AddShipHpValue(4);
        Assert.Equal(ConstantManager.currentMaxShipHpValue, player.GetShipHpValue());
    }
}

// Choosing a shield: SheildDragHandler on sibling shield images named by shield id.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so this constructor rebuilds the whole setup each
/// time, and Dispose fails the test if UnityHost recorded any exception while it ran.
/// </summary>
public class ShieldChoiceTests : System.IDisposable
{
    readonly GameObject shownShield;
    readonly Done_Rotation rotation;
    readonly Transform list;
    /// <summary>
    /// Holds the rotation's ShiledItemID after setup and before any tap, so the locked and
    /// cancelled cases can show that their click left the choice unchanged.
    /// </summary>
    readonly int chosenBefore;

    public ShieldChoiceTests()
    {
        var scene = GameScene.Load();
        // Only the Sheilds under test is active, so GameObject.Find("Sheilds") cannot pick the shown ship's.
        scene.shipshow.SetActive(false);
        // The shield shown on the ship: the applied case expects it destroyed (Unity's == null is
        // true for a destroyed object), while the other cases expect it to survive.
        shownShield = GameScene.Node(scene.shipshow, "Done_Player/Sheilds/RotationSheild_shun");
        // The rotation sits on a root object named "Sheilds", the only object of that name that
        // GameObject.Find can reach while shipshow is inactive.
        rotation = GameScene.Node(new GameObject("Sheilds"), "RotationSheild_shun", typeof(Done_Rotation)).GetComponent<Done_Rotation>();
        list = GameScene.Node(scene.canvas, "ShieldList").transform;
        foreach (var id in new[] { "1001", "1003", "1004" })
        {
            GameScene.Node(list, id, typeof(Image), typeof(SheildDragHandler));
        }
        // Only 1003 is unlocked here; the case on 1004 relies on it staying locked.
        Handler("1003").LockTag = false;
        // One step lets the handlers start up before chosenBefore is read.
        UnityHost.Step(0.02f);
        chosenBefore = rotation.ShiledItemID;
    }

    public void Dispose()
    {
        Assert.Empty(UnityHost.Exceptions);
    }

    SheildDragHandler Handler(string id)
    {
        return list.Find(id).GetComponent<SheildDragHandler>();
    }

    bool Shown(string id)
    {
        return list.Find(id).GetComponent<Image>().enabled;
    }

    [Fact]
    public void Unlocked_DownThenClick_AppliesTheShield()
    {
        Handler("1003").OnPointerDown(new PointerEventData());
        Handler("1003").OnPointerClick(new PointerEventData());
        UnityHost.Step(0.02f);
        Assert.True(Shown("1003"));
        Assert.False(Shown("1001"));
        Assert.False(Shown("1004"));
        Assert.Equal(1003, rotation.ShiledItemID);
        Assert.True(shownShield == null);
    }

    [Fact]
    public void Locked_Click_HidesOnlyItsOwnImage()
    {
        Handler("1004").OnPointerDown(new PointerEventData());
        Handler("1004").OnPointerClick(new PointerEventData());
        UnityHost.Step(0.02f);
        Assert.False(Shown("1004"));
        Assert.True(Shown("1001"));
        Assert.True(Shown("1003"));
        Assert.Equal(chosenBefore, rotation.ShiledItemID);
        Assert.True(shownShield != null);
    }

    [Fact]
    public void PointerExit_BetweenDownAndClick_Cancels()
    {
        Handler("1003").OnPointerDown(new PointerEventData());
        // An exit between down and click cancels the press, so the later click hides no sibling
        // image and leaves ShiledItemID as it was.
        Handler("1003").OnPointerExit(new PointerEventData());
        Handler("1003").OnPointerClick(new PointerEventData());
        UnityHost.Step(0.02f);
        Assert.True(Shown("1001"));
        Assert.Equal(chosenBefore, rotation.ShiledItemID);
        Assert.True(shownShield != null);
    }
}

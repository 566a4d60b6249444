// The ship: moved by one finger (FixedUpdate → FingerMove) and kept inside its Done_Boundary.
using UnityEngine;
using Xunit;

public class ShipTests
{
    /// <summary>
    /// Reset clears earlier state, and the tag, shot and boundary are set before the first Step, so
    /// they are in place when the controller first runs.
    /// </summary>
    static Done_PlayerController Ship()
    {
        UnityHost.Reset();
        var ship = new GameObject("Done_Player");
        ship.tag = "Player";
        var controller = ship.AddComponent<Done_PlayerController>();
        controller.shot = GameScene.Node(ship, "shot");
        controller.boundary = new Done_Boundary { xMin = -6, xMax = 6, zMin = -4, zMax = 14 };
        UnityHost.Step(0.02f);
        return controller;
    }

    static void Move(Vector2 delta)
    {
        // Gives exactly one Moved touch to one Step, then clears the touches so that later steps
        // see no finger.
        UnityHost.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(400, 400), deltaPosition = delta });
        UnityHost.Step(0.02f);
        UnityHost.SetTouches();
    }

    [Fact]
    public void Finger_MovesTheShipWhileItCanMove()
    {
        var ship = Ship();
        Move(new Vector2(10, 20));
        var moved = ship.transform.localPosition;
        // The ship moves against the finger: a delta of 10 gives x = -10 * 0.02 * 0.395 = -0.079,
        // and a delta of 20 gives z = -0.158.
        Assert.Equal(-10 * 0.02f * 0.395f, moved.x, 4);
        Assert.Equal(-20 * 0.02f * 0.395f, moved.z, 4);
        ship.canMove = false;
        Move(new Vector2(10, 20));
        Assert.Equal(moved, ship.transform.localPosition);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void Boundary_ClampsEverySide()
    {
        var ship = Ship();
        Move(new Vector2(-100000, -100000));
        // One more step with no touch, so the clamp is checked once the ship is at rest.
        UnityHost.Step(0.02f);
        // A large negative delta pushes toward +x and +z, so the position ends at xMax 6 and zMax
        // 14; the opposite move ends at xMin -6 and zMin -4.
        Assert.Equal(new Vector3(6, 0, 14), ship.transform.localPosition);
        Move(new Vector2(100000, 100000));
        UnityHost.Step(0.02f);
        Assert.Equal(new Vector3(-6, 0, -4), ship.transform.localPosition);
        Assert.Empty(UnityHost.Exceptions);
    }
}

// The camera: zoom buttons (tap and long press), pinch, one-finger pan and the scroll wheel,
// and the zoom limits 14 and 48.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts at distance and camera height 20, with a raise button (type 0) and a lower
/// button (type 1) wired to one controller.
/// </summary>
public class CameraTests : System.IDisposable
{
    readonly CameraController controller;
    readonly Camera camera;
    readonly CameraLongPressController raise, lower;

    /// <summary>
    /// The controller is given the camera before the first step, and that step runs the start-up of
    /// every component made here.
    /// </summary>
    public CameraTests()
    {
        UnityHost.Reset();
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        controller = new GameObject("CameraController").AddComponent<CameraController>();
        controller.camera = camera;
        raise = ZoomButton(0);
        lower = ZoomButton(1);
        UnityHost.Step(0.02f);
    }

    public void Dispose()
    {
        Assert.Empty(UnityHost.Exceptions);
    }

    CameraLongPressController ZoomButton(int buttonType)
    {
        // Each button gets a Button because GameScene.Tap needs an enabled, interactable Button on
        // the object.
        var button = new GameObject("Zoom" + buttonType, typeof(Button));
        var press = button.AddComponent<CameraLongPressController>();
        press.camera = controller;
        press.buttonType = buttonType;
        return press;
    }

    void AssertHeight(float expected)
    {
        // The controller's distance and the camera's y must agree exactly with the expected
        // height.
        Assert.Equal(expected, controller.distance);
        Assert.Equal(expected, camera.transform.position.y);
    }

    /// <summary>
    /// The release comes after the run, so the hold covers every step of it.
    /// </summary>
    static void Hold(CameraLongPressController button, float seconds)
    {
        button.OnPointerDown(new PointerEventData());
        UnityHost.Run(seconds);
        button.OnPointerUp(new PointerEventData());
    }

    static void Pinch(float gap)
    {
        // Two fingers at y 800, centred on x 500 and gap apart, both Moved, for one step.
        UnityHost.SetTouches(
            new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(500 - gap / 2, 800) },
            new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(500 + gap / 2, 800) });
        UnityHost.Step(0.02f);
    }

    [Fact]
    public void ZoomButtons_TapStepsHalfAUnit()
    {
        // The height starts at 20. One raise makes 20.5, and two lowers then make 19.5.
        AssertHeight(20f);
        GameScene.Tap(raise.gameObject);
        AssertHeight(20.5f);
        GameScene.Tap(lower.gameObject);
        GameScene.Tap(lower.gameObject);
        AssertHeight(19.5f);
    }

    [Fact]
    public void ZoomButton_LongPressStepsEveryFrameAfterHalfASecondUntilReleased()
    {
        // Held for 0.4 s, nothing moves. By 0.6 s, just before release, the distance must be
        // between 17 and 18, and after release it holds for half a second more.
        lower.OnPointerDown(new PointerEventData());
        UnityHost.Run(0.4f);
        Assert.Equal(20f, controller.distance);
        UnityHost.Run(0.2f);
        lower.OnPointerUp(new PointerEventData());
        Assert.InRange(controller.distance, 17f, 18f);
        var released = controller.distance;
        UnityHost.Run(0.5f);
        AssertHeight(released);
    }

    [Fact]
    public void Pinch_SpreadingLowersAndClosingRaisesHalfAUnitPerFrame()
    {
        // Three spreading frames take 20 down to 18.5, half a unit each. Two closing frames then
        // bring it back up to 19.5.
        Pinch(100);
        Pinch(140);
        Pinch(180);
        AssertHeight(18.5f);
        Pinch(150);
        Pinch(120);
        AssertHeight(19.5f);
    }

    [Fact]
    public void OneFinger_PansTheCameraAgainstTheFinger()
    {
        var before = camera.transform.position;
        // One finger moving by (10, -20) must move the camera against the finger by -10 × 0.02 ×
        // 0.7 = -0.14 in x and 20 × 0.02 × 0.7 = 0.28 in y, with z unchanged.
        UnityHost.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(300, 300), deltaPosition = new Vector2(10, -20) });
        UnityHost.Step(0.02f);
        var moved = camera.transform.position - before;
        Assert.Equal(-10 * 0.02f * 0.7f, moved.x, 4);
        Assert.Equal(20 * 0.02f * 0.7f, moved.y, 4);
        Assert.Equal(0f, moved.z, 4);
    }

    [Fact]
    public void Wheel_MovesTheCameraAlongItsViewAxis()
    {
        GameScene.Tap(raise.gameObject);
        var z = camera.transform.position.z;
        // The axis value stays set across steps. +0.1 for one step adds 1 to z, then -0.1 for two
        // steps takes off 2, ending at z - 1.
        UnityHost.SetAxis("Mouse ScrollWheel", 0.1f);
        UnityHost.Step(0.02f);
        Assert.Equal(z + 1f, camera.transform.position.z, 4);
        UnityHost.SetAxis("Mouse ScrollWheel", -0.1f);
        UnityHost.Step(0.02f);
        UnityHost.Step(0.02f);
        Assert.Equal(z - 1f, camera.transform.position.z, 4);
    }

    [Fact]
    public void LongPress_StopsAt14_WhereOnlyRaisingWorks()
    {
        // Four seconds of lowering must stop at 14. A further lower is ignored, and a raise gives
        // 14.5.
        Hold(lower, 4f);
        AssertHeight(14f);
        GameScene.Tap(lower.gameObject);
        AssertHeight(14f);
        GameScene.Tap(raise.gameObject);
        AssertHeight(14.5f);
    }

    [Fact]
    public void Pinch_StopsAt48_WhereOnlyLoweringWorks()
    {
        // Gaps from 600 down to 442 in steps of 2 make 80 closing frames. At half a unit each that
        // far exceeds the 28 from 20 to 48, so the height must be capped at 48.
        for (int gap = 600; gap > 440; gap -= 2)
        {
            Pinch(gap);
        }
        AssertHeight(48f);
        // Clearing the touches leaves taps alone to move the camera: raising stays at 48, and
        // lowering gives 47.5.
        UnityHost.SetTouches();
        GameScene.Tap(raise.gameObject);
        AssertHeight(48f);
        GameScene.Tap(lower.gameObject);
        AssertHeight(47.5f);
    }
}

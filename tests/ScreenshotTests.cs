// The screenshot key: F9 makes GetObjUse ask ScreenCapture for a .png.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreenshotTests
{
    [Fact]
    public void F9_CapturesAPng()
    {
        // Reset clears the host, and only the two objects that GetObjUse needs are created.
        UnityHost.Reset();
        new GameObject("DataManager");
        new GameObject("AllNeedObj").AddComponent<GetObjUse>();
        UnityHost.Run(0.1f);
        // Without a key press, 0.1 s of running logs no capture.
        Assert.DoesNotContain(UnityHost.Logs, l => l.Contains("CaptureScreenshot"));
        UnityHost.PressKey(KeyCode.F9);
        UnityHost.Step(0.02f);
        // Two steps after F9 give exactly one capture, named as digits followed by .png.
        UnityHost.Step(0.02f);
        var captures = UnityHost.Logs.Where(l => l.Contains("ScreenCapture.CaptureScreenshot")).ToArray();
        Assert.Single(captures);
        Assert.Matches(new Regex(@"CaptureScreenshot: \d+\.png$"), captures[0]);
        Assert.Empty(UnityHost.Exceptions);
    }
}

// The settings dialog: toggles saved and read back on the next start; give up and continue in battle.
using TMPro;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void Settings_TogglesAreSavedAndReadBackOnTheNextStart()
    {
        // Opened from the main screen, the dialog hides GameButton.
        var scene = GameScene.Load();
        GameScene.Tap(scene.mainScreen, "star_bk_small");
        var dialog = scene.canvas.transform.Find("SettingDialog");
        Assert.True(dialog.gameObject.activeSelf);
        Assert.False(dialog.Find("GameButton").gameObject.activeSelf);
        GameScene.Tap(dialog, "ButtonBk/MusicButton");
        GameScene.Tap(dialog, "ButtonBk/SoundButton");
        GameScene.Tap(dialog, "ButtonBk/VibrateButton");
        // Turning music off stops the camera's AudioSource at once, and the label reads 关.
        Assert.False(scene.mainCamera.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("关", dialog.Find("ButtonBk/MusicButton/buttonName").GetComponent<TextMeshProUGUI>().text);
        GameScene.Tap(dialog, "FullBk");
        Assert.False(dialog.gameObject.activeSelf);

        // The next start comes after a battle, which saved the game.
        ES3.Save<int>(ConstantManager.ISSAVE, 1);
        // Loading the same saveDir again reads the three toggles back from the save, all off, and
        // the music stays silent.
        scene = GameScene.Load(scene.saveDir);
        var player = PlayerData.GetInstance();
        Assert.False(player.MusciStatus || player.SoundStatus || player.VibrateStatus);
        Assert.False(scene.mainCamera.GetComponent<AudioSource>().isPlaying);
        GameScene.Tap(scene.mainScreen, "star_bk_small");
        dialog = scene.canvas.transform.Find("SettingDialog");
        Assert.Equal("关", dialog.Find("ButtonBk/MusicButton/buttonName").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("关", dialog.Find("ButtonBk/SoundButton/buttonName").GetComponent<TextMeshProUGUI>().text);
        GameScene.Tap(dialog, "ButtonBk/MusicButton");
        // Tapping music again saves true immediately and restarts playback.
        Assert.True(ES3.Load<bool>(ConstantManager.MUSCISTATUS));
        Assert.True(scene.mainCamera.GetComponent<AudioSource>().isPlaying);
        scene.NoExceptions();
    }

    [Fact]
    public void Settings_InBattleContinueResumesAndGiveUpEndsTheBattle()
    {
        var scene = GameScene.LoadSeen();
        scene.StartLevel();
        var dialog = scene.canvas.transform.Find("SettingDialog");
        // BattleSettingDialogTimeScale is called before each Show(2); both continue and give up
        // leave Time.timeScale at 1.
        scene.getObjUse.BattleSettingDialogTimeScale();
        dialog.GetComponent<GameSettingDialog>().Show(2);
        GameScene.Tap(dialog, "GameButton/GoOnButton");
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Two kits are picked up before give up; afterwards InitObj under shipBattle has no
        // children.
        scene.PickUpKits(2);
        scene.getObjUse.BattleSettingDialogTimeScale();
        dialog.GetComponent<GameSettingDialog>().Show(2);
        GameScene.Tap(dialog, "GameButton/GiveUpButon");
        Assert.Equal(0, scene.shipBattle.transform.Find("InitObj").childCount);
        Assert.Equal(1f, Time.timeScale);
        UnityHost.Run(1f);
        // The fail screen must appear within 5 s after give up.
        GameScene.Until(() => scene.jiesuan.transform.Find("fail").gameObject.activeInHierarchy, 5f, "the fail screen");
        scene.NoExceptions();
    }

    [Fact]
    public void Settings_GiveUpIsHiddenBeforeTheTutorialIsDoneAndShownAfter()
    {
        // The scene starts with the tutorial not done, so Show(2) hides give up.
        var scene = GameScene.Load(tutorialDone: false);
        var dialog = scene.canvas.transform.Find("SettingDialog");
        dialog.GetComponent<GameSettingDialog>().Show(2);
        Assert.False(dialog.Find("GameButton/GiveUpButon").gameObject.activeSelf);
        // The in-game settings (1) always offer give up.
        dialog.GetComponent<GameSettingDialog>().Show(1);
        Assert.True(dialog.Find("GameButton/GiveUpButon").gameObject.activeSelf);
        dialog.GetComponent<GameSettingDialog>().Show(2);
        Assert.False(dialog.Find("GameButton/GiveUpButon").gameObject.activeSelf);
        GameScene.Tap(dialog, "GameButton/GoOnButton");

        // Show(2) picks up the saved FIRSTCHALLENGE value without a reload and shows give up.
        ES3.Save<int>(ConstantManager.FIRSTCHALLENGE, 1);
        dialog.GetComponent<GameSettingDialog>().Show(2);
        Assert.True(dialog.Find("GameButton/GiveUpButon").gameObject.activeSelf);
        scene.NoExceptions();
    }
}

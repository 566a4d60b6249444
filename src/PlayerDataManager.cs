/*
 * Saves the settings dialog's choices through Easy Save 3, under the keys that PlayerData reads
 * when the game starts.
 */
public class PlayerDataManager
{
    static readonly PlayerDataManager playerDataManager = new PlayerDataManager();

    /// <summary>
    /// 返回PlayerDataManager
    /// </summary>
    public static PlayerDataManager GetinStance()
    {
        return playerDataManager;
    }

    /// <summary>
    /// 保存音樂的開啟狀態
    /// </summary>
    public void UpdateMusicData(bool musicStatus)
    {
        ES3.Save<bool>(ConstantManager.MUSCISTATUS, musicStatus);
    }

    /// <summary>
    /// 保存音效的開啟狀態
    /// </summary>
    public void UpdateSoundData(bool soundStatus)
    {
        ES3.Save<bool>(ConstantManager.SOUNDSTATUS, soundStatus);
    }

    /// <summary>
    /// 保存震動的開啟狀態
    /// </summary>
    public void UpdateVibrateData(bool vibrateStatus)
    {
        ES3.Save<bool>(ConstantManager.VIBRATESTATUS, vibrateStatus);
    }
}

/*
 * Plays the music and the sound effects through the AudioSource beside it on the "Main Camera".
 * Clips are loaded from Resources/Sound. Effects play only while PlayerData.SoundStatus is on, the
 * music only while MusciStatus is on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySound(string soundName)
    {
        if (PlayerData.GetInstance().SoundStatus)
        {
            GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>("Sound/" + soundName));
        }
    }

    /// <summary>
    /// 切换背景音乐（1 主界面，0 战斗）
    /// </summary>
    public void ChangeGameBgm(int index)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Sound/Bgm_" + index);
        source.loop = true;
        if (PlayerData.GetInstance().MusciStatus)
        {
            source.Play();
        }
        else
        {
            source.Stop();
        }
    }
}

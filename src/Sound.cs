/*
 * Plays the game's sound effects through one AudioSource, so each new clip replaces whatever was
 * playing. PlaySound resets pitch and volume to 1 and dispatches on SoundType; the walk and jump
 * sounds then lower the pitch. Looping is set separately with Loop. Start also runs
 * GameManager.InsGameManager to reset the run when the scene starts.
 */
using UnityEngine;

public enum SoundType
{
    //人物掉落声音
    PlayerDieSound,
    //人物走动声音
    PlayerWalkSound,
    //按下按钮的声音
    ClickBtnSound,
    //生成 连接底板的桥 声音
    GrownSound,
    //跳跃时的声音
    JumpSound,
}
public class Sound : MonoBehaviour
{
    public AudioClip playerDieSound;
    public AudioClip playerWalkSound;
    public AudioClip clickBtnSound;
    public AudioClip grownSound;
    public AudioClip jumpSound;
    private AudioSource audioSource;

    private void Awake()
    {
        // The source is cached in Awake, before any Start, so a PlaySound call from another
        // object's Start finds it.
        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        GameManager.InsGameManager();
    }
    /// <summary>
    /// 点击按钮声音
    /// </summary>
    private void ClickBtnSound()
    {
        audioSource.clip = clickBtnSound;
        audioSource.Play();
    }
    /// <summary>
    /// 角色掉落声音
    /// </summary>
    private void PlayerDieSound()
    {
        audioSource.clip = playerDieSound;
        audioSource.Play();
    }
    /// <summary>
    /// 角色行走声音
    /// </summary>
    private void PlayerWalkSound()
    {
        audioSource.clip = playerWalkSound;
        audioSource.pitch = 0.6f;
        audioSource.Play();
    }
    /// <summary>
    /// 桥的生成声音
    /// </summary>
    private void GrownSound()
    {
        audioSource.clip = grownSound;
        audioSource.Play();
    }
    private void JumpSound()
    {
        audioSource.clip = jumpSound;
        audioSource.pitch = 0.2f;
        audioSource.Play();
    }
    public void SoundStop()
    {
        audioSource.Stop();
    }   
    public void Loop(bool loop)
    {
        audioSource.loop = loop;
    }
    public void SoundOnOrOff(bool onoroff)
    {
        // Disabling the AudioSource silences it without touching its clip or loop setting; UI
        // stores the choice in PlayerPrefs.
        GetComponent<AudioSource>().enabled = onoroff;
    }

    public void PlaySound(SoundType st)
    {
        // The pitch is reset here because the walk and jump sounds change it, and later clips
        // would otherwise keep it.
        audioSource.pitch = 1;
        audioSource.volume = 1;
        switch (st)
        {
            case SoundType.PlayerDieSound:
                PlayerDieSound();
                break;
            case SoundType.PlayerWalkSound:
                PlayerWalkSound();
                break;
            case SoundType.ClickBtnSound:
                ClickBtnSound();
                break;
            case SoundType.GrownSound:
                GrownSound();
                break;
            case SoundType.JumpSound:
                JumpSound();
                break;
            default:
                break;

        }
    }

}

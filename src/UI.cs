/*
 * Drives the menu and game-over screens and the settings buttons. Start shows the menu unless
 * GameManager.reLife marks a revive reload; in that case it starts play at once and clears the
 * flag. StartBtn enables the first platform's Base, the player and the camera. GameOver shows the
 * restart control and the best score, after which any click reloads scene 0. The sound toggle
 * stores its state under the SoundOpen key in PlayerPrefs and applies it to the effects source and
 * to the objects named BGM and ps2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    public Base ground;
    public CharactorControll player;
    public GameObject startBtn;
    public GameObject reStartBtn;
    public CameraControll ccl;
    public GameObject btnGroup;
    public Sound sound;
    public GameObject highestScore;
    public GameObject reLifeBtn;
    public GameObject coinTxt;
    private string defultTxt;
    private string highestScoreTxt;
    public Image soundImage;
    public Sprite soundOn;
    public Sprite soundOff;
    public string CommentURL;
    public AudioListener audioListener;

    //文本分享内容   
    public string defultTxtChinese;
    public string defultTxtEnglish;
    public string defultTxtJapanese;
    public string url;
    private void Start()
    {
        Application.targetFrameRate = 60;
        // The label's original text is kept as a prefix for the best score that GameOver shows.
        highestScoreTxt = highestScore.GetComponent<Text>().text;
        highestScore.SetActive(false);
        reLifeBtn.SetActive(false);
        Debug.Log(GameManager.reLife);
        
        if (GameManager.reLife == true)
        {
            StartBtn();
            GameManager.reLife = false;
        }
        SoundIns();
    }

    public void Restart()
    {
        ClickBtn();
        SceneManager.LoadScene(0);
    }
    public void StartBtn()
    {
        ClickBtn();
        ground.enabled = true;
        player.enabled = true;
        ccl.enabled = true;
        // SetLocate must come before SetLookAt, which reads the locate transform to find the
        // camera's midpoint.
        ccl.SetLocate(ground.transform);
        ccl.SetLookAt(ground.transform);
        Camera.main.GetComponent<CameraControll>().SetLocate(ground.transform);
        startBtn.SetActive(false);
        btnGroup.SetActive(false);
    }
    void Update()
    {
        // Any mouse press while the restart button is visible restarts the game, not only a press
        // on the button itself.
        if (reStartBtn.activeSelf == true && Input.GetMouseButtonDown(0))
        {
            Restart();
        }
    }
    public void GameOver()
    {
        reStartBtn.SetActive(true);
        highestScore.SetActive(true);
        highestScore.GetComponent<Text>().text = highestScoreTxt + "\n" + GameManager.highestScore;
        Debug.Log(highestScoreTxt + GameManager.highestScore);
    }


    public void ClickBtn()
    {
        sound.PlaySound(SoundType.ClickBtnSound);
    } 

    public void Comment()
    {
        ClickBtn();
        Application.OpenURL(CommentURL);
    }
    public void ShareGame()
    {
        ClickBtn();
       
        // Only ChineseSimplified and Japanese have their own share text. Every other language,
        // including plain Chinese, uses the English text.
        switch (Application.systemLanguage.ToString())
        {
            case "ChineseSimplified":
            defultTxt = defultTxtChinese;
            break;
            case "Japanese":
            defultTxt = defultTxtJapanese;
            break;
            default:
            defultTxt = defultTxtEnglish;
            break;
        }
        // The text is percent-escaped before it is appended to url.
        Application.OpenURL(url + System.Uri.EscapeDataString(defultTxt));
    }
    /// <summary>
    /// 声音开关
    /// </summary>
    public void Sound()
    {
        // A stored 1 means sound is on. The toggle flips the value and applies it to all three
        // audio sources.
        if (PlayerPrefs.GetInt("SoundOpen") == 1)
        {
            PlayerPrefs.SetInt("SoundOpen", 0);
            sound.SoundOnOrOff(false);
            soundImage.sprite = soundOff;
           GameObject.Find("BGM").GetComponent<AudioSource>().enabled = false;
			GameObject.Find("ps2").GetComponent<AudioSource>().enabled = false; 

        }
        else
        {
            PlayerPrefs.SetInt("SoundOpen", 1);
            sound.SoundOnOrOff(true);
            soundImage.sprite = soundOn;

            GameObject.Find("BGM").GetComponent<AudioSource>().enabled = true;
           GameObject.Find("ps2").GetComponent<AudioSource>().enabled = true;
        }
    }

    public void ShowGoogleADS()
    {
        AdmobInterface.instance.showRewardedVideo();
        Debug.Log("Google");
    }
    /// <summary>
    /// 声音设置记录
    /// </summary>
    public void SoundIns()
    {
        // Sound defaults to on when no choice has been stored yet.
        if (PlayerPrefs.HasKey("SoundOpen") == false)
        {
            PlayerPrefs.SetInt("SoundOpen", 1);
        }
        if (PlayerPrefs.GetInt("SoundOpen") == 0)
        {
            sound.SoundOnOrOff(false);
            soundImage.sprite = soundOff;
            GameObject.Find("BGM").GetComponent<AudioSource>().enabled = false;
			GameObject.Find("ps2").GetComponent<AudioSource>().enabled = false;

        }
        else
        {
            sound.SoundOnOrOff(true);
            soundImage.sprite = soundOn;
            GameObject.Find("BGM").GetComponent<AudioSource>().enabled = true;
			GameObject.Find("ps2").GetComponent<AudioSource>().enabled = true;
        }
    }
}

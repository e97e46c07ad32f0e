/*
 * Holds the run's shared state in static fields and stores the best score, the coin count and a
 * revive score in PlayerPrefs. InsGameManager resets the run when the scene starts, and AddScore
 * applies each landing. The revive flow calls ReLife, which saves the score and shows a rewarded
 * video. GetReWard then sets reLife and reloads scene 0, so that InsGameManager restores that
 * score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //用于判断角色是否可触屏操作
    public static bool canClick;
    public static int score;
    //本次跳跃增加的分数
    public static int thisJumpScore = 1;
    //最高分数
    public static int highestScore;
    private static string HighestScoreString = "HighestScore";
    //金币个数
    public static int coinsNumber;
    private static string CoinsNumberString = "CoinsNumber";
    //复活的时候保存分数
    private static string ReLifeScore = "ReLifeScore";
    public static int reLifeScore;
    //是否复活
    public static bool reLife;
    public static void InsGameManager()
    {
        score = 0;
        thisJumpScore = 1;
        highestScore = HighestScore();
        coinsNumber = GetCoinsNumber();
        // A saved revive score is restored only on the reload that a rewarded video starts, and
        // deleted either way, so a plain restart begins at 0.
        if (PlayerPrefs.HasKey(ReLifeScore))
        {
            if (reLife)
                score = PlayerPrefs.GetInt(ReLifeScore);
            PlayerPrefs.DeleteKey(ReLifeScore);
        }
        // CharactorControll.Start starts the run from it, whether it runs before or after this.
        reLifeScore = score;
    }

    public static int AddScore(int scoreTime, bool center)
    {
        if (center)
        {
            // A centre hit grows the bonus: starting from thisJumpScore 1, AddScore(2, true) adds
            // 3, the next centre hit adds 5, and a normal hit resets it to 1. Only centre hits add
            // a coin.
            thisJumpScore = scoreTime + thisJumpScore;
            score = score + thisJumpScore;
            SetHighestScore();
            SetCoinsNumber();
            return score;
        }
        else
        {
            thisJumpScore = 1;
            score = score + thisJumpScore;
            SetHighestScore();
            return score;
        }

    }
    private static void SetHighestScore()
    {
        // The best score is written to PlayerPrefs only when the current score beats it.
        if (highestScore < score)
        {
            highestScore = score;
            PlayerPrefs.SetInt(HighestScoreString, highestScore);
        }
    }
    /*
     * 增加金币数目
     */
    private static void SetCoinsNumber()
    {
        coinsNumber++;
        PlayerPrefs.SetInt(CoinsNumberString, coinsNumber);

    }
    /// <summary>
    /// Both ad paths call this once a rewarded video has completed.
    /// </summary>
    public static void GetReWard()
    {
        reLife = true;
        SceneManager.LoadScene(0);

    }

    public static void ReLife()
    {
        SaveScoreToReLife();
        AdmobInterface.instance.showRewardedVideo();
        
    }
    public static void SaveScoreToReLife()
    {
        PlayerPrefs.SetInt(ReLifeScore, score);
    }
    public static int GetCoinsNumber()
    {
        // When the key is absent, it is seeded with 0 so later reads find it. HighestScore does
        // the same for the best score.
        if (PlayerPrefs.HasKey(CoinsNumberString) == true)
        {
            Debug.Log("exist coin");
            coinsNumber = PlayerPrefs.GetInt(CoinsNumberString);
            return coinsNumber;
        }
        else
        {
            Debug.Log("No Exist Coin");
            coinsNumber = 0;
            PlayerPrefs.SetInt(CoinsNumberString, coinsNumber);

        }
        return coinsNumber;

    }
    public static int HighestScore()
    {
        Debug.Log("Enter");
        if (PlayerPrefs.HasKey(HighestScoreString) == true)
        {
            Debug.Log("exists score");
            highestScore = PlayerPrefs.GetInt(HighestScoreString);
            return highestScore;
        }
        else
        {
            Debug.Log("noexists");
            highestScore = 0;
            PlayerPrefs.SetInt(HighestScoreString, highestScore);
        }
        return highestScore;
    }
}

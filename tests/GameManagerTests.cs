/*
 * Checks that centre landings in a row earn rising points and one coin each, while an off-centre
 * landing earns one point and keeps the coins.
 */
using UnityEngine;
using Xunit;

public class GameManagerTests
{
    [Fact]
    public void AddScore_CentreHitsInARowScoreMoreAndEarnCoins_AnOffCentreLandingResetsTheStreak()
    {
        Play.Launch();

        // The running totals show the steps: 3, then 5 more to make 8, then 7 more to make 15; the
        // off-centre landing adds 1 to make 16.
        Assert.Equal(3, GameManager.AddScore(2, true));
        Assert.Equal(8, GameManager.AddScore(2, true));
        Assert.Equal(15, GameManager.AddScore(2, true));
        Assert.Equal(3, GameManager.coinsNumber);
        Assert.Equal(16, GameManager.AddScore(1, false));
        Assert.Equal(1, GameManager.thisJumpScore);
        Assert.Equal(3, GameManager.coinsNumber);
        Assert.Equal(16, GameManager.HighestScore());
        Assert.Equal(3, PlayerPrefs.GetInt("CoinsNumber"));
    }
}

/*
 * Keeps the running game's counters, which PersonController updates each frame. It also keeps
 * lifetime records in PlayerPrefs under fixed keys, read or written on every access.
 * ReportGameOver folds a finished run into the records. TotalBottles doubles as a currency that
 * store purchases add to and TakeBottleLikeGameCoins spends.
 */
using UnityEngine;

public class StatsController : MonoBehaviour
{
    public static StatsController Instance;

    #region Current game

    public int Score { get; set; }
    public int Multiplier { get; set; }
    public int BottlesCount { get; set; }
    public int Distance { get; set; }

    #endregion

    #region Kept in PlayerPrefs

    public int HighestScore
    {
        // A key never written reads as 0.
        get { return PlayerPrefs.GetInt("HighestScore"); }
        private set { PlayerPrefs.SetInt("HighestScore", value); }
    }

    public int LongestFly
    {
        get { return PlayerPrefs.GetInt("LongestFly"); }
        private set { PlayerPrefs.SetInt("LongestFly", value); }
    }

    public int MaxBottles
    {
        get { return PlayerPrefs.GetInt("MaxBottles"); }
        private set { PlayerPrefs.SetInt("MaxBottles", value); }
    }

    public int TotalGames
    {
        get { return PlayerPrefs.GetInt("TotalGames"); }
        private set { PlayerPrefs.SetInt("TotalGames", value); }
    }

    public int TotalDistance
    {
        get { return PlayerPrefs.GetInt("TotalDistance"); }
        private set { PlayerPrefs.SetInt("TotalDistance", value); }
    }

    public int TotalBottles
    {
        get { return PlayerPrefs.GetInt("TotalBottles"); }
        private set { PlayerPrefs.SetInt("TotalBottles", value); }
    }

    #endregion

    /// <summary>
    /// Nothing here sells the pro version, so the game is never upgraded.
    /// </summary>
    public bool IsGameUpgradedToProVersion
    {
        get { return false; }
    }

    void Awake()
    {
        Instance = this;
        ResetCurrentGameStats();
    }

    public void ResetCurrentGameStats()
    {
        Score = 0;
        // A Multiplier of 1 scores one point per unit; a WineBooster doubles it.
        Multiplier = 1;
        BottlesCount = 0;
        Distance = 0;
    }

    /// <summary>
    /// Run this once per finished game: totals add up on each call, while records keep the larger
    /// value, so a Score of 250 leaves a HighestScore of 300 unchanged.
    /// </summary>
    public void ReportGameOver()
    {
        TotalGames += 1;
        TotalDistance += Distance;
        TotalBottles += BottlesCount;
        HighestScore = System.Math.Max(HighestScore, Score);
        LongestFly = System.Math.Max(LongestFly, Distance);
        MaxBottles = System.Math.Max(MaxBottles, BottlesCount);
    }

    /// <summary>
    /// Spends count fuel cells when there are enough.
    /// </summary>
    public static bool TakeBottleLikeGameCoins(int count)
    {
        // With 12 stored, a count of 5 leaves 7 and returns true; a count of 20 returns false and
        // changes nothing.
        if (Instance.TotalBottles < count)
        {
            return false;
        }
        Instance.TotalBottles -= count;
        return true;
    }

    public void BuyBottleOnStore(int count)
    {
        TotalBottles += count;
    }
}

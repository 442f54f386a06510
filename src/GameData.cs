//  GameData.cs

using UnityEngine;

/// <summary>
/// Per-run counters for coins, score and bombs and food created or scored, plus two flags filled
/// from GameUser renewal checks when a run finishes; one instance is kept across scene loads.
/// </summary>
public class GameData : MonoBehaviour
{
    private int                 m_coinPoint = 0;
    private int                 m_scorePoint = 0;
    private int                 m_bombCreated = 0;
    private int                 m_foodCreated = 0;
    private int                 m_bombScored = 0;
    private int                 m_foodScored = 0;
    private long                m_playingTime = 0;

    /// <summary>
    /// Written only by UpdateResult during FinishGame and reset by ClearData, so they read false
    /// for the whole of a run.
    /// </summary>
    private bool                m_renewalCoins = false;
    private bool                m_renewalScore = false;

    private static GameData     s_gameData = null;

    public int      coinPoint {
        get { return m_coinPoint; }
    }
    public int      scorePoint {
        get { return m_scorePoint; }
    }
    public int      bombCreated {
        get { return m_bombCreated; }
    }
    public int      foodCreated {
        get { return m_foodCreated; }
    }
    public int      bombScored {
        get { return m_bombScored; }
    }
    public int      foodScored {
        get { return m_foodScored; }
    }
    public long     playingTime {
        get { return m_playingTime; }
    }

    public bool     renewalCoins {
        get { return m_renewalCoins; }
    }
    public bool     renewalScore {
        get { return m_renewalScore; }
    }

    public void ClearData()
    {
        m_coinPoint = 0;
        m_scorePoint = 0;

        m_bombCreated = 0;
        m_foodCreated = 0;
        m_bombScored = 0;
        m_foodScored = 0;
        m_playingTime = 0;

        m_renewalCoins = false;
        m_renewalScore = false;
    }

    /// <summary>
    /// A run starts from zero, so counters and flags from the previous run are only readable until
    /// this call.
    /// </summary>
    public void StartGame()
    {
        ClearData();
    }

    /// <summary>
    /// If GameBase.GetService() returns null, playing time and both flags keep their previous
    /// values.
    /// </summary>
    public void FinishGame()
    {
        UpdateResult();
    }

    //----------------------------------------------------------------

    public void AddCoin(int coins = 1)
    {
        // Amounts below 1 are ignored, so AddCoin(0) or AddCoin(-3) leaves the total unchanged and
        // counters only grow between ClearData calls.
        if (coins < 1) {
            return;
        }

        m_coinPoint += coins;
    }

    public void AddScore(int score)
    {
        if (score < 1) {
            return;
        }

        m_scorePoint += score;
    }

    //----------------------------------------------------------------

    public void CreateBomb(int count = 1)
    {
        // Created and scored counts are kept separately; nothing checks that scored stays at or
        // below created.
        if (count < 1) {
            return;
        }

        m_bombCreated += count;
    }

    public void CreateFood(int count = 1)
    {
        if (count < 1) {
            return;
        }

        m_foodCreated += count;
    }

    public void ScoreBomb(int count = 1)
    {
        if (count < 1) {
            return;
        }

        m_bombScored += count;
    }

    public void ScoreFood(int count = 1)
    {
        if (count < 1) {
            return;
        }

        m_foodScored += count;
    }

    //----------------------------------------------------------------

    private void UpdateResult()
    {
        GameBase gameBase = GameBase.GetService();
        if (gameBase == null) {
            return;
        }

        // Rounded with Mathf.RoundToInt, so 12.5 becomes 12 and 13.5 becomes 14; with no time
        // manager the time is 0.
        long playingTime = 0;
        if (gameBase.timeManager != null) {
            playingTime = Mathf.RoundToInt(gameBase.timeManager.playingTime);
        }
        m_playingTime = playingTime;

        GameUser user = GameUser.GetUser(true);
        // Only the returned flags are stored; the comparison against the user's data happens
        // inside GameUser.
        m_renewalCoins = user.CheckRenewalForCoins(m_coinPoint);
        m_renewalScore = user.CheckRenewalForScore(m_scorePoint);
    }

    //----------------------------------------------------------------

    public static GameData GetData(bool activate = true)
    {
        if (s_gameData == null) {
            if (activate) {
                ActivateData();
            }
        }
        return s_gameData;
    }

    /// <summary>
    /// true creates a GameObject named GameData kept across scene loads, doing nothing if one
    /// exists; false destroys it and clears the reference.
    /// </summary>
    public static void ActivateData(bool enabled = true)
    {
        if (enabled) {
            if (s_gameData != null) {
                return;
            }

            GameObject node = new GameObject("GameData");
            s_gameData = node.AddComponent<GameData>();
            DontDestroyOnLoad(node);
        } else {
            if (s_gameData == null) {
                return;
            }

            Destroy(s_gameData.gameObject);
            s_gameData = null;
        }
    }
}

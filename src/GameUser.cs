//  GameUser.cs

using LitJson;
using UnityEngine;

/// <summary>
/// The saved player: bests and totals over all rounds, kept across scenes.
/// </summary>
public class GameUser : MonoBehaviour
{
    private int                 m_bestScore = 0;
    private int                 m_bestCoins = 0;
    private int                 m_totalBombs = 0;
    private int                 m_totalFoods = 0;
    /// <summary>
    /// Seconds.
    /// </summary>
    private long                m_totalTime = 0;

    private static GameUser     s_gameUser = null;

    public int      bestScore {
        get { return m_bestScore; }
    }
    public int      bestCoins {
        get { return m_bestCoins; }
    }
    public int      totalBombs {
        get { return m_totalBombs; }
    }
    public int      totalFoods {
        get { return m_totalFoods; }
    }
    public long     totalTime {
        get { return m_totalTime; }
    }

    public void InitUser()
    {
        m_bestScore = 0;
        m_bestCoins = 0;
        m_totalBombs = 0;
        m_totalFoods = 0;
        m_totalTime = 0;
    }

    /// <summary>
    /// Folds the finished round into totals and bests; GameData.FinishGame must have run first so
    /// that its playing time and record flags are set against the old bests.
    /// </summary>
    public void UpdateGame()
    {
        GameData gameData = GameData.GetData(true);

        m_totalBombs += gameData.bombScored;
        m_totalFoods += gameData.foodScored;
        m_totalTime += gameData.playingTime;

        if (CheckRenewalForScore(gameData.scorePoint)) {
            m_bestScore = gameData.scorePoint;
        }
        if (CheckRenewalForCoins(gameData.coinPoint)) {
            m_bestCoins = gameData.coinPoint;
        }
    }

    public bool CheckRenewalForScore(int score)
    {
        return m_bestScore < score;
    }

    public bool CheckRenewalForCoins(int coins)
    {
        return m_bestCoins < coins;
    }

    //----------------------------------------------------------------

    /// <summary>
    /// Writes exactly one JSON object, since PlayerData writes it as the value of a property.
    /// </summary>
    public void WriteData(JsonWriter writer)
    {
        writer.WriteObjectStart();

        writer.WritePropertyName("best_score");
        writer.Write(m_bestScore);
        writer.WritePropertyName("best_coins");
        writer.Write(m_bestCoins);
        writer.WritePropertyName("total_bombs");
        writer.Write(m_totalBombs);
        writer.WritePropertyName("total_foods");
        writer.Write(m_totalFoods);
        writer.WritePropertyName("total_time");
        writer.Write(m_totalTime);

        writer.WriteObjectEnd();
    }

    /// <summary>
    /// A missing or mistyped member keeps its current value.
    /// </summary>
    public void ParseData(JsonData data)
    {
        m_bestScore = JSONHelper.GetIntMember(data, "best_score", m_bestScore);
        m_bestCoins = JSONHelper.GetIntMember(data, "best_coins", m_bestCoins);
        m_totalBombs = JSONHelper.GetIntMember(data, "total_bombs", m_totalBombs);
        m_totalFoods = JSONHelper.GetIntMember(data, "total_foods", m_totalFoods);
        m_totalTime = JSONHelper.GetLongMember(data, "total_time", m_totalTime);
    }

    //----------------------------------------------------------------

    public static GameUser GetUser(bool activate = true)
    {
        if (s_gameUser == null) {
            if (activate) {
                ActivateUser();
            }
        }
        return s_gameUser;
    }

    public static void ActivateUser(bool enabled = true)
    {
        if (enabled) {
            if (s_gameUser != null) {
                return;
            }

            GameObject node = new GameObject("GameUser");
            s_gameUser = node.AddComponent<GameUser>();
            DontDestroyOnLoad(node);
        } else {
            if (s_gameUser == null) {
                return;
            }

            Destroy(s_gameUser.gameObject);
            s_gameUser = null;
        }
    }
}

//  Scoreboard.cs

using UnityEngine;

/// <summary>
/// Shows the round's score.
/// </summary>
public class Scoreboard : MonoBehaviour
{
    [SerializeField]
    private ImageText           m_scoreText;

    //----------------------------------------------------------------

    public void UpdateScore()
    {
        // Without a text set, the score is never shown.
        if (m_scoreText == null) {
            return;
        }

        // The text stays fixed until the next call, and within this class only OnStartGame makes
        // one.
        m_scoreText.text = GameData.GetData(true).scorePoint.ToString();
    }

    /// <summary>
    /// Empty, like the pause, resume and finish handlers.
    /// </summary>
    public void UpdateStatus(float deltaTime)
    {
    }

    //----------------------------------------------------------------

    public void OnStartGame()
    {
        UpdateScore();
    }

    public void OnPauseGame()
    {
    }

    public void OnResumeGame()
    {
    }

    public void OnFinishGame()
    {
    }
}

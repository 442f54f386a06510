//  Dashboard.cs

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a floating "+N" on the panel where something scored; each text rises and is removed after
/// a short time.
/// </summary>
public class Dashboard : MonoBehaviour
{
    private const float         SCORE_TEXT_TIME = 0.5f;
    private const float         SCORE_TEXT_SPEED = 100f;

    private class ScoreText
    {
        public ImageText        text;
        public float            time;
    }

    [SerializeField]
    private GameObject          m_dashboard;
    [SerializeField]
    private ImageText           m_scoreTextPrefab;

    private List<ScoreText>     m_scoreTexts = new List<ScoreText>();

    public GameObject   dashboard {
        get { return m_dashboard; }
    }

    //----------------------------------------------------------------

    /// <summary>
    /// The point is in the panel's local space, as CanvasManager.GetPanelPointFromWorld gives it.
    /// </summary>
    public void AddScoreText(int score, Vector3 point)
    {
        if (m_dashboard == null || m_scoreTextPrefab == null) {
            return;
        }

        ImageText text = Instantiate(m_scoreTextPrefab);
        text.transform.parent = m_dashboard.transform;
        text.gameObject.SetActive(true);
        text.transform.localPosition = point;
        text.text = "+" + score;

        ScoreText scoreText = new ScoreText();
        scoreText.text = text;
        scoreText.time = SCORE_TEXT_TIME;
        m_scoreTexts.Add(scoreText);
    }

    public void UpdateStatus(float deltaTime)
    {
        // Walked backwards so finished texts can be removed in place.
        for (int i = m_scoreTexts.Count - 1; 0 <= i; i--) {
            ScoreText scoreText = m_scoreTexts[i];
            scoreText.time -= deltaTime;

            if (scoreText.time <= 0f) {
                Destroy(scoreText.text.gameObject);
                m_scoreTexts.RemoveAt(i);
                continue;
            }

            Vector3 position = scoreText.text.transform.localPosition;
            position.y += SCORE_TEXT_SPEED * deltaTime;
            scoreText.text.transform.localPosition = position;
        }
    }

    //----------------------------------------------------------------

    public void OnStartGame()
    {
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

/*
 * Counts a round's playing time, which LevelManager reads to raise the stage. Each handler moves
 * the state one step: start goes from Init to Running, pause and resume switch between Running and
 * Paused, and finish leaves Running. UpdateTime adds time only while Running, so a paused or
 * finished round keeps its total.
 */
using UnityEngine;
using ZombieProject;

/// <summary>
/// Seconds played this round: reset on start, counting only while the round runs.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public float playingTime { get { return m_playingTime; } }

    private GameState m_gameState;
    private float m_playingTime;

    public void UpdateTime(float deltaTime)
    {
        if (deltaTime <= 0.0f) return;
        if (m_gameState != GameState.Running) return;

        m_playingTime += deltaTime;
    }

    public void OnStartGame()
    {
        // Nothing here sets the state back to Init, so a second start, even after finishing,
        // neither resets nor restarts the count.
        if (m_gameState != GameState.Init) return;

        m_playingTime = 0.0f;
        m_gameState = GameState.Running;
    }

    public void OnFinishGame()
    {
        if (m_gameState != GameState.Running) return;

        m_gameState = GameState.Finished;
    }

    public void OnPauseGame()
    {
        if (m_gameState != GameState.Running) return;

        m_gameState = GameState.Paused;
    }

    public void OnResumeGame()
    {
        if (m_gameState != GameState.Paused) return;

        m_gameState = GameState.Running;
    }
}

/*
 * Owns the hero assigned in the inspector and keeps its own copy of the session state. That copy
 * moves through Init, Running, Paused and Finished as GameManager's notifications arrive, and each
 * notification is passed on to the hero. Every step checks this copy first, so repeated or
 * out-of-order notifications are ignored.
 */
using UnityEngine;
using ZombieProject;

public class HeroManager : MonoBehaviour
{
    public HeroActor heroActor { get { return m_heroActor; } }

    private GameState m_gameState;

    [SerializeField]
    private HeroActor m_heroActor;

    public void BuildGame()
    {
        if (m_gameState != GameState.Init) return;

        if (m_heroActor != null)
            m_heroActor.InitHero();
    }

    public void UpdateGame(float deltaTime)
    {
        if (deltaTime <= 0.0f) return;
        if (m_gameState != GameState.Running) return;

        if (m_heroActor != null)
            m_heroActor.UpdateHero(deltaTime, m_gameState);
    }

    public void OnStartGame()
    {
        if (m_gameState != GameState.Init) return;

        m_gameState = GameState.Running;

        if (m_heroActor != null)
            m_heroActor.RunHero();
    }

    public void OnFinishGame()
    {
        // The hero is killed while this manager is still Running, and then the state is closed.
        // KillHero's own guard makes this harmless when the hero has already died.
        if (m_gameState != GameState.Running) return;

        if (m_heroActor != null)
            m_heroActor.KillHero();

        m_gameState = GameState.Finished;
    }

    public void OnPauseGame()
    {
        if (m_gameState != GameState.Running) return;

        if (m_heroActor != null)
            m_heroActor.PauseHero();

        m_gameState = GameState.Paused;
    }

    public void OnResumeGame()
    {
        if (m_gameState != GameState.Paused) return;

        m_gameState = GameState.Running;

        if (m_heroActor != null)
            m_heroActor.ResumeHero();
    }
}

using UnityEngine;
using ZombieProject;

/// <summary>
/// Drives the round: raises the stage with playing time, with one more bomb allowed per stage, and
/// spawns food and bombs above the field while they are under their caps.
/// </summary>
public class LevelManager : MonoBehaviour
{
    private GameState m_gameState;

    [SerializeField] private ObjectManager m_objectManager;
    [SerializeField] private WorldManager m_worldManager;
    [SerializeField] private TimeManager m_timeManager;

    /// <summary>
    /// The y at which new objects appear.
    /// </summary>
    [SerializeField] private float m_spawnHeight = 6f;
    /// <summary>
    /// Seconds of playing time per stage.
    /// </summary>
    [SerializeField] private float m_stageTime = 10f;
    /// <summary>
    /// Seconds between spawn attempts.
    /// </summary>
    [SerializeField] private float m_spawnDelay = 0.5f;

    private int m_stageLevel = 0;
    private float m_spawnTimer = 0f;

    public int stageLevel
    {
        get
        {
            return m_stageLevel;
        }
    }

    public void BuildGame()
    {
        if (m_gameState != GameState.Stop)
        {
            return;
        }

        m_stageLevel = 1;
        m_spawnTimer = m_spawnDelay;
    }

    public void UpdateGame(float deltaTime)
    {
        if (deltaTime <= 0f)
        {
            return;
        }

        if (m_gameState != GameState.Running)
        {
            return;
        }

        UpdateStage();

        m_spawnTimer -= deltaTime;

        if (0f < m_spawnTimer)
        {
            return;
        }

        m_spawnTimer = m_spawnDelay;

        SpawnObjects();
    }

    /// <summary>
    /// Stage is 1 + whole stage times played; each step up allows one more bomb.
    /// </summary>
    private void UpdateStage()
    {
        if (m_timeManager == null)
        {
            return;
        }

        int stageLevel = 1 + (int)(m_timeManager.playingTime / m_stageTime);

        while (m_stageLevel < stageLevel)
        {
            m_stageLevel++;

            if (m_objectManager != null)
            {
                m_objectManager.bombMax += 1;
            }
        }
    }

    private void SpawnObjects()
    {
        if (m_objectManager == null)
        {
            return;
        }

        if (m_objectManager.foodCount < m_objectManager.foodMax)
        {
            SpawnObject(ObjectType.Food);
        }

        if (m_objectManager.bombCount < m_objectManager.bombMax)
        {
            SpawnObject(ObjectType.Bomb);
        }
    }

    private void SpawnObject(ObjectType type)
    {
        float margin = 0f;

        if (m_worldManager != null)
        {
            margin = m_worldManager.worldMargin;
        }

        m_objectManager.GenerateObject(type, new Vector3(Random.Range(-margin, margin), m_spawnHeight, 0f));
    }

    public void OnStartGame()
    {
        if (m_gameState != GameState.Stop)
        {
            return;
        }

        m_gameState = GameState.Running;
    }

    public void OnFinishGame()
    {
        if (m_gameState != GameState.Running)
        {
            return;
        }

        m_gameState = GameState.Finished;
    }

    public void OnPauseGame()
    {
        if (m_gameState != GameState.Running)
        {
            return;
        }

        m_gameState = GameState.Paused;
    }

    public void OnResumeGame()
    {
        if (m_gameState != GameState.Paused)
        {
            return;
        }

        m_gameState = GameState.Running;
    }
}

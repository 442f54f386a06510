//  GameBase.cs

using UnityEngine;

/// <summary>
/// The GameScene's service locator: holds the scene's managers for the components that need
/// them.
/// </summary>
public class GameBase : MonoBehaviour
{
    [SerializeField]
    private GameManager         m_gameManager;
    [SerializeField]
    private LevelManager        m_levelManager;
    [SerializeField]
    private HeroManager         m_heroManager;
    [SerializeField]
    private HeroActor           m_heroActor;
    [SerializeField]
    private ObjectManager       m_objectManager;
    [SerializeField]
    private PlayerController    m_playerController;
    [SerializeField]
    private TimeManager         m_timeManager;
    [SerializeField]
    private Dashboard           m_dashboard;
    [SerializeField]
    private Scoreboard          m_scoreboard;
    [SerializeField]
    private EffectManager       m_effectManager;

    private static GameBase     s_service = null;

    public GameManager      gameManager {
        get { return m_gameManager; }
    }
    public LevelManager     levelManager {
        get { return m_levelManager; }
    }
    public HeroManager      heroManager {
        get { return m_heroManager; }
    }
    public HeroActor        heroActor {
        get { return m_heroActor; }
    }
    public ObjectManager    objectManager {
        get { return m_objectManager; }
    }
    public PlayerController playerController {
        get { return m_playerController; }
    }
    public TimeManager      timeManager {
        get { return m_timeManager; }
    }
    public Dashboard        dashboard {
        get { return m_dashboard; }
    }
    public Scoreboard       scoreboard {
        get { return m_scoreboard; }
    }
    public EffectManager    effectManager {
        get { return m_effectManager; }
    }

    //----------------------------------------------------------------

    private void Awake()
    {
        s_service = this;
    }

    //----------------------------------------------------------------

    /// <summary>
    /// Other components' Awake may run before this one's, so an unregistered or destroyed service
    /// is looked up again; outside GameScene there is none and null is returned.
    /// </summary>
    public static GameBase GetService()
    {
        if (s_service == null) {
            s_service = FindObjectOfType<GameBase>();
        }
        return s_service;
    }
}

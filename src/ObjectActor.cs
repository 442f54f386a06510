/*
 * Runs one falling bomb or food pickup through a Stop, Running, Finished life. ObjectManager
 * creates and registers it, then StartObject sets its spin and, for bombs, a one-second hover
 * before gravity starts. Each frame UpdateObject counts that hover down. A hero touch through
 * ObjectCollider, or a bomb hitting the ground through CrashGround, calls TakeObject, which plays
 * effects, awards score to GameData while the hero lives, and ends in DestroyObject. DestroyObject
 * unregisters from the manager at once but removes the GameObject only after the hiding time.
 */
using UnityEngine;
using ZombieProject;

public class ObjectActor : ObjectBase
{
    /// <summary>
    /// Seconds a new bomb hangs with gravity off before UpdateObject lets it fall.
    /// </summary>
    private const float BOMB_DELAY_TIME = 1f;
    /// <summary>
    /// Delay before a hidden bomb is destroyed, about 0.083 s; food waits 0.25 s.
    /// </summary>
    private const float BOMB_HIDING_TIME = 2f / 24f;
    private const float FOOD_HIDING_TIME = 0.25f;

    [SerializeField] private ObjectType m_type;

    /// <summary>
    /// Moves only forward: Stop until StartObject, Running until DestroyObject, then Finished. Most
    /// public methods check it and do nothing in the wrong state.
    /// </summary>
    private GameState m_state = GameState.Stop;
    /// <summary>
    /// Remaining bomb hover time in seconds; zero means gravity is already on.
    /// </summary>
    private float m_timer = 0f;

    /// <summary>
    /// Set by the first CrashGround so that any later ground contact is ignored.
    /// </summary>
    private bool m_dropped = false;
    /// <summary>
    /// Set by MakeMegaFood. In TakeObject it doubles the base score and triples the effect spawns.
    /// </summary>
    private bool m_megaFood = false;

    [SerializeField] private Animator m_animator;
    private Rigidbody m_rigidBody;

    private ObjectManager m_manager = null;

    [SerializeField] private AudioClip m_effectAudio;
    [SerializeField] private GameObject m_effectPrefab;

    private HeroActor m_heroActor = null;
    private Dashboard m_dashboard = null;
    private Scoreboard m_scoreboard = null;
    private LevelManager m_levelManager = null;

    public ObjectType type
    {
        get
        {
            return m_type;
        }
    }

    public GameState state
    {
        get
        {
            return m_state;
        }
    }

    public bool dropped
    {
        get
        {
            return m_dropped;
        }
    }

    public bool megaFood
    {
        get
        {
            return m_megaFood;
        }
    }

    public ObjectManager manager
    {
        get
        {
            return m_manager;
        }

        set
        {
            m_manager = value;
        }
    }

    /// <summary>
    /// Caches the rigidbody and the game-wide actors once. When GameBase.GetService returns null
    /// they stay null, and hero checks, score popups and stage bonuses are skipped.
    /// </summary>
    private void Awake()
    {
        m_rigidBody = GetComponent<Rigidbody>();

        GameBase game = GameBase.GetService();

        if (game != null)
        {
            m_heroActor = game.heroActor;
            m_dashboard = game.dashboard;
            m_scoreboard = game.scoreboard;
            m_levelManager = game.levelManager;
        }
    }

    /// <summary>
    /// Only takes effect before StartObject, so the type that drives scoring and list membership
    /// cannot change while the object is live.
    /// </summary>
    public void InitObject(ObjectType type)
    {
        if (m_state != GameState.Stop)
        {
            return;
        }

        m_type = type;
    }

    /// <summary>
    /// Bombs start at zero scale, play Showing and float with gravity off for BOMB_DELAY_TIME; food
    /// gets a random tumble instead of a steady spin. Calling it again after start does nothing.
    /// </summary>
    public void StartObject()
    {
        if (m_state != GameState.Stop)
        {
            return;
        }

        m_state = GameState.Running;

        if (m_type == ObjectType.Bomb)
        {
            m_timer = BOMB_DELAY_TIME;

            if (m_animator != null)
            {
                m_animator.transform.localScale = Vector3.zero;
                m_animator.Play("Showing");
            }

            if (m_rigidBody != null)
            {
                m_rigidBody.useGravity = false;
            }
        }

        // Bombs spin steadily about Y at 2 rad/s from the start.
        if (m_type == ObjectType.Bomb)
        {
            RotateBodyForAxisY();
        }
        else if (m_type == ObjectType.Food)
        {
            RotateBodyForExplode();
        }
    }

    /// <summary>
    /// Unregisters immediately so the manager stops updating it, but the GameObject lives on during
    /// the Hiding animation; with animating false it is destroyed now. Only the first call on a
    /// running object has any effect.
    /// </summary>
    public void DestroyObject(bool animating = true)
    {
        if (m_state != GameState.Running)
        {
            return;
        }

        m_state = GameState.Finished;

        if (m_manager != null)
        {
            m_manager.UnregisterObject(this);
        }

        if (animating)
        {
            if (m_rigidBody != null)
            {
                // Turning gravity off keeps the object from falling while it hides.
                m_rigidBody.useGravity = false;
            }

            if (m_animator != null)
            {
                m_animator.Play("Hiding");
            }

            if (m_type == ObjectType.Bomb)
            {
                // Invoked by name, so renaming OnObjectHided breaks this delayed destroy.
                Invoke("OnObjectHided", BOMB_HIDING_TIME);
            }
            else if (m_type == ObjectType.Food)
            {
                Invoke("OnObjectHided", FOOD_HIDING_TIME);
            }
        }
        else
        {
            OnObjectHided();
        }
    }

    private void OnObjectHided()
    {
        Destroy(gameObject);
    }

    public void MakeMegaFood()
    {
        if (m_type != ObjectType.Food)
        {
            return;
        }

        m_megaFood = true;

        // Doubles the size in every axis; GenerateObject calls this after resetting the local
        // scale to one.
        transform.localScale = new Vector3(2f, 2f, 2f);
    }

    public void PauseObject()
    {
        if (m_state == GameState.Stop)
        {
            return;
        }

        if (m_state == GameState.Finished)
        {
            return;
        }
    }

    public void ResumeObject()
    {
        if (m_state == GameState.Stop)
        {
            return;
        }

        if (m_state == GameState.Finished)
        {
            return;
        }
    }

    /// <summary>
    /// Runs only when both the game and this object are Running. A bomb whose hero is no longer
    /// alive drops at once; otherwise its hover timer counts down. For example, 1 s at 0.02 s per
    /// frame turns gravity on after 50 frames.
    /// </summary>
    public void UpdateObject(float deltaTime, GameState gameState)
    {
        if (deltaTime <= 0f)
        {
            return;
        }

        if (gameState != GameState.Running)
        {
            return;
        }

        if (m_state != GameState.Running)
        {
            return;
        }

        if (m_type == ObjectType.Bomb)
        {
            if (m_heroActor != null && !m_heroActor.IsAlive())
            {
                m_timer = 0f;

                if (m_rigidBody != null)
                {
                    m_rigidBody.useGravity = true;
                }
            }

            if (0f < m_timer)
            {
                m_timer -= deltaTime;
                
                if (m_timer <= 0f)
                {
                    // Clamped so that a negative overshoot does not stay in the timer.
                    m_timer = 0f;

                    if (m_rigidBody != null)
                    {
                        m_rigidBody.useGravity = true;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Shared ending for a hero pickup and for a bomb hitting the ground. Effects always play, but
    /// score and the bomb or food counters in GameData change only while the hero is alive; the
    /// object is destroyed either way.
    /// </summary>
    public void TakeObject()
    {
        if (m_state != GameState.Running)
        {
            return;
        }

        if (m_type == ObjectType.Bomb)
        {

        }
        else if (m_type == ObjectType.Food)
        {
            // Taken food stops tumbling and snaps upright before it hides.
            transform.localEulerAngles = Vector3.zero;

            if (m_rigidBody != null)
            {
                m_rigidBody.angularDrag = 0f;
                m_rigidBody.angularVelocity = Vector3.zero;
            }
        }

        if (m_effectAudio != null)
        {
            SoundManager audio = SoundManager.GetManager(true);

            audio.PlayEffect(m_effectAudio);
        }

        if (m_effectPrefab != null)
        {
            int count = 1;

            if (m_megaFood)
            {
                // Mega food spawns three copies of the effect at the same spot.
                count = 3;
            }

            for (int i = 0; i < count; i++)
            {
                GameObject effectObject = Instantiate(m_effectPrefab);

                if (effectObject != null)
                {
                    effectObject.transform.position = transform.position;
                }
            }
        }

        if (m_heroActor != null && m_heroActor.IsAlive())
        {
            GameData gameData = GameData.GetData(true);

            int score = 0;

            // Base score is 1 for a bomb and 5 for food. Any other type stays at 0, which skips
            // the points, the popup and the scoreboard.
            if (m_type == ObjectType.Bomb)
            {
                score = 1;
            }
            else if (m_type == ObjectType.Food)
            {
                score = 5;
            }

            if (0 < score)
            {
                if (m_megaFood)
                {
                    score *= 2;
                }

                if (m_levelManager != null)
                {
                    // Bonus grows with stage above 1: food at stage 5 gets round(4 * 1.885) = 8,
                    // for 5 + 8 = 13 points (10 + 8 = 18 when mega, since the doubling comes
                    // before the bonus); a bomb at stage 5 gets round(4 * 0.415) = 2, for 3.
                    int stage = m_levelManager.stageLevel;

                    // Stage 1 or below gives no bonus.
                    stage = Mathf.Max(0, stage - 1);

                    if (m_type == ObjectType.Bomb)
                    {
                        stage = Mathf.RoundToInt(stage * 0.415f);
                    }
                    else if (m_type == ObjectType.Food)
                    {
                        stage = Mathf.RoundToInt(stage * 1.885f);
                    }

                    if (0 < stage)
                    {
                        score += stage;
                    }
                }

                gameData.AddScore(score);

                if (m_dashboard != null)
                {
                    // The popup appears at the object's world position converted into the
                    // dashboard panel's space.
                    Vector3 point = CanvasManager.GetPanelPointFromWorld(m_dashboard.dashboard, transform.position);

                    m_dashboard.AddScoreText(score, point);
                }

                if (m_scoreboard != null)
                {
                    m_scoreboard.UpdateScore();
                }
            }

            // Counted per object taken while the hero is alive, independent of the points awarded.
            if (m_type == ObjectType.Bomb)
            {
                gameData.ScoreBomb(1);
            }
            else if (m_type == ObjectType.Food)
            {
                gameData.ScoreFood(1);
            }
        }

        DestroyObject();
    }

    /// <summary>
    /// Runs once per object. A bomb hitting the ground goes through TakeObject, so it scores and is
    /// destroyed like a pickup. Food stays in play, switches to a steady 5 rad/s spin about Y,
    /// plays the drop sound, and can still be taken.
    /// </summary>
    public void CrashGround()
    {
        if (m_state != GameState.Running)
        {
            return;
        }

        if (m_dropped)
        {
            return;
        }

        m_dropped = true;

        if (m_type == ObjectType.Bomb)
        {
            ExplodeBomb();
        }
        else if (m_type == ObjectType.Food)
        {
            RotateBodyForAxisY();

            SoundManager audio = SoundManager.GetManager(true);

            audio.PlayEffectFromResources("Sounds/FoodDrop");
        }
    }

    private void ExplodeBomb()
    {
        TakeObject();
    }

    /// <summary>
    /// Clears angular drag and the current spin, then applies a VelocityChange torque so the result
    /// is the chosen speed about Y regardless of mass: 2 rad/s for bombs, 5 for food, none for
    /// other types.
    /// </summary>
    private void RotateBodyForAxisY()
    {
        if (m_rigidBody != null)
        {
            float rotation = 0f;

            if (m_type == ObjectType.Bomb)
            {
                rotation = 2f;
            }
            else if (m_type == ObjectType.Food)
            {
                rotation = 5f;
            }

            m_rigidBody.angularDrag = 0f;
            m_rigidBody.angularVelocity = Vector3.zero;
            m_rigidBody.AddTorque(0f, rotation, 0f, ForceMode.VelocityChange);
        }
    }

    /// <summary>
    /// Applies a random Impulse torque of up to 720 on X and 360 on Y and Z. Because it is an
    /// impulse, the resulting tumble depends on the body's mass and inertia.
    /// </summary>
    private void RotateBodyForExplode()
    {
        if (m_rigidBody != null)
        {
            m_rigidBody.AddTorque(
                Random.Range(0f, 720f),
                Random.Range(0f, 360f),
                Random.Range(0f, 360f),
                ForceMode.Impulse);
        }
    }
}

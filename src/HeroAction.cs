/*
 * Moves the hero's rigidbody according to its current action. In Walk or Hunt, it pushes the body
 * along x each physics step in the facing direction, and a bomb throws the body with a random
 * impulse. Action changes are not stored directly: ChangeAction asks HeroActor to broadcast the
 * change, and the value comes back through OnChangeAction. HeroActor's Running check therefore
 * decides whether a change takes effect. On death the action switches to Fall and one death effect
 * appears 1.6 seconds later.
 */
using UnityEngine;
using ZombieProject;

public class HeroAction : HeroBase
{
    public HeroBase.ActionState state { get { return m_state; } }
    public bool direction { get { return m_direction; } }

    private const float IDLE_MIN = 0.1f;
    private const float IDLE_MAX = 1.0f;
    private const float WALK_MIN = 0.6f;
    private const float WALK_MAX = 2.4f;
    /// <summary>
    /// These are forces added every physics step, not set velocities.
    /// </summary>
    private const float WALK_SPEED = 10.0f;
    private const float HUNT_SPEED = 12.5f;

    private ActionState m_state;
    /// <summary>
    /// Facing: true pushes toward positive x, false toward negative x.
    /// </summary>
    private bool m_direction;
    private Rigidbody m_rigidBody;
    private GameObject m_deathEffect;
    private EffectManager m_effectManager;

    private void Awake()
    {
        m_rigidBody = GetComponent<Rigidbody>();

        GameBase gameBase = GameBase.GetService();

        if (gameBase != null)
        {
            m_effectManager = gameBase.effectManager;
        }
    }

    /// <summary>
    /// Only a real change is requested. m_state is updated later, when HeroActor calls
    /// OnChangeAction back.
    /// </summary>
    private void ChangeAction(ActionState newState)
    {
        if (m_state != newState)
        {
            heroActor.ChangeAction(m_state, newState);
        }
    }

    public void OnInitHero()
    {

    }

    public void OnRunHero()
    {
        // HeroActor sets its own state to Running before calling this, so this Idle request passes
        // its check.
        m_direction = true;
        ChangeAction(ActionState.Idle);
    }

    public void OnKillHero()
    {
        // HeroActor.KillHero calls this while its own state is still Running, which lets this Fall
        // change through.
        ChangeAction(ActionState.Fall);

        // The call is made by method name, so renaming CreateDeathEffect means changing this
        // string too.
        Invoke("CreateDeathEffect", 1.6f);
    }

    public void OnPauseHero()
    {

    }

    public void OnResumeHero()
    {

    }

    public void OnUpdateHero(float deltaTime)
    {
        if (m_state == ActionState.Walk)
        {
            if (m_rigidBody != null)
            {
                if (m_direction)
                {
                    m_rigidBody.AddForce(new Vector3(WALK_SPEED, 0.0f, 0.0f));
                }
                else
                {
                    m_rigidBody.AddForce(new Vector3(-WALK_SPEED, 0.0f, 0.0f));
                }
            }
        }
        else if (m_state == ActionState.Hunt)
        {
            if (m_rigidBody != null)
            {
                if (m_direction)
                {
                    m_rigidBody.AddForce(new Vector3(HUNT_SPEED, 0.0f, 0.0f));
                }
                else
                {
                    m_rigidBody.AddForce(new Vector3(-HUNT_SPEED, 0.0f, 0.0f));
                }
            }
        }
    }

    public void OnTakeLife()
    {

    }

    public void OnTakeDamage()
    {

    }

    public void OnTakeBomb()
    {
        if (m_rigidBody != null)
        {
            // Impulse with x between -5 and 5 and y between 3 and 6, so the hero is knocked upward
            // and sideways at random.
            m_rigidBody.AddForce(new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(3.0f, 6.0f), 0.0f), ForceMode.Impulse);
        }
    }

    public void OnTakeFood()
    {

    }

    public void OnStopBody()
    {
        ChangeAction(ActionState.Idle);
    }

    public void OnMoveBody(bool direction)
    {
        m_direction = direction;
        ChangeAction(ActionState.Hunt);
    }

    /// <summary>
    /// Flips the facing without changing the action. During Walk or Hunt, the push reverses on the
    /// next update.
    /// </summary>
    public void OnSwitchMove()
    {
        m_direction = !m_direction;
    }

    public void OnChangeAction(HeroBase.ActionState oldState, HeroBase.ActionState newState)
    {
        if (m_state == newState) return;
        m_state = newState;
    }

    public void OnChangeMotion(HeroBase.MotionState oldState, HeroBase.MotionState newState)
    {

    }

    private void CreateDeathEffect()
    {
        // This guard keeps the death effect to one, even if the kill path runs again.
        if (m_deathEffect != null) return;
        if (m_effectManager == null) return;

        m_deathEffect = m_effectManager.CreateEffect(EffectType.Death, transform.position);
    }
}

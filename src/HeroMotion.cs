/*
 * Turns the hero's state into visuals. Each update it turns the body toward its facing; it also
 * translates action changes into motion changes, plays matching animator states and starts a
 * BodyShaker shake when a bomb hits. As in HeroAction, its state is set only through HeroActor's
 * relay, arriving in OnChangeMotion.
 */
using UnityEngine;

public class HeroMotion : HeroBase
{
    public HeroBase.MotionState state { get { return m_state; } }

    private MotionState m_state;

    [SerializeField]
    private Animator m_animator;
    [SerializeField]
    private BodyShaker m_cameraShaker;

    /// <summary>
    /// Target yaw is -90 degrees when facing positive x, 90 when facing negative x, and 0 when idle
    /// or falling. Moving uses twice the turn rate: with a 0.02 step, each update covers 20 percent
    /// of the remaining angle while walking or hunting, and 10 percent otherwise. LerpAngle takes
    /// the shorter way around.
    /// </summary>
    private void RotateBody(float deltaTime)
    {
        float angle = 0.0f;

        if (m_state == MotionState.Walk || m_state == MotionState.Hunt)
        {
            if (heroAction.direction)
            {
                angle = -90.0f;
            }
            else
            {
                angle = 90.0f;
            }
        }

        Vector3 angles = transform.localEulerAngles;

        if (m_state == MotionState.Walk || m_state == MotionState.Hunt)
        {
            angles.y = Mathf.LerpAngle(angles.y, angle, deltaTime * 10.0f);
        }
        else
        {
            angles.y = Mathf.LerpAngle(angles.y, angle, deltaTime * 5.0f);
        }

        transform.localEulerAngles = angles;
    }

    private void ChangeMotion(MotionState newState)
    {
        if (m_state != newState)
        {
            heroActor.ChangeMotion(m_state, newState);
        }
    }

    public void OnInitHero()
    {

    }

    public void OnRunHero()
    {

    }

    public void OnKillHero()
    {

    }

    public void OnPauseHero()
    {

    }

    public void OnResumeHero()
    {
    }

    public void OnUpdateHero(float deltaTime)
    {
        RotateBody(deltaTime);
    }

    public void OnTakeLife()
    {

    }

    public void OnTakeDamage()
    {

    }

    public void OnTakeBomb()
    {
        if (m_cameraShaker != null)
        {
            m_cameraShaker.StartShake(0.25f);
        }
    }

    public void OnTakeFood()
    {

    }

    public void OnStopBody()
    {
    }

    public void OnMoveBody(bool direction)
    {
    }

    public void OnSwitchMove()
    {
    }

    /// <summary>
    /// Goes through HeroActor instead of setting m_state directly, so HeroAction also hears of the
    /// motion change. ActionState.None maps to no motion.
    /// </summary>
    public void OnChangeAction(HeroBase.ActionState oldState, HeroBase.ActionState newState)
    {
        if (newState == ActionState.Idle)
        {
            heroActor.ChangeMotion(m_state, MotionState.Idle);
        }
        else if (newState == ActionState.Walk)
        {
            heroActor.ChangeMotion(m_state, MotionState.Walk);
        }
        else if (newState == ActionState.Hunt)
        {
            heroActor.ChangeMotion(m_state, MotionState.Hunt);
        }
        else if (newState == ActionState.Fall)
        {
            heroActor.ChangeMotion(m_state, MotionState.Fall);
        }
    }

    public void OnChangeMotion(HeroBase.MotionState oldState, HeroBase.MotionState newState)
    {
        if (m_state == newState) return;

        m_state = newState;

        // All four triggers are cleared first, so a trigger set earlier but not yet used cannot
        // fire after the new one. Hunt starts with Play at normalized time 0 instead of a trigger,
        // so it jumps straight to the start of that state without waiting for a transition.
        if (m_animator != null)
        {
            m_animator.ResetTrigger("Idle");
            m_animator.ResetTrigger("Walk");
            m_animator.ResetTrigger("Hunt");
            m_animator.ResetTrigger("Fall");

            if (newState == HeroBase.MotionState.Idle)
            {
                m_animator.SetTrigger("Idle");
            }
            else if (newState == HeroBase.MotionState.Walk)
            {
                m_animator.SetTrigger("Walk");
            }
            else if (newState == HeroBase.MotionState.Hunt)
            {
                m_animator.Play("Hunt", -1, 0.0f);
            }
            else if (newState == HeroBase.MotionState.Fall)
            {
                m_animator.SetTrigger("Fall");
            }
        }
    }
}

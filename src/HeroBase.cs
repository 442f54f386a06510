/*
 * Shared base for the hero's components. It defines two matching state enums and provides cached
 * lookups for the HeroActor, HeroAction and HeroMotion siblings. The siblings must sit on the same
 * GameObject to be found.
 */
using UnityEngine;

public class HeroBase : MonoBehaviour
{
    public enum ActionState : int
    {
        None,
        Idle,
        Walk,
        Hunt,
        Fall,
    }

    /// <summary>
    /// Mirrors ActionState member for member. HeroMotion maps each action to the motion of the same
    /// name.
    /// </summary>
    public enum MotionState : int
    {
        None,
        Idle,
        Walk,
        Hunt,
        Fall,
    }

    public HeroActor heroActor
    {
        get
        {
            if (m_heroActor == null)
                m_heroActor = GetComponent<HeroActor>();
            return m_heroActor;
        }
    }

    public HeroAction heroAction
    {
        get
        {
            if (m_heroAction == null)
                m_heroAction = GetComponent<HeroAction>();
            return m_heroAction;
        }
    }

    public HeroMotion heroMotion
    {
        get
        {
            if (m_heroMotion == null)
                m_heroMotion = GetComponent<HeroMotion>();
            return m_heroMotion;
        }
    }

    private HeroActor m_heroActor;
    private HeroAction m_heroAction;
    private HeroMotion m_heroMotion;
}

/*
 * Holds a HeroActor assigned in the inspector and exposes it read-only.
 */
using UnityEngine;

public class HeroCollider : MonoBehaviour
{
    public HeroActor heroActor { get { return m_heroActor; } }

    [SerializeField]
    private HeroActor m_heroActor;
}

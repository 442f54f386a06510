/*
 * Acts as a trigger between the hero and a pickup. When a collider carrying HeroCollider enters,
 * it tells the hero whether a bomb or food was touched, then has the linked ObjectActor score and
 * remove itself.
 */
using UnityEngine;

public class ObjectCollider : MonoBehaviour
{
    [SerializeField]
    private ObjectActor m_objectActor;

    public ObjectActor objectActor
    {
        get
        {
            return m_objectActor;
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll == null)
        {
            return;
        }

        HeroCollider heroCollider = coll.GetComponent<HeroCollider>();

        if (heroCollider == null)
        {
            return;
        }

        HeroActor heroActor = heroCollider.heroActor;

        if (heroActor == null)
        {
            return;
        }

        if (m_objectActor == null)
        {
            return;
        }

        // The hero reacts before TakeObject runs, so any change TakeBomb or TakeFood makes to
        // whether the hero is alive affects the scoring in TakeObject.
        if (m_objectActor.type == ZombieProject.ObjectType.Bomb)
        {
            heroActor.TakeBomb();
        }
        else if (m_objectActor.type == ZombieProject.ObjectType.Food)
        {
            heroActor.TakeFood();
        }

        m_objectActor.TakeObject();
    }
}

/*
 * Base for scene objects; it finds the ObjectActor on the same GameObject on first access and
 * caches it.
 */
using UnityEngine;

public class ObjectBase : MonoBehaviour
{
    private ObjectActor m_objectActor;

    public ObjectActor objectActor
    {
        get
        {
            if (m_objectActor == null)
            {
                m_objectActor = GetComponent<ObjectActor>();
            }

            return m_objectActor;
        }
    }
}

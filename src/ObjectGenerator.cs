/*
 * Instantiates the bomb or food prefab for a requested type, activates it and sets the
 * ObjectActor's type. It returns null for Unknown, for a missing prefab, or for a prefab without
 * ObjectActor. ObjectManager.GenerateObject then places, registers and starts the object.
 */
using UnityEngine;
using ZombieProject;

public class ObjectGenerator : MonoBehaviour
{
    [SerializeField] private GameObject m_bombPrefab;
    [SerializeField] private GameObject m_foodPrefab;

    public ObjectActor CreateObject(ObjectType type)
    {
        if (type == ObjectType.Unknown)
        {
            return null;
        }

        GameObject gameObject = null;

        if (type == ObjectType.Bomb && m_bombPrefab != null)
        {
            gameObject = Instantiate(m_bombPrefab);
        }
        else if (type == ObjectType.Food && m_foodPrefab != null)
        {
            gameObject = Instantiate(m_foodPrefab);
        }

        if (gameObject == null)
        {
            return null;
        }

        // Activated before InitObject so the instance runs Awake even if the prefab was saved
        // inactive.
        gameObject.SetActive(true);

        ObjectActor objectActor = gameObject.GetComponent<ObjectActor>();

        if (objectActor == null)
        {
            return null;
        }

        // The type is set while the actor is still in Stop, the only state InitObject accepts.
        objectActor.InitObject(type);

        return objectActor;
    }
}

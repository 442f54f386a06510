/*
 * Owns every live bomb and food object. GenerateObject creates one through ObjectGenerator, counts
 * it in GameData, places it under this transform, registers it and starts it;
 * ObjectActor.DestroyObject calls UnregisterObject when the object ends. Registered objects are
 * kept in a list per type plus one list of all. The game-state calls drive a Stop, Running,
 * Paused, Finished cycle that gates UpdateGame and forwards pause and resume to every object.
 */
using System.Collections.Generic;
using UnityEngine;
using ZombieProject;

public class ObjectManager : MonoBehaviour
{
    /// <summary>
    /// Defaults that BuildGame writes into bombMax and foodMax.
    /// </summary>
    private const int BOMB_MAX = 3;
    private const int FOOD_MAX = 1;

    private GameState m_gameState;

    private int m_bombMax;
    private int m_foodMax;

    [SerializeField] private ObjectGenerator m_generator;
    [SerializeField] private LevelManager m_levelManager;

    /// <summary>
    /// The per-type lists back bombCount, foodCount and GetFirstFood. m_objectList holds every
    /// registered object, including any of Unknown type, and drives the per-frame updates.
    /// </summary>
    private List<ObjectActor> m_bombList = new List<ObjectActor>();
    private List<ObjectActor> m_foodList = new List<ObjectActor>();
    private List<ObjectActor> m_objectList = new List<ObjectActor>();

    public int bombMax
    {
        get
        {
            return m_bombMax;
        }

        set
        {
            m_bombMax = value;
        }
    }

    public int bombCount
    {
        get
        {
            return m_bombList.Count;
        }
    }

    public int foodMax
    {
        get
        {
            return m_foodMax;
        }

        set
        {
            m_foodMax = value;
        }
    }

    public int foodCount
    {
        get
        {
            return m_foodList.Count;
        }
    }

    /// <summary>
    /// Resets the limits only while stopped, so a value set through bombMax or foodMax after
    /// BuildGame is kept once the game runs.
    /// </summary>
    public void BuildGame()
    {
        if (m_gameState != GameState.Stop)
        {
            return;
        }

        m_bombMax = BOMB_MAX;
        m_foodMax = FOOD_MAX;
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

        // UpdateObject must not unregister objects, because removing from m_objectList inside this
        // foreach throws.
        foreach (ObjectActor objectActor in m_objectList)
        {
            objectActor.UpdateObject(deltaTime, m_gameState);
        }
    }

    /// <summary>
    /// Items keep insertion order, so this returns the oldest registered food still live, or null
    /// when there is none.
    /// </summary>
    public ObjectActor GetFirstFood()
    {
        if (0 < m_foodList.Count)
        {
            return m_foodList[0];
        }

        return null;
    }

    /// <summary>
    /// Registering the same actor twice adds it twice, and each UnregisterObject removes only one
    /// copy.
    /// </summary>
    public void RegisterObject(ObjectActor objectActor)
    {
        if (objectActor == null)
        {
            return;
        }

        objectActor.manager = this;

        if (objectActor.type == ObjectType.Bomb)
        {
            m_bombList.Add(objectActor);
        }
        else if (objectActor.type == ObjectType.Food)
        {
            m_foodList.Add(objectActor);
        }

        m_objectList.Add(objectActor);
    }

    public void UnregisterObject(ObjectActor objectActor)
    {
        if (objectActor == null)
        {
            return;
        }

        // Leaves the link alone when the actor belongs to another manager, but still removes the
        // actor from this manager's lists if it is present.
        if (objectActor.manager == this)
        {
            objectActor.manager = null;
        }

        if (objectActor.type == ObjectType.Bomb)
        {
            m_bombList.Remove(objectActor);
        }
        else if (objectActor.type == ObjectType.Food)
        {
            m_foodList.Remove(objectActor);
        }

        m_objectList.Remove(objectActor);
    }

    public ObjectActor GenerateObject(ObjectType type, Vector3 position)
    {
        if (m_generator == null)
        {
            return null;
        }

        if (type == ObjectType.Unknown)
        {
            return null;
        }

        ObjectActor objectActor = m_generator.CreateObject(type);

        if (objectActor == null)
        {
            return null;
        }

        // Creation counters are bumped before the object is placed or registered.
        GameData gameData = GameData.GetData(true);

        if (type == ObjectType.Bomb)
        {
            gameData.CreateBomb(1);
        }
        else if (type == ObjectType.Food)
        {
            gameData.CreateFood(1);
        }

        // Reparents the object, then resets local scale, position and rotation so the prefab's own
        // transform values are discarded. Finally it sets the world position.
        objectActor.transform.parent = transform;
        objectActor.transform.localScale = Vector3.one;
        objectActor.transform.localPosition = Vector3.zero;
        objectActor.transform.localEulerAngles = Vector3.zero;
        objectActor.transform.position = position;

        // Registered before StartObject, so the manager link exists from the object's first
        // running frame.
        RegisterObject(objectActor);

        objectActor.StartObject();

        if (type == ObjectType.Food)
        {
            // From stage 3 on, food has a 15 in 100 chance to be mega. Random.Range(0, 100) gives
            // 0 to 99, and values 0 to 14 qualify.
            if (m_levelManager != null && 3 <= m_levelManager.stageLevel)
            {
                int random = Random.Range(0, 100);

                if (random < 15)
                {
                    objectActor.MakeMegaFood();
                }
            }
        }

        return objectActor;
    }

    /// <summary>
    /// The cycle runs Stop to Running to Finished, with Running and Paused swapping. Nothing here
    /// returns to Stop, so BuildGame and OnStartGame work only once per manager.
    /// </summary>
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

    /// <summary>
    /// Only a Running game can pause; a Finished one ignores this.
    /// </summary>
    public void OnPauseGame()
    {
        if (m_gameState != GameState.Running)
        {
            return;
        }

        foreach (ObjectActor objectActor in m_objectList)
        {
            objectActor.PauseObject();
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

        foreach (ObjectActor objectActor in m_objectList)
        {
            objectActor.ResumeObject();
        }
    }
}

using UnityEngine;

public class WorldManager : MonoBehaviour
{
    /// <summary>
    /// Half the width of the playing field; the side walls stand at minus and plus this on X.
    /// </summary>
    [SerializeField] private float m_worldMargin;

    public float worldMargin
    {
        get
        {
            return m_worldMargin;
        }
    }
}

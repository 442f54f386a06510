/*
 * Places the left and right walls once at start, at minus and plus the world manager's margin on
 * local X. For example, a margin of 4 puts them at -4 and 4; without a world manager both sit at
 * 0.
 */
using UnityEngine;

public class SideWalls : MonoBehaviour
{
    [SerializeField] private GameObject m_leftWall;
    [SerializeField] private GameObject m_rightWall;

    [SerializeField] private WorldManager m_worldManager;

    private void Start()
    {
        float margin = 0f;

        if (m_worldManager != null)
        {
            margin = m_worldManager.worldMargin;
        }

        if (m_leftWall != null)
        {
            m_leftWall.transform.localPosition = new Vector3(-margin, 0f, 0f);
        }

        if (m_rightWall != null)
        {
            m_rightWall.transform.localPosition = new Vector3(margin, 0f, 0f);
        }
    }
}

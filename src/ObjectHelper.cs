//  ObjectHelper.cs

using UnityEngine;

public class ObjectHelper
{
    /// <summary>
    /// Direct children only.
    /// </summary>
    public static bool HasChild(Transform parent, string name)
    {
        if (parent == null) {
            return false;
        }

        for (int i = 0; i < parent.childCount; i++) {
            if (parent.GetChild(i).name == name) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Each child is detached first, so the node is empty at once although Destroy only acts at
    /// the frame's end.
    /// </summary>
    public static void DestroyChildren(GameObject node)
    {
        if (node == null) {
            return;
        }

        Transform parent = node.transform;
        for (int i = parent.childCount - 1; 0 <= i; i--) {
            Transform child = parent.GetChild(i);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}

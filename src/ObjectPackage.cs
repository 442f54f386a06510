//  ObjectPackage.cs

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a list of prefabs reachable by name.
/// </summary>
public class ObjectPackage : MonoBehaviour
{
    [System.Serializable]
    public struct AssetInfo
    {
        public string           name;
        public GameObject       asset;
    }

    [SerializeField]
    private List<AssetInfo>     m_assetList = new List<AssetInfo>();

    //----------------------------------------------------------------

    private void Awake()
    {
        // An entry with a prefab but no name takes the prefab's own name; the struct is a copy, so
        // it has to be written back into the list.
        if (m_assetList != null) {
            for (int i = 0; i < m_assetList.Count; i++) {
                AssetInfo info = m_assetList[i];
                if (info.asset != null) {
                    if (info.name == null || info.name.Length < 1) {
                        info.name = info.asset.name;
                        m_assetList[i] = info;
                    }
                }
            }
        }
    }

    public GameObject FindAsset(string name)
    {
        if (m_assetList == null || m_assetList.Count < 1) {
            return null;
        }

        if (name == null || name.Length < 1) {
            return null;
        }

        for (int i = 0; i < m_assetList.Count; i++) {
            AssetInfo info = m_assetList[i];
            // The first entry with a matching name wins when names repeat.
            if (info.name == name) {
                return info.asset;
            }
        }

        return null;
    }
}

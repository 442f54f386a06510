//  SpritePackage.cs

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named sprite list with lookup by index, name or at random.
/// </summary>
public class SpritePackage : MonoBehaviour
{
    [System.Serializable]
    public struct AssetInfo
    {
        /// <summary>
        /// Left empty in the inspector, it is filled from the sprite's own name in Awake.
        /// </summary>
        public string           name;
        public Sprite           asset;
    }

    public List<AssetInfo>      assetList {
        get {
            return m_assetList;
        }
    }
    [SerializeField]
    private List<AssetInfo>     m_assetList = new List<AssetInfo>();

    //----------------------------------------------------------------

    private void Awake()
    {
        if (m_assetList != null) {
            for (int i = 0; i < m_assetList.Count; i++) {
                // AssetInfo is a struct, so the edited copy must be written back into the list or
                // the new name is lost.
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

    public Sprite GetAsset(int index)
    {
        if (m_assetList == null || m_assetList.Count < 1) {
            return null;
        }

        // Out-of-range indices, negative or at least Count, give null rather than throwing.
        if (0 <= index && index < m_assetList.Count) {
            return m_assetList[index].asset;
        }

        return null;
    }

    public Sprite FindAsset(string name)
    {
        if (m_assetList == null || m_assetList.Count < 1) {
            return null;
        }

        if (name == null || name.Length < 1) {
            return null;
        }

        // Returns the first match, so a later entry with a duplicate name is never found.
        for (int i = 0; i < m_assetList.Count; i++) {
            AssetInfo info = m_assetList[i];
            if (info.name == name) {
                return info.asset;
            }
        }

        return null;
    }

    public Sprite RandomAsset()
    {
        if (m_assetList == null || m_assetList.Count < 1) {
            return null;
        }

        // Random.Range with ints excludes its max, so 3 entries give index 0, 1 or 2.
        int index = UnityEngine.Random.Range(0, m_assetList.Count);
        return m_assetList[index].asset;
    }
}

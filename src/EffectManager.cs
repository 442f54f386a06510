//  EffectManager.cs

using UnityEngine;

using ZombieProject;

/// <summary>
/// Instantiates effect prefabs found by name in a serialized ObjectPackage and parents them under
/// this object.
/// </summary>
public class EffectManager : MonoBehaviour
{
    [SerializeField]
    private ObjectPackage       m_effectPackage;

    //----------------------------------------------------------------

    public GameObject CreateEffect(EffectType type)
    {
        return CreateEffect(type, Vector3.zero);
    }

    public GameObject CreateEffect(EffectType type, Vector3 position)
    {
        // None, or a name the package lacks, returns null without creating anything.
        if (type == EffectType.None) {
            return null;
        }

        string name = EffectBase.GetNameByType(type);
        GameObject segment = m_effectPackage.FindAsset(name);
        if (segment == null) {
            return null;
        }

        GameObject node = Instantiate(segment);
        if (node == null) {
            return null;
        }

        // Position is set in world space after parenting, so this object's own placement does not
        // shift the effect.
        node.transform.parent = transform;
        node.transform.position = position;
        
        return node;
    }
}

//  EffectBase.cs

using UnityEngine;

using ZombieProject;

public class EffectBase : MonoBehaviour
{
    /// <summary>
    /// Returns the asset name EffectManager looks up in its package; None and any unlisted value
    /// give an empty string.
    /// </summary>
    public static string GetNameByType(EffectType type)
    {
        switch (type) {
        case EffectType.None:
            return "";
        case EffectType.Bones:
            return "Bones";
        case EffectType.Death:
            return "Death";
        case EffectType.Explosion:
            return "Explosion";
        default:
            break;
        }
        return "";
    }

    //----------------------------------------------------------------

    public static EffectType ParseTypeFromName(string name)
    {
        // Inverse of GetNameByType; matching is exact and case-sensitive, so "bones" falls through
        // to None, the same as null or empty input.
        if (name == null || name.Length < 1) {
            return EffectType.None;
        }

        if (name == "Bones") {
            return EffectType.Bones;
        }
        else
        if (name == "Death") {
            return EffectType.Death;
        }
        else
        if (name == "Explosion") {
            return EffectType.Explosion;
        }

        return EffectType.None;
    }
}

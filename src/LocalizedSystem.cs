//  LocalizedSystem.cs

using UnityEngine;

using ZombieProject;

public class LocalizedSystem
{
    /// <summary>
    /// The system language as a LanguageType; English where none fits.
    /// </summary>
    public static LanguageType languageType
    {
        // The system language is read again on every get, so nothing is cached.
        get {
            // All three Chinese variants give the one Chinese value; any other system language,
            // such as French, leaves the switch and gets English below.
            switch (Application.systemLanguage) {
            case SystemLanguage.Korean:
                return LanguageType.Korean;
            case SystemLanguage.English:
                return LanguageType.English;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return LanguageType.Chinese;
            case SystemLanguage.Japanese:
                return LanguageType.Japanese;
            default:
                break;
            }
            return LanguageType.English;
        }
    }

    /// <summary>
    /// These names are written to the option file and are the sprite names of LocalizedImage, so
    /// they have to match ParseLanguageType exactly.
    /// </summary>
    public static string GetLanguageName(LanguageType type)
    {
        switch (type) {
        case LanguageType.None:
            // None has a name of its own, and ParseLanguageType("None") still gives None because
            // it matches none of the four names.
            return "None";
        case LanguageType.Korean:
            return "Korean";
        case LanguageType.English:
            return "English";
        case LanguageType.Chinese:
            return "Chinese";
        case LanguageType.Japanese:
            return "Japanese";
        default:
            break;
        }
        // A value outside the enum gives an empty string, which ParseLanguageType turns back into
        // None.
        return "";
    }

    //----------------------------------------------------------------

    public static LanguageType ParseLanguageType(string name)
    {
        // Names must match exactly, case included, so null, empty, "korean" or any unknown text
        // all give None.
        if (name == null || name.Length < 1) {
            return LanguageType.None;
        }

        if (name == "Korean") {
            return LanguageType.Korean;
        }
        else
        if (name == "English") {
            return LanguageType.English;
        }
        else
        if (name == "Chinese") {
            return LanguageType.Chinese;
        }
        else
        if (name == "Japanese") {
            return LanguageType.Japanese;
        }

        return LanguageType.None;
    }
}

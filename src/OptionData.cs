/*
 * Holds the sound and language options in static fields, and saves them to and loads them from a
 * JSON file under the persistent data path that is encrypted on write. LoadData resets to defaults
 * first, so a missing or unusable file leaves the default options. SaveData writes the current
 * static values back. ChangeLanguage changes only the in-memory value, so SaveData must run
 * afterwards to keep it.
 */
using System.IO;
using LitJson;
using ZombieProject;
using UnityEngine;

public class OptionData : MonoBehaviour
{
    static private string FILE_PATH = Application.persistentDataPath + @"/OptionData.dat";
    private const bool DEFAULT_SOUND_MUSIC_STATE = true;
    private const bool DEFAULT_SOUND_EFFECT_STATE = true;

    static private bool s_musicEnabled = DEFAULT_SOUND_MUSIC_STATE;
    public static bool musicEnabled
    {
        get { return s_musicEnabled; }
        set { s_musicEnabled = value ; }
    }

    static private bool s_effectEnabled = DEFAULT_SOUND_EFFECT_STATE;
    public static bool effectEnabled
    {
        get { return s_effectEnabled; }
        set { s_effectEnabled = value ; }
    }

    /// <summary>
    /// Stays None until ResetData or LoadData runs, and both copy LocalizedSystem.languageType into
    /// it.
    /// </summary>
    static private LanguageType s_languageType = LanguageType.None;
    public static LanguageType languageType
    {
        get { return s_languageType; }
        set { s_languageType = value; }
    }
    public static void LoadData()
    {
        // Resetting first means any member absent from the file keeps its default.
        ResetData();

        if(File.Exists(FILE_PATH) == false)
            return;

        byte[] readBinary = null;
        FileStream file = File.Open(FILE_PATH, FileMode.Open);
        readBinary = new byte[file.Length];
        file.Read(readBinary, 0, (int)file.Length);
        file.Close();
        string dataString = StringHelper.ToString(readBinary);
        if(0 < dataString.Length)
        {
            // Text starting with a space or an opening brace is read as plain JSON, and anything
            // else is decrypted first, so both plain and encrypted files load.
            if(dataString[0] != ' ' && dataString[0] != '{')
                dataString = SecurityHelper.DecryptData(dataString);
        }

        JsonData jsonData = JSONHelper.ToObject(dataString);
        bool validData = false;
        if(JSONHelper.HasData(jsonData) == true)
        {
            if(JSONHelper.HasMember(jsonData, "sound_option") == true)
            {
                JsonData soundData = jsonData["sound_option"];
                // A missing member inside sound_option falls back to its default of true.
                bool isMusicEnable = JSONHelper.GetBoolMember(soundData, "music_enabled", DEFAULT_SOUND_MUSIC_STATE);
                bool isEffectEnable = JSONHelper.GetBoolMember(soundData, "effect_enabled", DEFAULT_SOUND_EFFECT_STATE);

                s_musicEnabled = isMusicEnable;
                s_effectEnabled = isEffectEnable;
            }

            if(JSONHelper.HasMember(jsonData, "language_type") == true)
            {
                string languageTypeName = JSONHelper.GetStringMember(jsonData, "language_type", "");
                LanguageType languageType = LocalizedSystem.ParseLanguageType(languageTypeName);
                // A stored name that does not parse gives None, which is replaced by the current
                // LocalizedSystem language rather than kept as None.
                if(languageType == LanguageType.None)
                    languageType = LocalizedSystem.languageType;
                s_languageType = languageType;
            }

            validData = true;
        }

        if(validData == false)
            ResetData();
    }
    public static void SaveData()
    {
        // Builds {"sound_option":{"music_enabled":...,"effect_enabled":...},"language_type":name},
        // the shape LoadData reads.
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        {
            writer.WritePropertyName("sound_option");
            {
                writer.WriteObjectStart();

                writer.WritePropertyName("music_enabled");
                writer.Write(s_musicEnabled);
                writer.WritePropertyName("effect_enabled");
                writer.Write(s_effectEnabled);

                writer.WriteObjectEnd();
            }
        }
        {
            string languageName = LocalizedSystem.GetLanguageName(s_languageType);
            writer.WritePropertyName("language_type");
            writer.Write(languageName);
        }
        writer.WriteObjectEnd();

        string dataString = writer.ToString();
        dataString = SecurityHelper.EncryptData(dataString);
        // If encryption yields nothing, the method returns without opening the file, so the
        // previous save stays as it was.
        if(dataString == null || dataString.Length < 1)
            return;

        byte[] writeBinary = StringHelper.ToBytes(dataString);
        if(writeBinary == null || writeBinary.Length < 1)
            return;

        // FileMode.Create truncates an existing file, so the new bytes fully replace the old
        // contents.
        FileStream file = File.Open(FILE_PATH, FileMode.Create);
        file.Write(writeBinary, 0, writeBinary.Length);
        file.Close();
    }
    public static void ResetData()
    {
        s_musicEnabled = DEFAULT_SOUND_MUSIC_STATE;
        s_effectEnabled = DEFAULT_SOUND_EFFECT_STATE;

        s_languageType = LocalizedSystem.languageType;
    }
    public static void ChangeLanguage()
    {
        LanguageType currentType = s_languageType;
        // Cycles Korean, English, Chinese, Japanese, then back to Korean; any other value,
        // including None, is left unchanged.
        if(currentType == LanguageType.Korean)
            currentType = LanguageType.English;
        else if (currentType == LanguageType.English)
            currentType = LanguageType.Chinese;
        else if (currentType == LanguageType.Chinese)
            currentType = LanguageType.Japanese;
        else if (currentType == LanguageType.Japanese)
            currentType = LanguageType.Korean;
        s_languageType = currentType;
    }
}

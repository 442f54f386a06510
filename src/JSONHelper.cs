//  JSONHelper.cs

using LitJson;

/// <summary>
/// LitJson helpers that give no data or the default instead of throwing.
/// </summary>
public class JSONHelper
{
    public static JsonData ToObject(string text)
    {
        if (text == null || text.Length < 1) {
            return null;
        }

        try {
            return JsonMapper.ToObject(text);
        }
        catch (JsonException) {
            return null;
        }
    }

    /// <summary>
    /// True only for a JSON object.
    /// </summary>
    public static bool HasData(JsonData data)
    {
        return data != null && data.IsObject;
    }

    public static bool HasMember(JsonData data, string name)
    {
        return HasData(data) && data.ContainsKey(name);
    }

    //----------------------------------------------------------------

    public static bool GetBoolMember(JsonData data, string name, bool defaultValue)
    {
        JsonData member = GetMember(data, name);
        if (member == null || !member.IsBoolean) {
            return defaultValue;
        }

        return (bool)member;
    }

    public static string GetStringMember(JsonData data, string name, string defaultValue)
    {
        JsonData member = GetMember(data, name);
        if (member == null || !member.IsString) {
            return defaultValue;
        }

        return (string)member;
    }

    public static int GetIntMember(JsonData data, string name, int defaultValue)
    {
        JsonData member = GetMember(data, name);
        if (member == null || !member.IsInt) {
            return defaultValue;
        }

        return (int)member;
    }

    /// <summary>
    /// Small numbers parse as int, so an int member is read as well.
    /// </summary>
    public static long GetLongMember(JsonData data, string name, long defaultValue)
    {
        JsonData member = GetMember(data, name);
        if (member == null) {
            return defaultValue;
        }

        if (member.IsLong) {
            return (long)member;
        }
        if (member.IsInt) {
            return (int)member;
        }

        return defaultValue;
    }

    /// <summary>
    /// Null when missing; a member holding JSON null is null as well.
    /// </summary>
    private static JsonData GetMember(JsonData data, string name)
    {
        if (!HasMember(data, name)) {
            return null;
        }

        return data[name];
    }
}

//  StringHelper.cs

using System.Text;

/// <summary>
/// UTF-8 conversions; null gives an empty string or an empty array.
/// </summary>
public class StringHelper
{
    public static string ToString(byte[] data)
    {
        if (data == null) {
            return "";
        }

        return Encoding.UTF8.GetString(data);
    }

    public static byte[] ToBytes(string text)
    {
        if (text == null) {
            return new byte[0];
        }

        return Encoding.UTF8.GetBytes(text);
    }
}

//  SocialHelper.cs

using UnityEngine;

public class SocialHelper
{
    /// <summary>
    /// Opens the tweet page with the message and the link filled in.
    /// </summary>
    public static void ShareToTwitter(string message, string url)
    {
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(message) +
            "&url=" + System.Uri.EscapeDataString(url));
    }
}

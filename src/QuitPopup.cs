//  QuitPopup.cs

using UnityEngine;

/// <summary>
/// A popup kept across scenes.
/// </summary>
public class QuitPopup : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Re-applies the language to its images, hidden ones included.
    /// </summary>
    public void RefreshPopup()
    {
        LocalizedImage[] images = GetComponentsInChildren<LocalizedImage>(true);
        for (int i = 0; i < images.Length; i++) {
            images[i].RefreshImage();
        }
    }

    public static QuitPopup FindPopup()
    {
        return FindObjectOfType<QuitPopup>();
    }
}

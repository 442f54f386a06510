//  LocalizedImage.cs

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An Image whose sprite is the one named after the option language in its sprite package.
/// </summary>
public class LocalizedImage : MonoBehaviour
{
    [SerializeField]
    private SpritePackage       m_spritePackage;

    //----------------------------------------------------------------

    private void Start()
    {
        RefreshImage();
    }

    public void RefreshImage()
    {
        Image image = GetComponent<Image>();
        if (image == null || m_spritePackage == null) {
            return;
        }

        string languageName = LocalizedSystem.GetLanguageName(OptionData.languageType);
        image.sprite = m_spritePackage.FindAsset(languageName);
    }

    /// <summary>
    /// Active images only; hidden ones catch up in their Start or through QuitPopup.RefreshPopup.
    /// </summary>
    public static void RefreshAllImages()
    {
        LocalizedImage[] images = FindObjectsOfType<LocalizedImage>();
        for (int i = 0; i < images.Length; i++) {
            images[i].RefreshImage();
        }
    }
}

//  OptionPopup.cs

using UnityEngine;

/// <summary>
/// Sits on the popup's own GameObject, which stays inactive until ShowPopup.
/// </summary>
public class OptionPopup : MonoBehaviour
{
    /// <summary>
    /// Each mark is shown while its option is on.
    /// </summary>
    [SerializeField]
    private GameObject          m_musicMark;
    [SerializeField]
    private GameObject          m_effectMark;

    //----------------------------------------------------------------

    public void ShowPopup()
    {
        gameObject.SetActive(true);

        UpdateMarks();
        // After activation, so the popup's own language image is among the ones found.
        LocalizedImage.RefreshAllImages();
    }

    private void UpdateMarks()
    {
        if (m_musicMark != null) {
            m_musicMark.SetActive(OptionData.musicEnabled);
        }

        if (m_effectMark != null) {
            m_effectMark.SetActive(OptionData.effectEnabled);
        }
    }

    private void PlayButtonSound()
    {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");
    }

    //----------------------------------------------------------------

    public void OnMusicButtonPressed()
    {
        PlayButtonSound();

        OptionData.musicEnabled = !OptionData.musicEnabled;

        SoundManager soundManager = SoundManager.GetManager(true);
        if (OptionData.musicEnabled) {
            soundManager.PlayBackgroundFromResources("Music/Background", false);
        } else {
            soundManager.StopBackgroundMusic();
        }

        UpdateMarks();
    }

    public void OnEffectButtonPressed()
    {
        // Toggled before the click, so turning effects off is silent and turning them on is heard.
        OptionData.effectEnabled = !OptionData.effectEnabled;

        PlayButtonSound();

        UpdateMarks();
    }

    public void OnLanguageButtonPressed()
    {
        PlayButtonSound();

        OptionData.ChangeLanguage();
        LocalizedImage.RefreshAllImages();
    }

    public void OnCloseButtonPressed()
    {
        PlayButtonSound();

        OptionData.SaveData();
        gameObject.SetActive(false);
    }
}

/*
 * Handles the title screen's buttons and panels. Each handler plays the button sound, then opens a
 * panel, the option popup, the store page or the achievements view, or loads the game scene. The
 * picture panel stays hidden until the picture button has been pressed HIDDEN_COUNT times during a
 * single visit. Once that count is reached it is kept in a static field, so later visits open the
 * panel on the first press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BasicSystem;

public class TitleScene : MonoBehaviour {
    public const string NAME = "TitleScene";

    /// <summary>
    /// Number of picture button presses that unlocks the picture panel.
    /// </summary>
    private const int HIDDEN_COUNT = 12;

    [SerializeField]
    private GameObject m_aboutPanel = null;
    public GameObject aboutPanel { get { return m_aboutPanel; } }

    [SerializeField]
    private GameObject m_picturePanel = null;
    public GameObject picturePanel { get { return m_picturePanel; } }

    [SerializeField]
    private OptionPopup m_optionPopup = null;
    public OptionPopup optionPopup { get { return m_optionPopup; } }

    /// <summary>
    /// Static, so the count survives scene reloads; Start decides whether it is kept.
    /// </summary>
    private static int s_hiddenCount = 0;

	private void Start() {
        // A partial count is dropped on every visit, so the 12 presses must all happen during one
        // visit; a completed count of 12 is kept.
        if (s_hiddenCount < HIDDEN_COUNT) {
            s_hiddenCount = 0;
        }

        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayBackgroundFromResources("Music/Background", false);
    }

    private void SayHello() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Voices/HeroHello");
    }

    public void OnStartButtonPressed() {
        // The greeting voice and the button sound are both played before the game scene loads.
        SayHello();

        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        SceneManager.LoadScene(GameScene.NAME);
    }

    public void OnStoreButtonPressed() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanvelin.zombie");

        SocialPlatform.ReportProgress("YOUR_STORE_ACHIEVEMENT_ID");
    }

    public void OnAboutButtonPressed() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        if (m_aboutPanel != null) {
            m_aboutPanel.SetActive(true);
        }
    }

    public void OnOptionButtonPressed() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        if (m_optionPopup != null) {
            m_optionPopup.ShowPopup();
        }
    }

    public void OnPictureButtonPressed() {
        // The counter stops at HIDDEN_COUNT, so once unlocked every press opens the panel. Before
        // that, presses 1 to 11 only count and play no sound.
        if (s_hiddenCount < HIDDEN_COUNT) {
            ++s_hiddenCount;
        }

        if (s_hiddenCount >= HIDDEN_COUNT) {
            SoundManager soundManager = SoundManager.GetManager(true);
            soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

            if (m_picturePanel != null) {
                m_picturePanel.SetActive(true);
            }
        }
    }

    public void OnAboutPanelTouched() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        if (m_aboutPanel != null) {
            m_aboutPanel.SetActive(false);
        }
    }

    public void OnPicturePanelTouched() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        if (m_picturePanel != null) {
            m_picturePanel.SetActive(false);
        }
    }

    public void OnAchievementButtonPressed() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        // Without sign-in this press only starts authentication and returns, so the achievements
        // view needs another press.
        if (!SocialPlatform.authenticated) {
            SocialPlatform.AuthenticateUser(null);
            return;
        }

        SocialPlatform.ShowAchievements();
    }

    /// <summary>
    /// Returns the TitleScene in the loaded scene, or null when none is active.
    /// </summary>
    public static TitleScene FindScene() {
        return FindObjectOfType<TitleScene>();
    }
}

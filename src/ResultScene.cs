/*
 * Drives the results screen shown after a round. On Start it shows one randomly picked title,
 * fills in the best and latest scores from GameUser and GameData, and starts the background music.
 * The retry button counts presses in a static counter that outlives scene reloads, then closes the
 * screen through ScreenCover: the title scene loads only after the cover has finished showing, and
 * the cover is hidden afterwards. The share and leaderboard buttons hand off to SocialHelper and
 * SocialPlatform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BasicSystem;
using ZombieProject;

public class ResultScene : MonoBehaviour {
    public const string NAME = "ResultScene";

    private const float SCENE_DELAY = 0F;
    /// <summary>
    /// Retry presses between zombie voice lines and theme changes: with 3, presses 3, 6, 9 and so
    /// on trigger them.
    /// </summary>
    private const int VOICE_REPEAT = 3;

    /// <summary>
    /// Starts at the enum's default value; it only matters as the Closing guard in ChangeScene.
    /// </summary>
    private LayerState m_layerState;

    [SerializeField]
    private ImageText m_bestText = null;

    [SerializeField]
    private ImageText m_scoreText = null;

    [SerializeField]
    private GameObject[] m_titleTexts = new GameObject[0];

    [SerializeField]
    private GameObject m_bestLabel = null;

    [SerializeField]
    private GameObject m_renewLabel = null;

    /// <summary>
    /// Static, so the count carries over each time this scene is loaded again.
    /// </summary>
    private static int s_retryCount = 0;

	private void Start() {
        SelectTitle();
        UpdateScore();

        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayBackgroundFromResources("Music/Background", false);
    }

    private void SayZombie() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Voices/LadyZombie");
    }

    /// <summary>
    /// With an empty array nothing changes; otherwise every title is hidden first, so exactly one
    /// ends up active.
    /// </summary>
    private void SelectTitle() {
        if (m_titleTexts.Length < 1) {
            return;
        }

        for (int i = 0; i < m_titleTexts.Length; ++i) {
            m_titleTexts[i].SetActive(false);
        }

        // The integer overload excludes the upper bound, so three titles give an index of 0, 1 or
        // 2.
        int index = UnityEngine.Random.Range(0, m_titleTexts.Length);
        m_titleTexts[index].SetActive(true);
    }

    private void UpdateScore() {
        GameUser gameUser = GameUser.GetUser(true);
        GameData gameData = GameData.GetData(true);

        if (m_bestText != null) {
            m_bestText.text = gameUser.bestScore.ToString();
        }

        if (m_scoreText != null) {
            m_scoreText.text = gameData.scorePoint.ToString();
        }

        // A new record shows the renewal label instead of the best label; each label is
        // null-checked separately, so either one may be left unassigned.
        if (gameData.renewalScore) {
            if (m_bestLabel != null) {
                m_bestLabel.SetActive(false);
            }

            if (m_renewLabel != null) {
                m_renewLabel.SetActive(true);
            }
        }
        else {
            if (m_bestLabel != null) {
                m_bestLabel.SetActive(true);
            }

            if (m_renewLabel != null) {
                m_renewLabel.SetActive(false);
            }
        }
    }

    private void ChangeScene() {
        // Blocks repeated presses from starting a second cover and scene load while the first is
        // in progress.
        if (m_layerState == LayerState.Closing) {
            return;
        }

        m_layerState = LayerState.Closing;

        ScreenCover screenCover = ScreenCover.FindCover();
        if (screenCover != null) {
            // With no cover in the scene, the state still becomes Closing but no scene load
            // happens, so later presses do nothing.
            screenCover.ShowCover(OnSceneDelayed);
        }
    }

    private void OnSceneDelayed() {
        ScreenCover screenCover = ScreenCover.FindCover();

        // The cover is looked up before the load so that the same object can be hidden once the
        // title scene is requested.
        SceneManager.LoadScene(TitleScene.NAME);

        if (screenCover != null) {
            screenCover.HideCover(null);
        }
    }

    /// <summary>
    /// Besides the periodic voice and theme change, this requests a trailer banner when a
    /// BannerManager exists, then leads to the title scene.
    /// </summary>
    public void OnRetryButtonPressed() {
        ++s_retryCount;
        if (s_retryCount % VOICE_REPEAT == 0) {
            SayZombie();
            ThemeManager.EnableRandomTheme();
        }

        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        BannerManager bannerManager = BannerManager.FindManager();
        if (bannerManager != null) {
            bannerManager.RequestTrailer();
        }

        ChangeScene();
    }

	public void OnShareButtonPressed() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        // Languages other than the four listed leave the message empty, so no score is inserted
        // and only the link is shared.
        string message = "";
        string url = "http://www.lanvelin.com/";

        LanguageType languageType = OptionData.languageType;
        if (languageType == LanguageType.Korean) {
            message = "안녕! 배고픈 좀비에서 [n]점 획득했어! 같이 즐겨볼래?";
        }
        else if (languageType == LanguageType.English) {
            message = "Hey! I just got [n] score from Hungry Zombie! Let's play with me now!";
        }
        else if (languageType == LanguageType.Chinese) {
            message = "嗨！我得到[n]分从饿了僵尸！一起玩吧！";
        }
        else if (languageType == LanguageType.Japanese) {
            message = "こんにちは！ハングリーゾンビで[n]点獲得しました！のように遊ぼう！";
        }

        if (message.Contains("[n]")) {
            GameData gameData = GameData.GetData(true);
            message = message.Replace("[n]", gameData.scorePoint.ToString());
        }

        url = "https://play.google.com/store/apps/details?id=com.lanvelin.zombie";

        SocialHelper.ShareToTwitter(message, url);

        SocialPlatform.ReportProgress("YOUR_SHARE_ACHIEVEMENT_ID");
    }

    public void OnLeaderboardButtonPressed() {
        SoundManager soundManager = SoundManager.GetManager(true);
        soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

        // When the player is not signed in, this press only starts sign-in, and the player has to
        // press again to open the leaderboard.
        if (!SocialPlatform.authenticated) {
            SocialPlatform.AuthenticateUser(null);
            return;
        }

        SocialPlatform.ShowLeaderboard();
    }
}

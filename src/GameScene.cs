/*
 * Runs the play scene. Start hides the game-over panel, shows the guide panel and starts the
 * background music. StartGame passes straight through to the game manager. FinishGame shows the
 * game-over panel after 0.5 s and, at 2.5 s, switches to the result scene behind a screen cover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameScene : MonoBehaviour
{
	public const string NAME = "GameScene";
	const float SCENE_DELAY = 2.5f;

	[SerializeField] GameObject m_gameOver = null;
	[SerializeField] GameObject m_guidePanel = null;
	[SerializeField] GameManager m_gameManager = null;
	[SerializeField] ThemeManager m_themeManager = null;

	BasicSystem.LayerState m_layerState;
	/// <summary>
	/// Static, so it keeps its value across scene reloads for the life of the process.
	/// </summary>
	static bool s_guideShowed;

	// events
	void Start ()
	{
		if (m_gameOver != null) {
			m_gameOver.SetActive(false);
		}
		if (!s_guideShowed) {
			s_guideShowed = true;
			if (m_guidePanel != null) {
				m_guidePanel.SetActive(true);
			}
		} else {
			if (m_guidePanel != null) {
				m_guidePanel.SetActive(true);
			}
		}

		var soundManager = SoundManager.GetManager(true);
		soundManager.PlayBackgroundFromResources("Music/Background", false);
	}

	void ShowGameOver()
	{
		if (m_gameOver != null) {
			m_gameOver.SetActive(true);

			var image = m_gameOver.GetComponent<Image>();
			if (image != null) {
				// The panel image starts fully transparent before the Showing state plays.
				image.color = new Color(1f,1f,1f, 0f);
			}
			var motion = m_gameOver.GetComponent<Animator>();
			if (motion != null) {
				motion.Play("Showing");
			}
		}
	}
	public void StartGame()
	{
		if (m_gameManager != null) {
			m_gameManager.StartGame();
		}
	}
	public void FinishGame()
	{
		Invoke("ShowGameOver", 0.5f);
		Invoke("ChangeScene", SCENE_DELAY);
	}

	private void ChangeScene()
	{
		// Guards against a second call while closing. If no ScreenCover is found, the state still
		// becomes Closing and the scene never changes.
		if (m_layerState == BasicSystem.LayerState.Closing) { return; }
		m_layerState = BasicSystem.LayerState.Closing;

		var cover = ScreenCover.FindCover();
		if (cover != null) {
			cover.ShowCover(OnSceneDelayed);
		}
	}
	private void OnSceneDelayed()
	{
		if (m_themeManager != null) {
			m_themeManager.FinishTheme();
		}

		// The theme is finished before the load. The cover is looked up again and hidden after
		// LoadScene is requested.
		var cover = ScreenCover.FindCover();
		SceneManager.LoadScene(ResultScene.NAME);
		if (cover != null) {
			cover.HideCover(null);
		}
	}

	// static interfaces
	public static GameScene FindScene()
	{
		return FindObjectOfType<GameScene>();
	}
}

/*
 * Drives the how-to-play overlay of the game scene. Awake leaves the table animation running and
 * opaque, while the layer images start disabled and transparent. At 0.5 s after Start they play
 * Showing, and about 0.33 s later the state becomes Running. HideLayer is accepted only while
 * Running: it plays a click and runs Hiding on every animator, and about 0.17 s later it starts
 * the game and refreshes the theme colours.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GuideScene : MonoBehaviour
{
	public const string NAME = "GuideScene";
	const float SHOWING_TIME = 0.333333333f;
	const float HIDING_TIME = 0.166666666f;
	const float SHOWING_DELAY = 0.5f;

	/// <summary>
	/// Empty by default, so the loops do nothing when no animators are assigned; null entries are
	/// skipped.
	/// </summary>
	[SerializeField] Animator[] m_layerMotions = new Animator[0];
	[SerializeField] Animator m_tableMotion = null;
	[SerializeField] GameScene m_gameScene = null;
	[SerializeField] ThemeManager m_themeManager = null;

	BasicSystem.LayerState m_layerState;

	// events
	void Awake()
	{
		if (m_tableMotion != null) {
			m_tableMotion.enabled = true;
			m_tableMotion.Play("Running");
			var image = m_tableMotion.GetComponent<Image>();
			if (image != null) {
				image.color = new Color(1f,1f,1f, 1f);
			}
		}
		for (int i=0; i<m_layerMotions.Length; ++i) {
			var motion = m_layerMotions[i];
			if (motion == null) { continue; }

			motion.enabled = false;
			var image = motion.GetComponent<Image>();
			if (image != null) {
				image.color = new Color(1f,1f,1f, 0f);
			}
		}
	}
	void Start ()
	{
		Invoke("ShowLayer", SHOWING_DELAY);
	}

	public void ShowLayer()
	{
		// Acts only from Closed. Nothing in this class sets Closed again, so the layer can be
		// shown at most once.
		if (m_layerState != BasicSystem.LayerState.Closed) { return; }
		m_layerState = BasicSystem.LayerState.Opening;

		for (int i=0; i<m_layerMotions.Length; ++i) {
			var motion = m_layerMotions[i];
			if (motion == null) { continue; }

			motion.enabled = true;
			motion.Play("Showing");
		}

		Invoke("OnLayerShowed", SHOWING_TIME);
	}
	void OnLayerShowed()
	{
		m_layerState = BasicSystem.LayerState.Running;
	}

	public void HideLayer()
	{
		// Ignores taps during the show animation or after hiding has begun, so StartGame is
		// requested only once.
		if (m_layerState != BasicSystem.LayerState.Running) { return; }

		var soundManager = SoundManager.GetManager(true);
		soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

		m_layerState = BasicSystem.LayerState.Closing;

		if (m_tableMotion != null) {
			m_tableMotion.enabled = true;
			m_tableMotion.Play("Hiding");
		}
		for (int i=0; i<m_layerMotions.Length; ++i) {
			var motion = m_layerMotions[i];
			if (motion == null) { continue; }

			motion.enabled = true;
			motion.Play("Hiding");
		}

		Invoke("OnLayerHided", HIDING_TIME);
	}
	/// <summary>
	/// Runs once the Hiding animations have had their time, handing control to the game scene.
	/// </summary>
	void OnLayerHided()
	{
		// switch to game
		if (m_gameScene != null) {
			m_gameScene.StartGame();
		}
		if (m_themeManager != null) {
			m_themeManager.UpdateThemeForColor();
		}
	}
}

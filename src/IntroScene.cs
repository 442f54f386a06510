/*
 * Plays the intro after the splash screen. Start refreshes localized images and the quit popup,
 * starts the music and polls until the splash finishes. Message 1 then appears after 0.5 s,
 * message 2 appears 2.0 s later, and 2.5 s after that the title scene loads behind a screen cover,
 * 5 s after the splash in total. A touch skips straight to the scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroScene : MonoBehaviour
{
	public const string NAME = "IntroScene";
	const float MESSAGE_DELAY_1 = 0.5f;
	const float MESSAGE_DELAY_2 = 2.0f;
	const float SCENE_DELAY = 2.5f;

	[SerializeField] Animator m_messageMotion1 = null;
	[SerializeField] Animator m_messageMotion2 = null;

	BasicSystem.LayerState m_layerState;

	// events
	void Awake()
	{
		// Both messages start invisible with their animators disabled, so nothing shows until Play
		// is called.
		if (m_messageMotion1 != null) {
			m_messageMotion1.enabled = false;
			var image = m_messageMotion1.GetComponent<Image>();
			if (image != null) {
				image.color = new Color(1f,1f,1f, 0f);
			}
		}
		if (m_messageMotion2 != null) {
			m_messageMotion2.enabled = false;
			var image = m_messageMotion2.GetComponent<Image>();
			if (image != null) {
				image.color = new Color(1f,1f,1f, 0f);
			}
		}
	}
	void Start ()
	{
		LocalizedImage.RefreshAllImages();

		var popup = QuitPopup.FindPopup();
		if (popup != null) {
			popup.RefreshPopup();
		}

		// Running is what allows a touch to skip the intro.
		m_layerState = BasicSystem.LayerState.Running;

		var soundManager = SoundManager.GetManager(true);
		soundManager.PlayBackgroundFromResources("Music/Background", false);

		StartCoroutine("WaitForSplashScreen");
	}

	IEnumerator WaitForSplashScreen()
	{
		while (!SplashScreenHelper.IsFinished())
		{
			yield return null; // wait for finishing splash screen
		}
		ShowMessage();
	}

	private void ShowMessage()
	{
		Invoke("ShowMessage1", MESSAGE_DELAY_1);
	}
	private void ShowMessage1()
	{
		if (m_messageMotion1 != null) {
			m_messageMotion1.enabled = true;
			m_messageMotion1.Play("Showing");
		}

		Invoke("ShowMessage2", MESSAGE_DELAY_2);
	}
	private void ShowMessage2()
	{
		if (m_messageMotion2 != null) {
			m_messageMotion2.enabled = true;
			m_messageMotion2.Play("Showing");
		}

		Invoke("ChangeScene", SCENE_DELAY);
	}

	private void ChangeScene()
	{
		// Both the timer and a touch can reach here; the guard makes the first call win.
		if (m_layerState == BasicSystem.LayerState.Closing) { return; }
		m_layerState = BasicSystem.LayerState.Closing;

		var cover = ScreenCover.FindCover();
		if (cover != null) {
			cover.ShowCover(OnSceneDelayed);
		}
	}
	private void OnSceneDelayed()
	{
		// Stops the pending message and scene timers and the splash poll, so none of them runs
		// after the skip.
		CancelInvoke();
		StopAllCoroutines();

		var cover = ScreenCover.FindCover();
		SceneManager.LoadScene(TitleScene.NAME);
		if (cover != null) {
			cover.HideCover(null);
		}
	}

	// for interaction
	public void OnScreenButtonTouched()
	{
		// Ignored until the splash ends and after closing has begun.
		if (!SplashScreenHelper.IsFinished()) { return; }
		if (m_layerState != BasicSystem.LayerState.Running) { return; }

		var soundManager = SoundManager.GetManager(true);
		soundManager.PlayEffectFromResources("Sounds/ButtonSelect");

		ChangeScene();
	}
}

/*
 * Startup scene that sets the frame rate, multitouch and no screen sleep, loads saved option and
 * player data, starts social sign-in, then loads the intro scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootScene : MonoBehaviour
{
	public const string NAME = "BootScene";

	// events
	void Awake()
	{
		Application.targetFrameRate = 300;
		Input.multiTouchEnabled = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		OptionData.LoadData();
		PlayerData.LoadData();

		SocialPlatform.ActivatePlatform();
		SocialPlatform.AuthenticateUser();
	}
	void Start()
	{
		SceneManager.LoadScene(IntroScene.NAME);
	}
}

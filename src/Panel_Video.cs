/*
 * Plays a fixed video in a WebViewObject while this panel is enabled and mutes music by saving
 * Vars.bgm and setting it to 0. Escape restores the saved value, returns to portrait and loads the
 * Main scene.
 */
using UnityEngine;

public class Panel_Video : MonoBehaviour {

	WebViewObject webViewObject;
	int bgmState;

	void OnEnable()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		StartWebView();

		bgmState = Vars.bgm;
		Vars.bgm = 0;
	}

	public void StartWebView()
	{
		var url = "http://www.video-host.example/video/animation01_05.mp4";
		webViewObject =
			new GameObject("WebViewObject").AddComponent<WebViewObject>();
		webViewObject.Init(
			(msg) => {
			},
			false,
			"Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
			null,
			null,
			false);
		webViewObject.transform.localEulerAngles = new Vector3 (0,0,90);
		webViewObject.LoadURL(url);
		webViewObject.SetVisibility(true);
	}

	void OnDisable()
	{
		// Each OnEnable creates a new web view GameObject, so destroying it here leaves at most
		// one per enable.
		Object.Destroy (webViewObject.gameObject);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Vars.bgm = bgmState;
			Screen.orientation = ScreenOrientation.Portrait;
			Application.LoadLevel("Main");
		}
	}
}

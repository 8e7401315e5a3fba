/*
 * Runs the title scene: it loads shared variables, fits the background and starts Google Play
 * Games sign-in. On the first frame that GPGSManager.bLogin is true, Update stores the user ID and
 * loads Main asynchronously. goMain starts the same load by hand, and bLoadMain keeps either path
 * from starting it twice.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour {

	// Panel ------------------------------------
	public GameObject exitPanel;
	public GameObject loadingPanel;
	public GameObject splashPanel;
	public UITexture bg;

	// Flag -------------------------------------
	private bool bLoadMain;
	private bool bLoadingPanel;
	private bool isExit;
	
	void Awake () {
		Singleton<LoadVars>.Instance.Init();
	}

	void Start () {
		// The background is resized only when Vars.AppSize is at least 1.
		if( Vars.AppSize < 1 ) {
		}
		else {
			Util.resize( bg.gameObject );
		}

		Singletons<GPGSManager>.GetInstance.InitializeGPGS();
	}

	// Load Main Scene ------------
	void goMain() {
		bLoadingPanel = true;
		bLoadMain = true;
		// Moving the loading panel to the origin shows it, and bLoadingPanel then stops Escape
		// from opening the exit panel.
		loadingPanel.transform.localPosition = new Vector3( 0, 0, 0 );
		Singleton<AudioManager>.Instance.Play( Vars.sound.getSnd("snd_btn"), 0.5f );
		StartCoroutine(Load());
	}

	void Update () {
		if( Input.GetKeyDown(KeyCode.Escape) && !bLoadingPanel)
		{
			if( isExit ) {
				exitCancel();
			}
			else {
				exit();
			}
		}

		// 우리는 아이디만 로딩하고 메인 씬 넘어가기. 
		if(Singletons<GPGSManager>.GetInstance.bLogin && !bLoadMain) {
			bLoadMain = true;
			Vars.userId = Singletons<GPGSManager>.GetInstance.GetUserIdGPGS();
			Singleton<AudioManager>.Instance.Play( Vars.sound.getSnd("snd_btn"), 0.5f );
			StartCoroutine(Load());
		}
	}

	// -------------------------
	// 끝내기 
	// -------------------------
	private void exit()
	{
		isExit = true;
		exitPanel.SetActive(true);
	}

	private void exitOk() 
	{
		Application.Quit();
	}
	
	private void exitCancel() 
	{
		isExit = false;
		exitPanel.SetActive(false);
	}


	//-------------------------------
	IEnumerator Load() {
		AsyncOperation async = Application.LoadLevelAsync("Main");
		while( ! async.isDone ) {
			float progress = async.progress * 100;
			int pRounded = Mathf.RoundToInt( progress );
			yield return true;
		}
	}

	public void endSplash() {
		splashPanel.SetActive(false);
	}
}

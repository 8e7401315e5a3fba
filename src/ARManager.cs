/*
 * Drives the AR scene: Start mutes the background music, and BackHome restores it before loading
 * Main. SnapShot hides the UI, reads the camera image into a PNG and saves it in the Android
 * Pictures folder. It then asks the media scanner to index the file and shows the UI again half a
 * second later. Update scales the character with a two-finger pinch, drags it when a press starts
 * on its collider, and plays a random animation on a tap that doesn't move. SwitchCamera flips
 * Vuforia between the front and back cameras.
 */
using UnityEngine;
using System.Collections;
using System.IO;

using System;


using UnityEngine.Purchasing;



public class ARManager : MonoBehaviour {

	public Camera OVcamera;

	public GameObject character;
	public GameObject image;
	public GameObject UI;

	string[] animList = new string[]{"eat","full","pororo_happy1","pororo_happy2","pororo_happy3","pororo_happy4","pororo_idle02","pororo_idle03","pororo_win dance","pororo_pop"};

	/// <summary>
	/// Holds the music setting from Start so BackHome can write it back.
	/// </summary>
	int bgmState;

	int width = 720;
	int height = 1280;

	public string path = string.Empty;

	Vuforia.CameraDevice.CameraDirection direction;

	// Use this for initialization
	void Start () {

		width = Screen.width;
		height = Screen.height;


		//배경음 중지
		bgmState = Vars.bgm;
		Vars.bgm = 0;
	
	}

	public void SnapShot()
	{
		StartCoroutine(TakeScreenShot());
	}

	/// <summary>
	/// The timestamp has one-second resolution, giving names such as "screen_720x1280_" followed by
	/// the time and ".png".
	/// </summary>
	private string fileName(int width, int height)
	{
		return string.Format("screen_{0}x{1}_{2}.png",
		                     width, height,
		                     DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}
	
	public IEnumerator TakeScreenShot()
	{

		// When OVcamera has no target texture, ReadPixels reads the screen, so hiding the UI and
		// waiting for the end of the frame keeps the UI out of the image.
		UI.SetActive (false);
		yield return new WaitForEndOfFrame();
		
		RenderTexture currentRT = RenderTexture.active;
		RenderTexture.active = OVcamera.targetTexture;
		
		OVcamera.Render();
		
		Texture2D imageOverview = new Texture2D(width, height, TextureFormat.RGB24, false);
		imageOverview.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		imageOverview.Apply();
		RenderTexture.active = currentRT;
		
		
		var bytes = imageOverview.EncodeToPNG();
		Destroy(imageOverview);
		
		string filename = fileName(width, height);

		// The folder is set anew on each call because afterwards path holds the full file path of
		// the last shot.
		path = "/storage/emulated/0/Pictures/PororoBubble/";

		System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);
		if(di.Exists == false)
		{
			di.Create ();
		}

		path = path + filename;

		File.WriteAllBytes(path, bytes);


		
		
		AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject objActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass classUri = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject objIntent = new AndroidJavaObject("android.content.Intent",new object[2] {"android.intent.action.MEDIA_SCANNER_SCAN_FILE", classUri.CallStatic<AndroidJavaObject>("parse", "file://"+path)});
		objActivity.Call("sendBroadcast", objIntent);


		yield return new WaitForSeconds (0.5f);
		UI.SetActive (true);
	}

	// Update is called once per frame
	void Update () {


		if (Input.touchCount > 1) // 터치가 2개 이상일시 물체 크기 조절
		{
			
			// Grows the character while the fingers spread and shrinks it while they close, judged
			// against last frame's distance. The bounds are checked before the step is added, so
			// scale can pass them by one step, e.g. 3.95 + 0.15 = 4.1.
			if(Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > lastTouchDist)
			{
				if (character.transform.localScale.x <= 4.0f) {

					character.transform.localScale = new Vector3 (character.transform.localScale.x + offset, character.transform.localScale.y + offset, character.transform.localScale.z + offset);
				}
			}
			
			else if(Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < lastTouchDist)
			{
				if (character.transform.localScale.x > 2.0f) {

					character.transform.localScale = new Vector3 (character.transform.localScale.x - offset, character.transform.localScale.y - offset, character.transform.localScale.z - offset);
				
				}
			}
			
			lastTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			
			if (startTouchDist == 0) //한번만 호출되게.
			{
				startTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			}
			
			// The step comes from the pinch ratio and is used on the next frame: a start of 200 px
			// and a current 300 px give 300 / 200 / 10 = 0.15.
			offset = lastTouchDist / startTouchDist / 10;
			
		}
		
		else
		{
			
			startTouchDist = 0;
			
			
			if (Input.GetMouseButtonDown(0))  // 이벤트 체크
			{
				startPos = Input.mousePosition;      
				
				Ray ray = OVcamera.ScreenPointToRay(Input.mousePosition);
				
				RaycastHit hit;
				
				if (Physics.Raycast (ray,out hit)) { // ray쏴서 hit가 레이어와 충돌하고 레이어의 태그=".." 이랑 같을때 밑에 조건실행
					if(hit.collider.tag == "Character")
					{
						// Keeping the grab offset stops the character's centre from jumping under
						// the pointer.
						dragOffset = character.transform.position - OVcamera.ScreenToWorldPoint(Input.mousePosition);
						characterSelect = true;
					}
				}
			}
			
			if (Input.GetMouseButton(0) && characterSelect) { 
				mousePos = OVcamera.ScreenToWorldPoint(Input.mousePosition);
				// Converting from Vector2 sets the character's z to 0.
				character.transform.position = new Vector2(mousePos.x + dragOffset.x, mousePos.y + dragOffset.y);
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				// A tap counts only if the pointer ends exactly where it was pressed. Random.Range
				// with ints excludes its upper bound, so any of the ten names can play.
				if(startPos == Input.mousePosition && characterSelect)
				{
					character.GetComponent<Animator>().Play(animList[UnityEngine.Random.Range(0,animList.Length)]);
				}
				
				characterSelect = false;
			}
			
		}

	}

	public void BackHome()
	{

		Vars.bgm = bgmState;
		Application.LoadLevel ("Main");
	}

	/// <summary>
	/// Stops and deinitialises the camera, then starts it in the opposite direction. Nothing
	/// happens when Vuforia has no camera instance.
	/// </summary>
	public void SwitchCamera()
	{
		if (Vuforia.CameraDevice.Instance != null) {
			Vuforia.CameraDevice.Instance.Stop ();
			Vuforia.CameraDevice.Instance.Deinit ();
			
			if (Vuforia.CameraDevice.Instance.GetCameraDirection () == Vuforia.CameraDevice.CameraDirection.CAMERA_BACK) {	
				Vuforia.CameraDevice.Instance.Init (Vuforia.CameraDevice.CameraDirection.CAMERA_FRONT);
			} else {
				Vuforia.CameraDevice.Instance.Init (Vuforia.CameraDevice.CameraDirection.CAMERA_BACK);
			}
			
			Vuforia.CameraDevice.Instance.Start ();
		}
	}


	Vector3 startPos;        //cursourPoint
	Vector3 mousePos;

	Vector3 dragOffset;

	bool characterSelect;

	float lastTouchDist;
	float startTouchDist;
	
	float offset;
	

}

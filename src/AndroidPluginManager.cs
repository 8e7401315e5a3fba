/*
 * The bridge to the game's Android activity. CheckApplication (the top bar's TV button)
 * hands the request to the Java side, which checks for the app there.
 */
using UnityEngine;

public class AndroidPluginManager {

	static AndroidPluginManager instance;

	public static AndroidPluginManager GetInstance () {
		if(instance == null)
			instance = new AndroidPluginManager();
		return instance;
	}

	public void CheckApplication () {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("CheckApplication");
	}
}

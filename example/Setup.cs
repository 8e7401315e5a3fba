// Scene setups: one short function a scene, building only the root scripts, the shared references
// between them, prefabs, and the objects the code finds by name. Blank placeholders fill the rest.
using System;
using UnityEngine;

public static partial class Setup {

	public static void RegisterScenes() {
		Engine.Scenes["Title"] = Title;
		Engine.Scenes["Main"] = Main;
		Engine.Scenes["GamePlay"] = GamePlay;
		Engine.Scenes["ARTest"] = ARTest;
		Engine.Scenes["Video"] = Video;
	}

	// A new scene object, under a parent when one is given.
	public static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if( parent != null ) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	public static T Make<T>(string name, GameObject parent = null) where T : Component {
		return Make(name, parent).AddComponent<T>();
	}

	// A button or popup that plays its "btnAnim"-style clips.
	static GameObject Anim(string name, GameObject parent) {
		GameObject go = Make(name, parent);
		go.AddComponent<Animation>();
		return go;
	}

	// A label that shows its localization key.
	static UILabel Localized(string name, GameObject parent) {
		UILabel label = Make<UILabel>(name, parent);
		label.gameObject.AddComponent<UILocalize>();
		return label;
	}

	// The clips the game plays, kept across scenes as the game's own soundSource does.
	static void Sounds() {
		if( Vars.sound == null ) Make<soundSource>("soundSource");
	}

	public static void Title() {
		Sounds();
		if( UnityEngine.Object.FindObjectOfType<GPGSManager>() == null ) Make<GPGSManager>("GPGSManager");
		TitleManager title = Make<TitleManager>("TitleManager");
		title.exitPanel = Make("Panel_exit", title.gameObject, false);
		title.loadingPanel = Make("Panel_loading", title.gameObject);
		title.loadingPanel.transform.localPosition = new Vector3(0, 2000, 0);
		title.splashPanel = Make("Panel_splash", title.gameObject);
		title.bg = Make<UITexture>("bg", title.gameObject);
	}

}

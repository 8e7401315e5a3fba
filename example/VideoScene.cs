using UnityEngine;

public static partial class Setup {

	// The video panel plays its clip in a web view as soon as it is enabled.
	public static void Video() {
		Sounds();
		Make<Panel_Video>("Panel_Video");
	}
}

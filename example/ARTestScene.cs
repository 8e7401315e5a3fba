using UnityEngine;

public static partial class Setup {

	public static void ARTest() {
		Sounds();
	}
}

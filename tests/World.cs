// Test helper: one static world, as the game has; tests load scenes through the example's setups.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World {

	// Before any test touches PlayerPrefs: the tests keep their own file.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Init() {
		Engine.PrefsPath = Path.Combine(Path.GetTempPath(), "bubble-tests-prefs-" + System.Environment.ProcessId + ".txt");
		Setup.RegisterScenes();
		Engine.Rethrow = true;   // an exception in the game's code fails the test
	}

	// Fresh saved state, then the scene, then a few frames so Start has run.
	public static void Load(string scene, bool clearPrefs = true) {
		if( clearPrefs ) PlayerPrefs.DeleteAll();
		Engine.LoadScene(scene);
		Engine.Run(0.1f);
		Engine.Lines.Clear();
	}

	public static void Send(string target, string method, string arg = null) {
		Program.Send(target, method, arg);
		Engine.Step();
	}

	public static T Find<T>(string name) where T : Component {
		GameObject go = Program.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}
}

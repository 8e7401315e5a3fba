// Stand-in for the Unity engine: SystemLanguage, RuntimePlatform, TextAsset, GUIStyle.
using System.Text;

namespace UnityEngine
{
	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23 }

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }
		public string text => Encoding.UTF8.GetString(data);
		public override string ToString() => text;
	}

	/// <summary>
	/// Empty here, with none of Unity's GUIStyle settings.
	/// </summary>
	public class GUIStyle { }
}

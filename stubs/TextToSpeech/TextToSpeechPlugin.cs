// Stand-in for the TextToSpeechPlugin (device text to speech): speaking prints the text.
public enum TTSLocaleCountry { SOUTH_KOREA }

public class TextToSpeechPlugin
{
	static readonly TextToSpeechPlugin instance = new TextToSpeechPlugin();
	bool initialized;

	public static TextToSpeechPlugin GetInstance() { return instance; }

	public void SetDebug(int debug) { }
	public void Initialize() { initialized = true; }
	public bool isInitialized() { return initialized; }
	public void RegisterBroadcastEvent() { }
	public void UnRegisterBroadcastEvent() { }

	public void SpeakOut(string text, string utteranceId) { UnityEngine.Engine.Log("tts: " + text); }

	// Speech finishes at once here.
	public bool IsSpeaking() { return false; }
	public void InitPlugin() { }

	public bool CheckLocale(TTSLocaleCountry country) { return true; }
	public string GetCountryISO2Alpha(TTSLocaleCountry country) { return "KR"; }
	public void SetLocaleByCountry(string iso2) { }

	public void ShutDownTextToSpeechService() { initialized = false; }
}

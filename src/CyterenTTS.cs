/*
 * Wraps the TextToSpeechPlugin in one object that survives scene loads and is reached through the
 * static current. Awake fetches and initializes the plugin. Every speak or stop call returns
 * quietly while the plugin is null, and speaking also waits until the plugin reports it is
 * initialized. Pausing the app unregisters the plugin's broadcast events, resuming registers them
 * again, and destroying the object shuts the speech service down.
 */
using UnityEngine;

public class CyterenTTS : MonoBehaviour {
	private TextToSpeechPlugin textToSpeechPlugin;
	public static CyterenTTS current;
	void Awake() {
		DontDestroyOnLoad(gameObject);
		
		textToSpeechPlugin = TextToSpeechPlugin.GetInstance();
		textToSpeechPlugin.SetDebug(0);
		textToSpeechPlugin.Initialize();
		
		// Each Awake overwrites this, so other objects reach the most recently awakened instance.
		current = this;
	}
	
	public void TTSON(){
	
	}
	
	public void TTSOff(){
	
	}
	
	void OnApplicationPause(bool val){
        if( textToSpeechPlugin != null && textToSpeechPlugin.isInitialized() ){
            if(val){
                textToSpeechPlugin.UnRegisterBroadcastEvent();
            }else{
                textToSpeechPlugin.RegisterBroadcastEvent();
			}
		}
	}
	
	public void SpeakOut (){
		string message = "안녕하세요";
		string utteranceId = "test-utteranceId";
		
		if( textToSpeechPlugin == null ){
            return;
        }
        if( textToSpeechPlugin.isInitialized() ){
            textToSpeechPlugin.SpeakOut( message, utteranceId );
        }
	}
	
    public void SpeakOut (string message){
		string utteranceId = "test-utteranceId";
		
		if( textToSpeechPlugin == null ){
            return;
        }
        if( textToSpeechPlugin.isInitialized() ){
            textToSpeechPlugin.SpeakOut( message, utteranceId );
        }
	}
	
	
	public void StopSpeak () {
		if( textToSpeechPlugin == null ){
            return;
        }
		// Stopping is done by reinitializing the plugin, and only while it reports that it is
		// speaking.
		if( textToSpeechPlugin.IsSpeaking() ){
            textToSpeechPlugin.InitPlugin();
        }
    }
	
    public void SpeakUsingAvailableLocaleOnDevice () {
        TTSLocaleCountry countryISO2 = TTSLocaleCountry.SOUTH_KOREA;
        if( textToSpeechPlugin == null ){
            return;
        }
        bool localeAvailable = textToSpeechPlugin.CheckLocale( countryISO2 );
        // When the South Korea locale is unavailable, no locale is set and nothing is spoken.
        if( localeAvailable ){
            string localeISO2 = textToSpeechPlugin.GetCountryISO2Alpha( countryISO2 );
            textToSpeechPlugin.SetLocaleByCountry( localeISO2 );
            SpeakOut();
        }
    }

    void OnDestroy () {
		if( textToSpeechPlugin == null ){
            return;
        }
        textToSpeechPlugin.ShutDownTextToSpeechService();
    }
	
}

using UnityEngine;

/// <summary>
/// Speaks its configured message through the assigned CyterenTTS when SpeakOn is called.
/// </summary>
public class FoundTarget : MonoBehaviour {
	
	public CyterenTTS cyterenTTS;
	public string message; 
	
	private void Enable(){
	}
	
	void Start () {

	}
	
	public void SpeakOn () {
		cyterenTTS.SpeakOut(message);
	}
	
	void Update () {
	}
}

/*
 * Loops a pet sprite through frames pet_18_1 to pet_18_5, holding the first frame for 0.2 seconds
 * and the others for 0.1; stopAni cancels every pending Invoke and shows frame 1.
 */
using UnityEngine;

public class TimeBonus : MonoBehaviour
{
	public UISprite img;
	private int imgNum = 1;
	
	private void startAni(){
		Invoke("changeImg", 0.1f);
	}
	
	private void changeImg(){
		
		imgNum++;
		if(imgNum == 6){
			imgNum = 1;
		}
		
		img.spriteName = "pet_18_" + imgNum;
		img.MakePixelPerfect();
		
		if(imgNum == 1){
			Invoke("changeImg", 0.2f);
		}else{
			Invoke("changeImg", 0.1f);
		}
		
	}
	
	private void stopAni(){
		img.spriteName = "pet_18_1";
		img.MakePixelPerfect();
		CancelInvoke();
	}
}

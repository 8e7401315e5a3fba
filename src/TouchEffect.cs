/*
 * On touch release, drops a point marker under stageBtns at the pointer, in scroll-view content
 * coordinates.
 */
using UnityEngine;

public class TouchEffect : UIDragScrollView
{
	public GameObject stageBtns;
	public GameObject point;

	void OnPress (bool pressed){
        if(!pressed){
			Vector2 realWorldPos = new Vector2(0f,0f); ;
			// Maps the pointer into a 768 by 1280 space centered on the screen, so on a 1080 by
			// 1920 screen the pixel (540, 960) maps to (0, 0).
			realWorldPos.x = (Input.mousePosition.x - Screen.width / 2) * (768f / Screen.width);
			realWorldPos.y = (Input.mousePosition.y - Screen.height / 2) * (1280f / Screen.height);
			
			realWorldPos.y = (realWorldPos.y+640f - scrollView.transform.localPosition.y) / Vars.AppSize;
			
			GameObject newPoint = NGUITools.AddChild(stageBtns,point);
			newPoint.transform.localPosition = new Vector3(realWorldPos.x,realWorldPos.y,0f);
			newPoint.transform.localScale = new Vector3(64f,64f,0f);
			newPoint.layer = LayerMask.NameToLayer("UI");
		}
    }
}

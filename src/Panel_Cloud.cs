/*
 * Slides the panel's cloud children sideways and fades matching backgrounds over ten seconds, then
 * destroys the panel; OnCloudEvent rebuilds the tween list via setChild first.
 */
using UnityEngine;

public class Panel_Cloud : MonoBehaviour {
	TweenPosition[] cloudTP;
	int childCount= 0;
	public TweenAlpha[] bgTA;
	public void setChild(){
		// Only children before the last two are treated as clouds.
		childCount = this.gameObject.transform.childCount-2;
		cloudTP = new TweenPosition[childCount];
		for (int i = 0; i < childCount; i++) {
			cloudTP[i] = transform.GetChild (i).GetComponent<TweenPosition>();
		}
	}
	public void OnCloudEvent(){
		setChild ();
		float targetX = 650;
		for (int i = 0; i < childCount; i++) {
			cloudTP[i].enabled = true;
			// Sign flips each pass, so the first cloud heads to -650, the second to 650,
			// alternating.
			targetX*=-1;
			cloudTP[i].from = cloudTP[i].transform.localPosition;
			cloudTP[i].to = new Vector3(targetX,cloudTP[i].transform.localPosition.y,0f);
			cloudTP[i].duration = 10f;
			cloudTP[i].style = UITweener.Style.Once;
			cloudTP[i].ResetToBeginning();

			if(i<bgTA.Length){
				bgTA[i].enabled = true;
				bgTA[i].from = 1;
				bgTA[i].to = 0;
				bgTA[i].duration = 10f;
				bgTA[i].style = UITweener.Style.Once;
				bgTA[i].ResetToBeginning();
			}
		}
		Invoke("CloseCloud",10);
	}
	public void CloseCloud(){
		Destroy (this.gameObject);
	}
}

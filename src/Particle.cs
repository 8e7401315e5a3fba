/*
 * Spawns a bubble prefab child every 0.3 seconds, the first after 0.7, along a bottom row whose x
 * steps right by 50 to 349 and wraps past 760 times AppSize.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
	public GameObject prefab;
	private int x;
	private float t = 0.7f;

	void Start()
	{
	
	}
	
	void Update()
	{
		t-=Time.deltaTime;
		if(t < 0f){
			t = 0.3f;
			makeBubble();
		}
	}
	
	void makeBubble(){
		GameObject bubble = NGUITools.AddChild(gameObject,prefab);
		bubble.transform.localPosition = new Vector3(x-350f*Vars.AppSize,-210f,0f);
		x += Random.Range(50,350);
		if(x > 760f*Vars.AppSize){
			x -= (int)(760f*Vars.AppSize);
		}
	}
}

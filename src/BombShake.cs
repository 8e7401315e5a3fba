/*
 * Shakes and pulses a bomb once, then removes itself. OnEnable saves the local position and adds a
 * ping-pong TweenScale between the current scale and 1.3 every 0.5 s. Update jitters the position
 * while shake counts down from 10 at decreaseFactor per second, which is about 10 s at the
 * default. At zero it destroys the tween, restores the position, sets scale 0.8 and destroys this
 * component.
 */
using UnityEngine;

public class BombShake : MonoBehaviour
{
	
	public Transform bombTransform;
	public float shakeAmount = 4f;
	public float decreaseFactor = 1.0f;
	
	public float shake;
	
	Vector3 originalPos;
	
	TweenScale ts;



	
	void OnEnable()
	{
		if (bombTransform == null)
		{
			bombTransform = GetComponent(typeof(Transform)) as Transform;
		}



		// Replaces any inspector value, so every enable starts a full countdown.
		shake = 10f;
		originalPos = bombTransform.localPosition;
		
		ts = gameObject.AddComponent<TweenScale>();
        ts.from = new Vector2(transform.localScale.x, transform.localScale.y);
        ts.to = new Vector2(1.3f, 1.3f);
        ts.duration = 0.5f;
        ts.style = UITweener.Style.PingPong;
        ts.enabled = true;
		ts.ResetToBeginning();
	}
	
	void Update()
	{
		
		
		if (shake > 0)
		{
			if((shake % 3) == 0){
				
			}else{
				bombTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			}
			shake -= Time.deltaTime * decreaseFactor;
			
			
		}
		else
		{
			
			shake = 10f;
			
			Destroy(ts);
			bombTransform.localPosition = originalPos;
			
			bombTransform.localScale = new Vector3(0.8f, 0.8f, 1f);
			Destroy(GetComponent<BombShake>());
		}
		
	}
}

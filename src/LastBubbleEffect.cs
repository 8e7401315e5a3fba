/*
 * Launches a bubble as a light-gravity physics body with a random push and spin, then after a
 * short random lifetime plays a sound, reports the bubble to the GameManager for scoring and
 * destroys it.
 */
using UnityEngine;

public class LastBubbleEffect : MonoBehaviour
{
	public float gravity = 5f;
	public float initialVelocity = 10f;
	public float initialAngle;
	public float lowerLimit;

	private Transform _trans;
	Vector2 _velocity;
	Vector2 _gravity;
	private Rigidbody2D rigid;
	
	private bool stop;

	void Start()
	{	
		// Gives a lifetime of 1.0 to 1.4 seconds, counted down in Update.
		lowerLimit = Random.Range(50.0f,70.0f)/50f;
		rigid = gameObject.GetComponent<Rigidbody2D>();
		int rand = Random.Range(70,100);
		if(gameObject.GetComponent<Rigidbody2D>() == null){
			rigid = gameObject.AddComponent<Rigidbody2D>();
		}else{
			rigid = gameObject.GetComponent<Rigidbody2D>();
		}
		rigid.gravityScale = 0.3f;
		
		// Example: initialVelocity 10, initialAngle 0 and rand 80 push with a force of (800, 184).
		rigid.AddForce(new Vector2(initialVelocity * Mathf.Cos(initialAngle*Mathf.Deg2Rad),2.3f)*rand);
		
		float torque = 2f;
		if(rand % 2 == 0) torque *= -1f;
		
		rigid.AddTorque(torque);
		gameObject.GetComponent<CircleCollider2D>().enabled = true;
		gameObject.layer = LayerMask.NameToLayer("bubble");
	}

	void Update(){
		if(stop){
			return;
		}

		lowerLimit -= Time.deltaTime;
		if(lowerLimit <= 0f){

			// Setting stop ends the countdown, so delete runs once.
			stop=true;
			delete();
		}
	}
	
	void delete(){
		Singleton<AudioManager>.Instance.Play(Vars.sound.getSnd("snd_chain"));
		GameObject.Find("GameManager").SendMessage("getScore",gameObject,SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(){
	}
}

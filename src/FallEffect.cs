/*
 * Turns a bubble into a falling physics body when it starts. The bubble gets a Rigidbody2D at half
 * gravity, a random up-and-sideways push, an enabled collider, the bubble layer and depth 1. When
 * it then hits a collider tagged Hole, the digit in its sprite name picks an effect type. The
 * hole's EffectHole.ShowEffect plays that effect, and the bubble destroys itself.
 */
using UnityEngine;

public class FallEffect : MonoBehaviour {

    public float gravity = 5;
    public float initialAngle;
    public float initialVelocity = 10;
    public float force = 10;
    public float lowerLimit;

    private Transform _trans;
    private Vector2 _velocity;
    private Vector2 _gravity;
    private int rand;
	private EffectHole EffectHole;
	private Rigidbody2D bubbleRigid;
	

    // Use this for initialization
    void Start () {
    	if(gameObject.GetComponent<UISprite>().spriteName.Equals("bubble_10")){
    		Destroy(gameObject);
    	}
    	
    	// The integer range gives 10 to 19. Even values push right and odd ones left; for example,
    	// 12 adds force (12, 24).
    	rand = Random.Range(10, 20);
    	if(this.gameObject.GetComponent<Rigidbody2D>() == null){
			bubbleRigid = this.gameObject.AddComponent<Rigidbody2D>();
    	}else{
    		bubbleRigid = this.gameObject.GetComponent<Rigidbody2D>();
    	}
    	
    	
    	bubbleRigid.gravityScale = 0.5f;
    	
    	if(rand%2 == 0){
    		bubbleRigid.AddForce((Vector2.right + Vector2.up*2) * rand);
    	}else{
    		bubbleRigid.AddForce((Vector2.left + Vector2.up*2) * rand);
    	}
    	
    	gameObject.GetComponent<CircleCollider2D>().enabled = true;
		gameObject.layer = LayerMask.NameToLayer("bubble");
		gameObject.GetComponent<UISprite>().depth = 1;
    }

    void delete()
    {
    	Destroy(this.gameObject);
    }

    void OnCollisionEnter()
    {
        _velocity = new Vector2(_velocity.x*-1,_velocity.y);
    }

    void OnCollisionEnter2D(Collision2D coll) {
       if(coll.gameObject.tag.Equals("Hole")){
       	
       		string spriteName = gameObject.GetComponent<UISprite>().spriteName;
			int type = 4;
		
			int length = spriteName.Length;
			// Index 7 is the character after the seven letters of "bubble_", so "bubble_6" gives
			// "6". Names longer than 8 characters, such as two-digit ones, always use type 4.
			spriteName = spriteName.Substring(7, 1);
			if(length > 8){
				type = 4;
			}else if(spriteName.Equals("1") || spriteName.Equals("4") || spriteName.Equals("5")){
				type = 0;
			}else if(spriteName.Equals("2") || spriteName.Equals("8")){
				type = 1;
			}else if(spriteName.Equals("6") || spriteName.Equals("7")){
				type = 3;
			}else{
				type = 2;
			}
			
			coll.gameObject.GetComponent<EffectHole>().ShowEffect(type);
       
       		delete();
       }
    }
}

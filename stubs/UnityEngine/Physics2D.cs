// Stand-in for the Unity engine: Rigidbody2D, Collider2D, CircleCollider2D, Collision2D.
// They keep what the code sets; nothing moves or collides.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public void AddForce(Vector2 force) { }
		public void AddTorque(float torque) { }
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
	}
}

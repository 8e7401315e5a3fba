// Stand-in for the Unity engine: Rigidbody2D, Collider2D, CircleCollider2D, Collision2D, ForceMode2D.
// They keep what the code sets; nothing moves or collides.
namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f, mass = 1f, angularVelocity;
		public Vector2 velocity;
		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }
		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		public void AddTorque(float torque, ForceMode2D mode) { angularVelocity += torque / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
	}
}

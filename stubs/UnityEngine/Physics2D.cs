// Stand-in for the Unity engine: Rigidbody2D, Collider2D, CircleCollider2D, BoxCollider2D, Collision2D, ForceMode2D.
// They keep what the code sets; nothing moves or collides.
namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f, mass = 1f, drag, angularDrag = 0.05f, angularVelocity, rotation;
		public bool isKinematic, freezeRotation;
		public Vector2 velocity;
		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }
		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		public void AddTorque(float torque, ForceMode2D mode) { angularVelocity += torque / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}

	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }

	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public Rigidbody2D rigidbody { get; set; }
		public Vector2 relativeVelocity { get; set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
	}
}

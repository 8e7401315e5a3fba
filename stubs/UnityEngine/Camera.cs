// Stand-in for the Unity engine: Camera. Screen pixels map plainly onto world units around the camera:
// the screen's height spans 2 * orthographicSize units (NGUI's UI camera: size 1).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f, nearClipPlane = 0.3f;
		public RenderTexture targetTexture;

		float unitsPerPixel => 2f * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}
		// A ray from the point on the near plane, straight into the screen (+z).
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
		public void Render() { }
	}
}

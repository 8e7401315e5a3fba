// Stand-in for the Unity engine: Texture, Texture2D, RenderTexture, TextureFormat, Material,
// Renderer, MeshRenderer, MeshFilter. They keep what is set; nothing is drawn.
namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		// There is no screen to read: the texture stays black.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		// No renderer encodes an image here: the bytes are the texture's black pixels, three a pixel.
		public byte[] EncodeToPNG() { return new byte[width * height * 3]; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[] { new Material() };
		public Material[] sharedMaterials { get { return mats; } set { mats = value ?? new Material[0]; } }
		public Material[] materials { get { return mats; } set { sharedMaterials = value; } }
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }
}

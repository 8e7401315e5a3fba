// Stand-in for the Unity engine: Texture, Texture2D, RenderTexture, TextureFormat, Material,
// Renderer, MeshRenderer, MeshFilter. They keep what is set; nothing is drawn.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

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
		// A valid PNG of the texture's size, all black.
		public byte[] EncodeToPNG()
		{
			int w = System.Math.Max(width, 1), h = System.Math.Max(height, 1);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new MemoryStream();
			BE(ihdr, w); BE(ihdr, h); ihdr.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", ihdr.ToArray());
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true)) { byte[] row = new byte[1 + w * 3]; for (int y = 0; y < h; y++) z.Write(row, 0, row.Length); }
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static void Chunk(Stream s, string type, byte[] data)
		{
			BE(s, data.Length);
			byte[] td = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
			data.CopyTo(td, 4);
			s.Write(td, 0, td.Length);
			BE(s, (int)Crc.Compute(td));
		}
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

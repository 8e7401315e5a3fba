// Stand-in for NGUI: UIRect, UIWidget, UISprite, UILabel, UITexture, UIPanel, UIAtlas. They keep what is set; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// The nearest rect among the ancestors.
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public virtual Texture mainTexture { get; set; }

	// No art is here to give a native size, so the size set stays.
	public virtual void MakePixelPerfect() { }
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget { }

public class UILabel : UIWidget
{
	public enum Effect { None, Outline8 }

	public string text = "";
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public Vector4 baseClipRegion;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

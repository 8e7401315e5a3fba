// Stand-in for NGUI: UILocalize, UIButtonMessage, UIButtonScale, UIScrollView, UIDragScrollView, SpringPanel.
using UnityEngine;

// There is no localization data, so the label shows the key itself.
public class UILocalize : MonoBehaviour
{
	public string key;
	bool mStarted;

	void Start() { mStarted = true; Localize(); }

	void OnEnable() { if (mStarted) Localize(); }

	public void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = key;
	}
}

// On a click, sends functionName (with this button's object) to target, or to this object when no target is set.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonScale : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

// A drag on this object moves its scroll view's panel by the drag, up and down only.
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null) scrollView.transform.localPosition += new Vector3(0f, delta.y, 0f);
	}
}

// Moves its object's local position toward target each frame and switches itself off on arrival.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		float k = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 p = transform.localPosition;
		p += (target - p) * k;
		if (Vector3.Distance(p, target) < 0.1f) { p = target; enabled = false; }
		transform.localPosition = p;
	}
}

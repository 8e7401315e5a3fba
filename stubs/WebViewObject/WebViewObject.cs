// Stand-in for the WebViewObject plug-in: a native web view over the game screen.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> ld, bool enableWKWebView) { }

	public void LoadURL(string url) { Engine.Log("webview: load " + url); }

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Engine.Log("webview: margins " + left + " " + top + " " + right + " " + bottom);
	}

	public void SetVisibility(bool v) { Engine.Log(v ? "webview: show" : "webview: hide"); }

	void OnDestroy() { Engine.Log("webview: close"); }
}

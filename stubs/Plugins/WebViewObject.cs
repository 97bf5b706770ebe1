// Stand-in for the unity-webview plug-in (WebViewObject): shows nothing, prints the address it is given and its visibility.
using System;
using UnityEngine;

/// <summary>
/// A web view laid over the game screen.
/// </summary>
public class WebViewObject : MonoBehaviour
{
	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
	{
	}

	public void LoadURL(string url)
	{
		Debug.Log("WebView: " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
		Debug.Log("WebView visible: " + (v ? "true" : "false"));
	}
}

// Replacement for the native web view plug-in (WebViewObject): no page is shown; the host can pass a
// message from the page to the callback.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;
	public bool visible;

	public void Init(Action<string> cb = null)
	{
		callback = cb;
		visible = true;
	}

	public void SetVisibility(bool v) { visible = v; }

	/// <summary>A message from the page, as its script would send it.</summary>
	public void CallFromPage(string message) { callback?.Invoke(message); }
}

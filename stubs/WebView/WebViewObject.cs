// Stand-in for the device's native web view plugin (WebViewObject: a browser view shown over the
// game, which calls back once a page has loaded). These machines have no browser and no network:
// nothing is drawn; it records the page it is asked to show and whether it is visible, and on the
// next frame reports the page loaded when it is a local file (as WWW reads them), else failed.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string url;
	public bool visible;
	private Action<bool> onLoaded;

	public void Init(Action<bool> loaded)
	{
		onLoaded = loaded;
	}

	public void LoadURL(string url)
	{
		this.url = url;
		StartCoroutine(Load(url));
	}

	public void SetVisibility(bool visible)
	{
		this.visible = visible;
	}

	private IEnumerator Load(string url)
	{
		yield return null;
		string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
		onLoaded(!path.Contains("://") && File.Exists(path));
	}
}

using UnityEngine;

/// <summary>
/// Shows a web page over the game in the device's web view. Once the page has loaded,
/// completeCallBack gets this object and whether the page could be loaded.
/// </summary>
public class JWWebView : MonoBehaviour
{
	public UIEventListener.BoolDelegate completeCallBack;

	private WebViewObject webView;

	public void openWebView(string url)
	{
		if (webView == null)
		{
			webView = gameObject.AddComponent<WebViewObject>();
			webView.Init(onLoaded);
		}
		webView.LoadURL(url);
		webView.SetVisibility(true);
	}

	public void closeWebView()
	{
		if (webView == null)
		{
			return;
		}
		webView.SetVisibility(false);
		Destroy(webView);
		webView = null;
	}

	private void onLoaded(bool ok)
	{
		if (completeCallBack != null)
		{
			completeCallBack(gameObject, ok);
		}
	}
}

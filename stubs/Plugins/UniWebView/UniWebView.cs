// Stand-in for the UniWebView plug-in's UniWebView component: with no screen to draw a page on, Load fetches the url over HTTP and Show records a log line.
using System;
using System.Net.Http;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	/// <summary>
	/// Asked when the user closes the view; the view closes when it answers true.
	/// </summary>
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool toolBarShow;

	static readonly HttpClient sHttp = new HttpClient();

	/// <summary>
	/// Starts loading url; the outcome is a log line.
	/// </summary>
	public void Load()
	{
		string target = url;
		Debug.Log("UniWebView: loading " + target);
		try
		{
			sHttp.GetAsync(target).ContinueWith(task =>
			{
				if (task.IsFaulted)
					Debug.Log("UniWebView: " + target + " failed: " + task.Exception.GetBaseException().Message);
				else
					Debug.Log("UniWebView: " + target + " answered " + (int)task.Result.StatusCode);
			});
		}
		catch (Exception e)
		{
			Debug.Log("UniWebView: " + target + " failed: " + e.Message);
		}
	}

	public void Show()
	{
		Debug.Log("UniWebView: showing " + url + " insets " + insets + (toolBarShow ? " with tool bar" : string.Empty));
	}
}

// Stand-in for UniWebView's UniWebViewHelper: the screen size the web view lays itself out in.
using UnityEngine;

public static class UniWebViewHelper
{
	public static int screenHeight
	{
		get { return Screen.height; }
	}
}

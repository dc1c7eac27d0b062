// Stand-in for UniWebView's UniWebViewEdgeInsets: the web view's margins from the screen edges, in points.
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}

	public override string ToString()
	{
		return "[" + top + ", " + left + ", " + bottom + ", " + right + "]";
	}
}

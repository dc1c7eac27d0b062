using UnityEngine;

/// <summary>
/// The orientation to setup UniWebView with.
/// </summary>
public enum UniWebViewOrientation
{
    /// <summary>
    /// Display UniWebView on the screen with portrait orientation.
    /// </summary>
    Portrait,
    /// <summary>
    /// Display UniWebView on the screen with landscape orientation.
    /// </summary>
    LandScape
}

/// <summary>
/// The edge which the UniWebView should show from.
/// </summary>
public enum UniWebViewTransitionEdge
{
    /// <summary>
    /// The animation is disabled.
    /// </summary>
    None,
    /// <summary>
    /// The animation trigger from top edge of the UniWebView.
    /// </summary>
    Top,
    /// <summary>
    /// The animation trigger from left edge of the UniWebView.
    /// </summary>
    Left,
    /// <summary>
    /// The animation trigger from bottom edge of the UniWebView.
    /// </summary>
    Bottom,
    /// <summary>
    /// The animation trigger from right edge of the UniWebView.
    /// </summary>
    Right
}

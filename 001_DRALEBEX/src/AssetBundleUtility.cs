using UnityEngine;

/// <summary>
/// The folder that holds the asset bundles built for the platform the game runs on; the bundle
/// URLs, the manifests and the update packs are all named by it.
/// </summary>
public static class AssetBundleUtility
{
    public static string GetPlatformName()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return "OSX";
            case RuntimePlatform.WebGLPlayer:
                return "WebGL";
            default:
                return null;
        }
    }
}

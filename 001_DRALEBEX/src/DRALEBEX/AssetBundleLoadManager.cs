using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The asset bundles loaded so far, by bundle name.
    /// </summary>
    public class AssetBundleLoadManager : SimpleSingleton<AssetBundleLoadManager>
    {
        private Dictionary<string, AssetBundle> mLoaded = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// The loaded bundle of that name, or null when it is not loaded.
        /// </summary>
        public AssetBundle GetLoadedAssetBundle(string bundleName)
        {
            AssetBundle bundle;
            mLoaded.TryGetValue(bundleName, out bundle);
            return bundle;
        }
    }
}

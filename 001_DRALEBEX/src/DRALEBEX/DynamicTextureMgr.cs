/*
 * Caches cloned textures keyed by integer type codes, loading each one at most once through
 * ResManager from a resource path table. Init fills the path table and must run before AddTexture,
 * which returns without loading while uninitialized. GetTexture and HasLoadTexture only read the
 * cache. Release clears both tables and drops them, so a later Init has to rebuild them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class DynamicTextureMgr : SimpleSingleton<DynamicTextureMgr>
    {
        private bool bInit = false;

        public XDictionary<int, Texture> sMap = new XDictionary<int, Texture>();
        public Dictionary<int, string> sResMap = new Dictionary<int, string>();

        public class E_TextureType
        {
            public const int INVALID = 0;
            public const int ICEBLOCK = 1;
            public const int FIRE = 2;
        }

        public void Init()
        {
            // The guard also keeps the Add calls below from running twice, since Dictionary.Add
            // throws on a key already present.
            if (bInit) return;

            if (sMap == null)
            {
                sMap = new XDictionary<int, Texture>();
            }
            if (sResMap == null)
            {
                sResMap = new Dictionary<int, string>();
            }

            //初始化动态纹理资源路径表
            sResMap.Add(E_TextureType.INVALID, string.Empty);
            // INVALID maps to an empty path, which AddTexture skips like a missing entry, and FIRE
            // has no entry at all, so neither ever loads a texture.
            sResMap.Add(E_TextureType.ICEBLOCK, "DyTexture/iceblock");

            bInit = true;
        }

        public void Release()
        {
            bInit = false;
            if (sResMap != null)
            {
                sResMap.Clear(); sResMap = null;
            }
            if (sMap != null)
            {
                foreach (KeyValuePair<int, Texture> kv in sMap)
                {
                    sMap[kv.Key] = null;
                }

                sMap.Clear();   sMap = null;
            }
        }

        //增加纹理
        public void AddTexture(int eTextureType)
        {
            if (!bInit) return;
            // A type already cached returns early, so repeated calls never load or clone again.
            if (HasLoadTexture(eTextureType)) return;

            string strResPath = string.Empty;
            if (sResMap.TryGetValue(eTextureType, out strResPath) && strResPath != string.Empty)
            {
                ResLoader loader = ResManager.Instance.Load(strResPath, false);
                if (null != loader && null != loader.mMainAsset)
                {
                    // Instantiate caches a clone of the loaded asset rather than the asset itself;
                    // an asset that is not a Texture yields null and nothing is cached.
                    Texture tex = UnityEngine.Object.Instantiate(loader.mMainAsset) as Texture;
                    if (null != tex)
                    {
                        sMap.Add(eTextureType, tex);
                    }
                }
            }
        }

        //获取纹理，不存在就返回null
        public Texture GetTexture(int keyType)
        {
            if (sMap != null)
            {
                if (sMap.ContainsKey(keyType))
                {
                    return sMap[keyType];
                }
                return null;
            }
            return null;
        }

        //是否已经加载过了
        public bool HasLoadTexture(int eTextureType)
        {
            if (null != sMap && sMap.ContainsKey(eTextureType))
                return true;
            return false;
        }

    }
}

/*
 * Switches UI graphics between their own material and a shared gray material that ResManager loads
 * by path, and caches each loaded material in one static dictionary keyed by that path. The
 * single-component methods and the hierarchy methods all check the cache first and load only on a
 * miss. While a load returns no asset nothing is cached, so every call tries the load again.
 * Turning gray off sets the material back to null, and a Unity UI graphic then falls back to its
 * default material. SetObjAndChildsGrayColor instead tints each collected Graphic through SetColor
 * and leaves materials alone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public static class GrayUtils
    {
        /// <summary>
        /// Every method in the class shares this cache. An entry is added after the first load that
        /// returns an asset and is then reused for that path, so each path is loaded from
        /// ResManager only until it first succeeds.
        /// </summary>
        static XDictionary<string, Material> mDicGrayMaterails = new XDictionary<string, Material>();

        /// <summary>
        /// Grays a single Image with the plain gray material. If the load yields nothing, material
        /// stays null, so gray = true leaves the Image on its default material instead of failing.
        /// </summary>
        public static void SetImageGray(this Image sprite, bool gray)
        {
            if (null != sprite)
            {
                Material material = null;
                if (mDicGrayMaterails.ContainsKey(UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH))
                {
                    material = mDicGrayMaterails[UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH];
                }
                else
                {
                    var res = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH);
                    if (null != res && null != res.mMainAsset)
                    {
                        material = res.mMainAsset as Material;
                        mDicGrayMaterails.Add(UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH, material);
                    }
                }
                sprite.material = gray ? material : null;
            }
        }

        /// <summary>
        /// Works like the Image overload but assigns Text.material. Both overloads read and fill
        /// the same cache entry for the plain gray path.
        /// </summary>
        public static void SetImageGray(this Text tex, bool gray)
        {
            if (null != tex)
            {
                Material material = null;
                if (mDicGrayMaterails.ContainsKey(UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH))
                {
                    material = mDicGrayMaterails[UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH];
                }
                else
                {
                    var res = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH);
                    if (null != res && null != res.mMainAsset)
                    {
                        material = res.mMainAsset as Material;
                        mDicGrayMaterails.Add(UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH, material);
                    }
                }
                tex.material = gray ? material : null;
            }
        }

        /// <summary>
        /// Uses the mask variant path, which is cached under its own key, so both gray materials
        /// can be held at the same time.
        /// </summary>
        public static void SetImageGrayForMask(this Image sprite, bool gray)
        {
            if (null != sprite)
            {
                Material material = null;
                if (mDicGrayMaterails.ContainsKey(UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH))
                {
                    material = mDicGrayMaterails[UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH];
                }
                else
                {
                    var res = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH);
                    if (null != res && null != res.mMainAsset)
                    {
                        material = res.mMainAsset as Material;
                        mDicGrayMaterails.Add(UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH, material);
                    }
                }
                sprite.material = gray ? material : null;
            }
        }

        /// <summary>
        /// Text counterpart of the mask variant, with the same load-on-miss step and the same null
        /// fallback.
        /// </summary>
        public static void SetImageGrayForMask(this Text Tex, bool gray)
        {
            if (null != Tex)
            {
                Material material = null;
                if (mDicGrayMaterails.ContainsKey(UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH))
                {
                    material = mDicGrayMaterails[UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH];
                }
                else
                {
                    var res = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH);
                    if (null != res && null != res.mMainAsset)
                    {
                        material = res.mMainAsset as Material;
                        mDicGrayMaterails.Add(UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH, material);
                    }
                }

                Tex.material = gray ? material : null;
            }
        }



        /// <summary>
        /// Applies the plain gray material to Images and RawImages under obj. SetObjsGray decides
        /// which children are reached and when nothing changes.
        /// </summary>
        public static void SetObjAndChildsGray(this GameObject obj, bool gray = true)
        {
            SetObjsGray(obj, UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH, gray);
        }

        // 材质为白色添加颜色显示为置灰
        public static void SetObjAndChildsGrayColor(this GameObject obj, bool gray = true)
        {
            if (null == obj)
            {
                return;
            }
            // GetComponentsInChildren without arguments includes obj itself but skips inactive
            // objects, so children that are activated later keep their old color.
            Graphic[] graphics = obj.GetComponentsInChildren<Graphic>();
            for (int i = 0, max = graphics.Length; i < max; i++)
            {
                Graphic graphic = graphics[i];
                // Gray writes one fixed value and un-gray writes 0xffffffff, so a tint the graphic
                // had before graying is not restored.
                graphic.SetColor(gray ? 0x717c8aff : 0xffffffff);
            }
        }

        public static void SetObjAndChildsGrayForMask(this GameObject obj, bool gray = true)
        {
            SetObjsGray(obj, UIPanelPrefabPathConfig.GRAY_MATERIAL_FORMASK_PATH, gray);
        }


        /// <summary>
        /// Image-only form of the plain gray material. Unlike SetImageGray, it loads nothing when
        /// clearing the gray.
        /// </summary>
        public static void SetObjGray(this Image img, bool gray = true)
        {
            SetObjGray(img, UIPanelPrefabPathConfig.GRAY_MATERIAL_PATH, gray);
        }
        /// <summary>
        /// 置灰方式使用材质添加颜色
        /// </summary>
        public static void SetObjAndChildsGrayWithColor(this GameObject obj, bool gray)
        {
            // Uses the color-gray material path for the whole hierarchy and shares the cache with
            // the other paths.
            SetObjsGray(obj, UIPanelPrefabPathConfig.GRAY_COLOR_MATERIAL_PATH, gray);
        }

        /// <summary>
        /// 置灰方式使用材质添加颜色
        /// </summary>
        public static void SetImgGrayWithColor(this Image img, bool gray = true)
        {
            SetObjGray(img, UIPanelPrefabPathConfig.GRAY_COLOR_MATERIAL_PATH, gray);
        }

        /// <summary>
        /// Fetches or loads the material first and returns before touching any child if the load
        /// yields no asset. This also happens for gray = false, so clearing the gray depends on the
        /// material being loadable.
        /// </summary>
        public static void SetObjsGray(this GameObject obj, string grayPath, bool gray)
        {
            if (obj == null)
            {
                return;
            }
            Material material = null;
            if (mDicGrayMaterails.ContainsKey(grayPath))
            {
                material = mDicGrayMaterails[grayPath];
            }
            else
            {
                var res = SimpleSingleton<ResManager>.Instance.Load(grayPath);
                if (null == res || null == res.mMainAsset)
                {
                    return;
                }
                material = res.mMainAsset as Material;
                mDicGrayMaterails.Add(grayPath, material);
            }

            // Only obj and its active children are collected, as with any argument-less
            // GetComponentsInChildren call.
            Image[] images = obj.GetComponentsInChildren<Image>();
            for (int i = 0; i < images.Length; i++)
            {
                images[i].material = gray ? material : null;
            }

            RawImage[] rawImages = obj.GetComponentsInChildren<RawImage>();
            for (int i = 0; i < rawImages.Length; i++)
            {
                // RawImages whose mainTexture is null keep their current material, both when
                // graying and when clearing.
                if(rawImages[i].mainTexture != null)
                   rawImages[i].material = gray ? material : null;
            }
        }


        /// <summary>
        /// gray = false only nulls a material that is already set and never touches the cache, so
        /// it works even when grayPath cannot be loaded. gray = true loads on a cache miss and
        /// leaves the Image unchanged if no asset comes back.
        /// </summary>
        public static void SetObjGray(this Image img, string grayPath, bool gray)
        {
            if (img == null || img.gameObject == null)
            {
                return;
            }
            if (!gray)
            {
                if (img.material != null)
                    img.material = null;
            }
            else
            {
                Material material = null;
                if (mDicGrayMaterails.ContainsKey(grayPath))
                {
                    material = mDicGrayMaterails[grayPath];
                }
                else
                {
                    var res = SimpleSingleton<ResManager>.Instance.Load(grayPath);
                    if (null == res || null == res.mMainAsset)
                    {
                        return;
                    }
                    material = res.mMainAsset as Material;
                    mDicGrayMaterails.Add(grayPath, material);
                }
                img.material = material;
            }
        }

    }
}

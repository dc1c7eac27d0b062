/*
 * Singleton that loads prefabs through ResManager and returns a new instance of each, including
 * chat phiz prefabs found by id.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class LoadPrefab : SimpleSingleton<LoadPrefab>
    {
        /// <summary>
        /// 通过路径加载Prefab对象
        /// </summary>
        public GameObject loadPrefabByPath(string strPath)
        {
            var loader = SimpleSingleton<ResManager>.Instance.Load(strPath);
            GameObject prefabObj = loader.mMainAsset as GameObject;
            // Each call clones the loaded prefab, so every caller gets its own object.
            return GameObject.Instantiate<GameObject>(prefabObj);
        }

        /// <summary>
        /// 通过编号加载对象表情
        /// </summary>
        public GameObject loadPhizByID(string id)
        {
            // For id "3" the path becomes "UI/UIpanel/Chat/Prefab/Phizs/3".
            string path = "UI/UIpanel/Chat/Prefab/Phizs"+"/"+id;
            return loadPrefabByPath(path);
        }


    }
}

/*
 * Shows one background object from Scenes at a time and switches it when a "CHANGE_MAIN_SCENE_BG"
 * event arrives. Start registers the event handler, picks a random starting index from the first
 * two entries and activates that entry. OnChangeBg maps the event's integer to an index, then
 * calls ChangeSceneBg. ChangeSceneBg hides the previous background, shows the new one and stores
 * it in DataManager.mCurScene. OnDestroy unregisters the handler.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    public GameObject[] Scenes;


    /// <summary>
    /// The background currently shown. ChangeSceneBg deactivates it before activating another.
    /// </summary>
    GameObject mCurSceneBg = null;
    /// <summary>
    /// The random starting index. OnChangeBg returns to it for any event value other than 1, 2 or
    /// 3.
    /// </summary>
    int mOriginalSceneIndex = -1;
    int mCurSceneIndex = -1;

    #region MonoBehaviour

    void Start()
    {
        // Removing before registering means a previous registration of this handler is not left in
        // place next to the new one.
        DRALEBEX.PanelEvents.notifier.Remove("CHANGE_MAIN_SCENE_BG", OnChangeBg);
        DRALEBEX.PanelEvents.notifier.Regist("CHANGE_MAIN_SCENE_BG", OnChangeBg);
        var sceneLeng = Scenes.Length;
        if (sceneLeng > 0)
        {
            if (mCurSceneIndex < 0)
            {
                // Random.Range with int arguments excludes the maximum. With five scenes, maxScene
                // is 2, so the pick is 0 or 1. With one scene, the pick is always 0. Indices 2 to
                // 4 are reached only through OnChangeBg.
                var maxScene = sceneLeng > 2 ? 2 : sceneLeng;
                var sceneIndex = UnityEngine.Random.Range(0, maxScene);
                mCurSceneIndex = sceneIndex;
                mOriginalSceneIndex = sceneIndex;
            }
            ChangeSceneBg();
        }
    }

    private void ChangeSceneBg()
    {
        if (null != mCurSceneBg)
        {
            DRALEBEX.ExtensionMethods.SetActive2(mCurSceneBg, false);
        }
        // The old background has already been hidden here. If the index is past the end, or its
        // slot is null, no background is left active and mCurSceneBg still refers to the hidden
        // one.
        if (Scenes.Length > mCurSceneIndex)
        {
            var scene = Scenes[mCurSceneIndex];
            if (null != scene)
            {
                mCurSceneBg = scene;
                scene.SetActive(true);
                var dmge = global::DRALEBEX.SimpleSingleton<DRALEBEX.DataManager>.Instance;
                if (dmge != null)
                {
                    dmge.mCurScene = scene;
                }
            }
        }
    }

    void OnChangeBg(ref DRALEBEX.EventArguments e)
    {
        // Event values map to indices like this: 1 gives index 2, 2 gives 3, 3 gives 4, and
        // anything else (for example 0) gives mOriginalSceneIndex.
        var results = (int)(e.param as DRALEBEX.IntValue);
        var changeIndex = -1;
        if (results == 1)
        {
            //山地
            changeIndex = 2;
        }
        else if (results == 2)
        {
            //海洋
            changeIndex = 3;
        }
        else if (results == 3)
        {
            //沙丘
            changeIndex = 4;
        }
        else
        {
            changeIndex = mOriginalSceneIndex;
        }
        // Asking for the index already shown does nothing, so the current background is not hidden
        // and shown again.
        if (changeIndex == mCurSceneIndex)
        {
            return;
        }
        mCurSceneIndex = changeIndex;
        ChangeSceneBg();
    }

    void OnDestroy()
    {
        DRALEBEX.PanelEvents.notifier.Remove("CHANGE_MAIN_SCENE_BG", OnChangeBg);
        Scenes = null;
        mCurSceneBg = null;
    }

    #endregion
}

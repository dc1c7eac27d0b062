/*
 * Shows or hides the path guide objects each frame according to the IsShowPathLine flag in the
 * current frame's scene data. Start looks up PathGuideLogic once on the GameObject named Map; if
 * it is missing, a warning is logged and Update leaves the guides alone.
 */
using System;
using UnityEngine;
using WWW = UnityEngine.WWW;
using Debug = UnityEngine.Debug;

namespace DRALEBEX
{
    public class VPathLine : VGameSceneComponent
    {
        public VPathLine()
        {

        }

        PathGuideLogic mPathGuide;
        bool mDisposed;
        public override bool HandlePipeMsg { get { return false; } }

        public override void Dispose()
        {
            // Guarded so a second Dispose does nothing; the result of TryDispose replaces the
            // reference.
            if (mDisposed) return;
            mDisposed = true;
            mPathGuide = mPathGuide.TryDispose();
        }

        public override void Start()
        {
            var mainGameObj = GameObject.Find("Map");

            mPathGuide = mainGameObj != null ? mainGameObj.GetComponent<PathGuideLogic>() : null;
            if (mPathGuide == null)
            {
                Logger.Warn("Map not found " + "Map");
            }
        }

        public override void Update(float t)
        {
            base.Update(t);
            // If any link from VMCache down to the scene data is missing, Update returns early and
            // every guide keeps its last state.
            if(!SimpleSingleton<VMCache>.HasInstance())return;
            VMCache vdata = SimpleSingleton<VMCache>.Instance;
            GameViewData gameViewData = vdata.ViewData;
            if (gameViewData == null) return;
            FullStatusModel statusModel = gameViewData.CurFrameBuffer;
            if (statusModel == null) return;
            VMSceneData sceneData = statusModel.mSceneData;
            if (sceneData == null) return;
            bool isShowPathLine = sceneData.IsShowPathLine;

            if (mPathGuide != null)
            {
                var guides = mPathGuide.GuideList;
                for (int i = 0, len = guides.Count; i < len; ++i)
                {
                    GameObject g = guides[i];
                    g.SetActive2(isShowPathLine);
                }
            }
        }

        public override bool NeedUpdate { get { return true; } }
        public override E_VGameSceneComponent Type { get { return E_VGameSceneComponent.VPathLine; } }
    }
}

/*
 * Base for the parts a VGameScene is built from. VGameScene.Add calls SetScene, reads
 * HandlePipeMsg and Type, calls Start, then reads NeedUpdate; Update gets the frame delta only
 * when NeedUpdate was true. The finalizer also calls Dispose, so an override can run again after
 * the scene disposed it.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public abstract class VGameSceneComponent : IDisposable, SimplePipe.IPipeHandler
    {
        public VGameScene Scene;

        public void SetScene(VGameScene scene)
        {
            this.Scene = scene;
        }

        ~VGameSceneComponent()
        {
            Dispose();
        }

        public abstract void Dispose();

        public virtual void Update(float t)
        {

        }

        public virtual void OnPipeMsg(int msgType, SimplePipe pipe)
        {

        }

        public abstract bool NeedUpdate
        {
            get;
        }

        public abstract bool HandlePipeMsg
        {
            get;
        }

        public abstract void Start();

        public abstract E_VGameSceneComponent Type
        {
            get;
        }
    }
}

/*
 * Draws a pooled minimap marker for a car and turns it to match the car's heading each time its
 * position updates.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class MiniMapCarPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapCarPoint";
        public static readonly XPool<MiniMapCarPoint> sPool = new XPool<MiniMapCarPoint>();

        Image icon;

        protected override void Init()
        {
            icon = mObj.GetChildUIScript<Image>("Icon");
        }

        public override void UpdatePos()
        {
            base.UpdatePos();
            UpdateRotation();
        }

        void UpdateRotation()
        {
            var rot = mEntity.mTransform.rotation;
            var yRot = rot.eulerAngles.y;

            if(GameConfig.MirroredCamera)
            {
                yRot += 180f;
            }

            // Unity yaw increases clockwise seen from above while UI Z rotation increases
            // counterclockwise, so the yaw is negated to turn the marker the same way on screen.
            // With a mirrored camera, 180 is added first: a yaw of 30 becomes 210, and the marker
            // gets Z -210.
            rot = Quaternion.Euler(0, 0, -yRot);
            mObj.transform.localRotation = rot;
        }

        public override void Release()
        {
            base.Release();
            sPool.Put(this);
        }

        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            base.Dispose();

            icon = icon.TryDispose();
        }
    }
}

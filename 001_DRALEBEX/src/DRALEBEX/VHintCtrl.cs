/*
 * Shows and scales a range marker on entities whose EntityType is 10. Teammates get the marker
 * driven by BlueCircleRange and everyone else gets the one driven by RedCircleRange; a nonzero
 * RectWidth selects the rect prefab instead of the circle. The marker is created on the first
 * positive range and rescaled only when that range changes, while its visibility follows
 * VisibleCtrl on every frame. Reset returns the marker to the pool and zeroes the stored ranges,
 * and Release puts the instance back in VHintCtrlPool.
 */
using DRALEBEX;
using UnityEngine;

namespace DRALEBEX
{
    public class VHintCtrl : VComponent
    {
        private GameObject mCurrrentCircle;
        /// <summary>
        /// The last applied ranges. They are compared with the model each frame so the scale
        /// changes only on a change; 0 means nothing has been applied yet.
        /// </summary>
        private float RedCircleRange;
        private float BlueCircleRange;

        public const string HongQuanPath = "Skill/EVIE/bingfengbao/Prefab/hongquan_h";
        public const string LanQuanPath = "Skill/EVIE/bingfengbao/Prefab/lanquan_h";

        private VNcAnimationHelper mNcAnimationHelper = new VNcAnimationHelper();
        public override void OnEventRecv(EventData ed)
        {

        }
        protected override void OnDispose()
        {
            base.OnDispose();
        }
        public override void Release()
        {
            base.Release();
            Cache.VHintCtrlPool.Put(this);
        }

        public override void Update(float t)
        {
            if (Entity.Model == null)
                return;
            UpdateCircleRange(Entity.Model);
        }

        private void UpdateCircleRange(ViewEntityModel model)
        {
            // Entities of any other type get no marker.
            if (model.EntityType != 10)
                return;
            bool isTeamate = model.IsMyTeamate();
            if (isTeamate)
            {
                // Example: with a model range of 5 and a stored 0, the code stores 5, creates the
                // marker and scales it to (5,0,5). The next frame, still at 5, changes nothing.
                // With RectWidth 2 the scale becomes (2,0,5) and the rotation is zeroed.
                if (model.BlueCircleRange > 0 && BlueCircleRange != model.BlueCircleRange)
                {
                    BlueCircleRange = model.BlueCircleRange;
                    // The prefab kind is chosen only when the marker is first created. Later range
                    // changes rescale the existing object.
                    if (mCurrrentCircle == null)
                    {
                        if (model.RectWidth != 0)
                        {
                            mCurrrentCircle = GetBlueRect();
                        }
                        else
                        {
                            mCurrrentCircle = GetLanQuan();
                        }
                        mCurrrentCircle.transform.SetParent(Entity.mTransform);
                        mCurrrentCircle.transform.localPosition = Vector3.zero;
						// The animation helper is bound to the new marker together with its pool
						// key, and it is advanced each frame below.
						mNcAnimationHelper.Init (mCurrrentCircle, "lanquan");
                    }
                    if (model.RectWidth != 0)
                    {
                        mCurrrentCircle.transform.localEulerAngles = Vector3.zero;
                        mCurrrentCircle.transform.localScale = new Vector3(model.RectWidth, 0, BlueCircleRange);
                    }
                    else
                    {
                        mCurrrentCircle.transform.localScale = new Vector3(BlueCircleRange, 0, BlueCircleRange);
                    }
                }
            }
            else
            {
                if (model.RedCircleRange > 0 && RedCircleRange != model.RedCircleRange)
                {
                    RedCircleRange = model.RedCircleRange;
                    if (mCurrrentCircle == null)
                    {
                        if (model.RectWidth != 0)
                        {
                            mCurrrentCircle = GetRedRect();
                        }
                        else
                        {
                            mCurrrentCircle = GetHongQuan();
                        }
                        mCurrrentCircle.transform.SetParent(Entity.mTransform);
                        mCurrrentCircle.transform.localPosition = Vector3.zero;
						mNcAnimationHelper.Init (mCurrrentCircle, "hongquan");
                    }
                    if (model.RectWidth != 0)
                    {
                        mCurrrentCircle.transform.localEulerAngles = Vector3.zero;
                        mCurrrentCircle.transform.localScale = new Vector3(model.RectWidth, 0, RedCircleRange);
                    }
                    else
                    {
                        mCurrrentCircle.transform.localScale = new Vector3(RedCircleRange, 0, RedCircleRange);
                    }
                }
            }
            // Visibility is reapplied every frame once a marker exists. The marker is hidden when
            // VisibleCtrl reports hidden or alpha 0, and shown when there is no VisibleCtrl.
            if (mCurrrentCircle != null)
            {
				VisibleCtrl visbleCtrl = Entity.mVisibleCtrl;
				if (visbleCtrl != null) {
					bool ishide = visbleCtrl.GetHide ();
					float alpha = visbleCtrl.GetAlpha ();
					if (ishide || alpha == 0) {
						mCurrrentCircle.SetActive2(false);
						mCurrrentCircle.SetEffect (false);
					} else {
						mCurrrentCircle.SetEffect (true);
						mCurrrentCircle.SetActive2(true);
					}
				} else {
					mCurrrentCircle.SetEffect (true);
					mCurrrentCircle.SetActive2(true);
				}
                mNcAnimationHelper.Update();
            }
        }

        private static GameObject GetHongQuan()
        {
            return VMCache.Instance.GetFromPool("hongquan");
        }

        private static GameObject GetLanQuan()
        {
            return VMCache.Instance.GetFromPool("lanquan");
        }

        private static GameObject GetRedRect()
        {
            return VMCache.Instance.GetFromPool("RED_RECT_RES");
        }

        private static GameObject GetBlueRect()
        {
            return VMCache.Instance.GetFromPool("BLUE_RECT_RES");
        }

        /// <summary>
        /// Zeroing both ranges makes the next use treat any positive range as a change, so a fresh
        /// marker is created.
        /// </summary>
        public override void Reset()
        {
            RedCircleRange = 0;
            BlueCircleRange = 0;
            if (mCurrrentCircle != null)
            {
                VMCache.Instance.PutToPool(mCurrrentCircle, false);
                mCurrrentCircle.SetEffect(false);
                mCurrrentCircle.transform.parent = null;
                mCurrrentCircle = null;
                mNcAnimationHelper.Reset();
            }
            base.Reset();
        }
    }
}

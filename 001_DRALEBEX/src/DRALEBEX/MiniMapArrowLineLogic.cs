/*
 * Drives a minimap arrow that shows the aim direction of the current skill target sign, drawn from
 * the player's position. On each Update call it checks that the sign exists, is active and that
 * its skill record asks for a minimap arrow. If so, it places the arrow at the player's minimap
 * position from MapConfigData, rotates it to the skill angle and tints it by the sign's red state.
 * Otherwise it hides the arrow.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class MiniMapArrowLineLogic : IDisposable
    {
        private GameObject mArrow = null;
        private Image mArrowImg;
        private Image mLineImg;

        /// <summary>
        /// Used while the sign is in its normal state. CancelColor is used while NewTargetSign
        /// reports IsRedState.
        /// </summary>
        static Color32 ActiveColor = new Color32(85, 255, 255, 255);
        static Color32 CancelColor = new Color32(255, 40, 60, 255);

        private bool mIsDisposed = false;

        public MiniMapArrowLineLogic(GameObject arrow)
        {
            mArrow = arrow;

            mArrowImg = mArrow.GetChildUIScript<Image>("Arrow");
            mLineImg = mArrow.GetChildUIScript<Image>("Line");
        }

        public void Update()
        {
            if (mArrow != null)
            {
                // If the filter passes but there is no view data or player yet, the arrow keeps
                // whatever visibility it already had.
                if (DisalbedFilter())
                {
                    GameViewData viewData = VMCache.Instance.ViewData;
                    if (viewData != null)
                    {
                        if (viewData.Player != null)
                        {
                            ViewEntity Player = viewData.Player;
                            mArrow.SetActive2(true);
                            mArrow.transform.localPosition = MapConfigData.GetMiniMapPos(Player.mTransform.position);
                            var angle = NewTargetSign.Current.SkillAngle;
                            Quaternion rotation = Quaternion.identity;
                            if (GameConfig.MirroredCamera)
                            {
                                // Adding 180 degrees matches GetMiniMapPos, which flips both axes
                                // when mirrored. Flipping both axes is a half-turn of the whole
                                // map.
                                rotation = Quaternion.Euler(0, 0, -angle + 180);
                            }
                            else
                            {
                                rotation = Quaternion.Euler(0, 0, -angle);
                            }
                            mArrow.transform.localRotation = rotation;
                            if (NewTargetSign.Current.IsRedState)
                            {
                                mArrowImg.color = CancelColor;
                                mLineImg.color = CancelColor;
                            }
                            else
                            {
                                mArrowImg.color = ActiveColor;
                                mLineImg.color = ActiveColor;
                            }
                        }
                    }
                }
                else
                {
                    mArrow.SetActive2(false);
                }
            }
        }

        /// <summary>
        /// Despite its name, this returns true only when the arrow should be shown. Any failed
        /// check makes Update hide the arrow.
        /// </summary>
        private bool DisalbedFilter()
        {
            var sign = NewTargetSign.Current;
            if (sign == null)
            {
                return false;
            }
            if (!sign.gameObject.activeSelf)
            {
                return false;
            }
            if (sign.SkillRecord.show_minimap_arrow == 0)
            {
                return false;
            }
            return true;
        }

        public void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            mArrow = mArrow.TryDispose();
            mArrowImg = mArrowImg.TryDispose();
            mLineImg = mLineImg.TryDispose();
        }
    }
}

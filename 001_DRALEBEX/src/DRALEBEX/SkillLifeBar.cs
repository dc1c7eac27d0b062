/*
 * A bar over a skill owner's position that shows current against maximum as a fill, drawn on the
 * UI canvas. InitLifeBar must run first. On its first call it parents the object under the life
 * bar parent, finds the player, friend and enemy frames and the normal and low images, and hides
 * the object; on every call it activates one frame chosen from isSelf, then isSameTeam. SetData
 * stores the values and calls UpdateData, which moves the bar to the projected position, switches
 * between the normal and low image at half, and sets the fill. SetActive shows or hides the whole
 * bar.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// 当前技能所属角色的血条
    /// </summary>
    public class SkillLifeBar : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Guards the one-time lookups; later calls only switch which frame is shown.
        /// </summary>
        bool mIsInited;

        //主角护盾UI  每个角色子对象挂载此脚本
        GameObject mShieldObj;
        GameObject mPlayerShield;
        GameObject mFriendShield;
        GameObject mEnemyShield;
        Image mNormalSliderImage;
        Image mRedSliderImage;
        Image mCurShieldPowerImage;

        Image mEnergySliderImage;

        static TBL.X_Skill.Data.Values mSkillConfigData;
        /// <summary>
        /// Last screen position the bar was moved to, used to skip tiny moves.
        /// </summary>
        private Vector3 mLastPosition = Vector3.zero;
        private float mCurHp;
        private float mMaxHp;
        bool mDispose;

        public SkillLifeBar() { }

        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="cur"></param>
        /// <param name="max"></param>
        public void SetData(Vector3 pos, float cur, float max)
        {
            mCurHp = cur;
            mMaxHp = max;
            UpdateData(pos);
        }

        /// <summary>
        /// isSelf wins over isSameTeam; with both false the enemy frame is shown.
        /// </summary>
        public void InitLifeBar(bool isSelf, bool isSameTeam)
        {
            if (!mIsInited)
            {
                mIsInited = true;
                mShieldObj = gameObject;
                mShieldObj.transform.SetParent(Uimanager.Ins.lifeBarParent);
                mShieldObj.transform.localScale = Vector3.one;

                mPlayerShield = mShieldObj.FindChildObj("player");
                mFriendShield = mShieldObj.FindChildObj("friend");
                mEnemyShield = mShieldObj.FindChildObj("enemy");

                mNormalSliderImage = mShieldObj.GetChildUIScript<Image>("normal");
                mRedSliderImage = mShieldObj.GetChildUIScript<Image>("low");
                mShieldObj.SetActive2(false);
            }
            if (isSelf)
            {
                mPlayerShield.gameObject.SetActive2(true);
                mFriendShield.gameObject.SetActive2(false);
                mEnemyShield.gameObject.SetActive2(false);
            }
            else if (isSameTeam)
            {
                mPlayerShield.gameObject.SetActive2(false);
                mFriendShield.gameObject.SetActive2(true);
                mEnemyShield.gameObject.SetActive2(false);
            }
            else
            {
                mPlayerShield.gameObject.SetActive2(false);
                mFriendShield.gameObject.SetActive2(false);
                mEnemyShield.gameObject.SetActive2(true);
            }
        }

        public void SetPos(Vector3 screenPos)
        {
            if (mShieldObj != null)
            {
                // The z from the game camera's WorldToScreenPoint is reused as the distance in
                // front of the UI camera.
                screenPos = UICanvasManager.Instance.CameraCanvas.ScreenToWorldPoint(screenPos);
                // Raises the bar 2 world units above the projected point.
                screenPos.y += 2.0f;
                mShieldObj.transform.position = screenPos;
            }
        }

        public void UpdateData(Vector3 shieldPos)
        {
            Camera cameraUI = UICanvasManager.Instance.CameraCanvas;
            if (null == cameraUI) { return; }
            if (VCameraCtrl.GameCamera != null)
            {
                Vector3 blockPos = VCameraCtrl.GameCamera.WorldToScreenPoint(shieldPos);
                // Moves only when the screen point changed by more than 1 in squared distance, so
                // a shift from (100,200) to (100.5,200.5) at the same depth is ignored.
                if (Vector3.SqrMagnitude(mLastPosition - blockPos) > 1.0f)
                {
                    mLastPosition = blockPos;
                    SetPos(blockPos);
                }
            }
            // At 40 of 100 the low image is used; exactly 50 of 100 also counts as low.
            if (mCurHp <= mMaxHp * 0.5f)
            {
                mCurShieldPowerImage = mRedSliderImage;
                // The swap only runs when the chosen image is inactive, so steady frames make no
                // SetActive2 calls.
                if (!mRedSliderImage.gameObject.activeSelf)
                {
                    mNormalSliderImage.gameObject.SetActive2(false);
                    mCurShieldPowerImage.gameObject.SetActive2(true);
                }
            }
            else
            {
                mCurShieldPowerImage = mNormalSliderImage;
                if (!mNormalSliderImage.gameObject.activeSelf)
                {
                    mRedSliderImage.gameObject.SetActive2(false);
                    mCurShieldPowerImage.gameObject.SetActive2(true);
                }
            }
            // The ratio is clamped, so 120 of 100 fills the bar fully.
            float value = Mathf.Clamp(mCurHp / mMaxHp, 0.0f, 1.0f);
            float imageFillValue = mCurShieldPowerImage.fillAmount;
            // Skips the write when the fill is unchanged.
            if (value != imageFillValue)
            {
                mCurShieldPowerImage.fillAmount = value;
            }
        }

        public void SetActive(bool value)
        {
            if (mShieldObj != null)
            {
                mShieldObj.SetActive2(value);
            }
        }

        /// <summary>
        /// 不需要手动调用
        /// </summary>
        public virtual void Dispose ()
        {
            if (mDispose)
            {
                return;
            }
            mDispose = true;

            mShieldObj = mShieldObj.TryDispose();
            mRedSliderImage = mRedSliderImage.TryDispose();
            mCurShieldPowerImage = mCurShieldPowerImage.TryDispose();
            mEnergySliderImage = mRedSliderImage.TryDispose();
            mEnergySliderImage = mRedSliderImage.TryDispose();
            mShieldObj = mShieldObj.TryDispose();
            mPlayerShield = mPlayerShield.TryDispose();
            mFriendShield = mFriendShield.TryDispose();
            mEnemyShield = mEnemyShield.TryDispose();
            mNormalSliderImage = mNormalSliderImage.TryDispose();
        }
    }
}

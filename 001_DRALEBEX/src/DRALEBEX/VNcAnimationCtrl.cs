/*
 * Keeps the NcCurveAnimation components under an entity's object playing. The helper collects
 * them, switches off auto destruct, rewinds each one, and reads a loop flag from X_SkillResConfig
 * by resource key. While looping, Update restarts any animation that has ended. VNcAnimationCtrl
 * owns one helper, initialises it from the entity's ResPath through InitWhenSetGameObject once the
 * GameObject exists, ticks it each frame and resets it on Release.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class VNcAnimationHelper
	{
		private NcCurveAnimation[] mAnimationList;
		private bool mLoop = false;

		public void Init(GameObject go, string resName)
		{
			mAnimationList = go.GetComponentsInChildren<NcCurveAnimation>();

			if (mAnimationList != null)
			{
				for (int i = 0, size = mAnimationList.Length; i < size; i++)
				{
					NcCurveAnimation anim = mAnimationList[i];
					anim.m_bAutoDestruct = false;
					anim.ResetAnimation();
				}

				TBL.X_SkillResConfig.Data.Values SkillResConfig = null;
				// If the key has no config entry, mLoop keeps its current value, which is false
				// after Reset.
				if (TBL.X_SkillResConfig.Data.map.TryGetValue(resName, out SkillResConfig))
					mLoop = SkillResConfig.loop == 1;
			}
		}

		public void Update()
		{
			if (mAnimationList == null)
				return;

			// Without looping, animations play once and are left finished.
			if (mLoop == true)
			{
				for (int i = 0, size = mAnimationList.Length; i < size; i++)
				{
					NcCurveAnimation anim = mAnimationList[i];
					if (anim.IsEndAnimation() == true)
						anim.ResetAnimation();
				}
			}
		}

		public void Reset()
		{
			mLoop = false;
			mAnimationList = null;
		}


	}

	public class VNcAnimationCtrl : VComponent
	{
		private VNcAnimationHelper mNcAnimationHelper = new VNcAnimationHelper();

		public void InitWhenSetGameObject()
		{
			// Skipped until the entity has a GameObject, so it must be called after the object is
			// set.
			if (Entity != null && Entity.mGameObject != null)
			{
				string path = StringExt.IntToPath(Entity.Model.ResPath);
				string resKey = EditorInfo.GetResKeyInSkillResConfig(path);
				mNcAnimationHelper.Init(Entity.mGameObject, resKey);
			}
		}

		protected override void OnDispose()
		{
			mNcAnimationHelper.Reset();
			mNcAnimationHelper = null;
		}

		public override void Release()
		{
			mNcAnimationHelper.Reset();
			base.Release();
			Cache.VNcAnimationCtrlPool.Put(this);
		}

		public override void Update(float t)
		{
			mNcAnimationHelper.Update();
		}


	}
}

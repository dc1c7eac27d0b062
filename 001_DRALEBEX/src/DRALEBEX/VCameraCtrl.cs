/*
 * Runs the main battle camera for a player entity. Init registers the controller in VMCache,
 * decides mirroring from the game mode table and finds CameraRoot. It also places the main camera
 * at the configured spacing looking at its parent, and inserts an offset node and a shake node
 * between them. Update then snaps or follows the root to the entity or a trace target, publishes
 * the root position, eases the zoom distance, nudges the offset toward the selected target and
 * counts down shakes. Any bit set in CameraConfig.CameraNotFollow stops all of that after the
 * respawn and rest-round checks.
 */
using TBL.X_Mode;
using UnityEngine;
namespace DRALEBEX
{
	public class VCameraCtrl : VComponent
	{

		public float CameraDistanceChangeSpeed = 24;

		bool PlayerDead = false;

		bool IsRestRound = false;

		/// <summary>
		/// Static access through the local player's controller; null when no player entity exists.
		/// </summary>
		public static Camera GameCamera
		{
			get
			{
				var viewEntity = VMCache.Instance.GetPlayer();
				if (viewEntity != null)
				{
					return viewEntity.mVCameraCtrl.BattleCamera;
				}

				return null;
			}
		}

		/// <summary>
		/// -1 means not read yet; UpdateTargetSignOffset loads it once from the system settings.
		/// </summary>
		int FollowType=-1;


		Transform TraceTarget;
		public void SetTraceTarget(Transform target)
		{
			TraceTarget = target;
		}
		public void RemoveTraceTarget()
		{
			TraceTarget = null;
		}

		const string CameraRootName = "CameraRoot";

		GameObject CameraRoot;

		/// <summary>
		/// Direction and length of the camera's offset from its parent, taken once in Init.
		/// Distance changes keep the direction and rescale the length.
		/// </summary>
		Vector3 CameraLocalDir;

		float OriCameraLength;

		Camera MainCamera;
		Transform CameraTF;

		CameraCtrl CameraConfig;
		bool NearMode = false;

		const string ShakeGameObjectPath = "Scene/CameraShake";
		const string Shake_Idle_AnimName = "camera_zoom_light";
		Animator ShakeAnim;
		float ShakeStopTime;

		bool IsPullUp;
		float PullUp_MaxHeight;

		public override void Release()
		{
			base.Release();
			Cache.VCameraCtrlPool.Put(this);
		}

		public override void Update(float t)
		{
			if (CameraRoot == null || Entity == null || Entity.mTransform == null)
			{
				return;
			}

			var model = Entity.Model;

			if (model != null)
			{
				IsPullUp = model.IsPullUpCamera;
				PullUp_MaxHeight = model.PullUpCameraTotalHeight;

				if (model.IsPlayer())
				{
					var dead = model.IsDead;
					// On the frame the player comes back to life, the camera snaps instead of
					// easing and the rest of the update is skipped. The end of a rest round is
					// handled the same way.
					if (PlayerDead && !dead)
					{
						ChangePosToLogicPos(model);
						PlayerDead = dead;
						return;
					}

					PlayerDead = dead;

					var restRound = KernalCache.Instance.Scene.mGameMode.IsRestRound();
					if (IsRestRound && !restRound)
					{
						ChangePosToLogicPos(model);
						IsRestRound = restRound;
						return;
					}

					IsRestRound = restRound;
				}
			}

            // A nonzero bitmask freezes the root, and also the distance, the offset and the shake
            // countdown, until every follow bit is cleared.
            if (CameraConfig.CameraNotFollow > 0)
            {
                return;
            }

			if (TraceTarget != null)
			{
                Vector3 targetPosition = TraceTarget.position;
                // The trace target is kept no lower than the terrain height at its x and z, looked
                // up through the fixed-point height map.
                float posHight = (float)VMCache.Instance.CurScene.mMapHypsogramInfo.GetHeight(Fix.ToFix(targetPosition.x), Fix.ToFix(targetPosition.z));
                if (targetPosition.y < posHight)
                    targetPosition.y = posHight;
                CameraRoot.transform.position = targetPosition;
			}
			else
			{
                // The root keeps its x and z but takes the target's height at once, then moves 35%
                // of the remaining gap each frame. Example: root x 0 and target x 10 give 3.5,
                // then 5.75. The leftover lag is stored as mCameraOffset.
                Vector3 rootTargetFrontPos = Entity.mTransform.position;
                rootTargetFrontPos.y += CameraConfig.DeltaY;
                Vector3 finalPos = CameraRoot.transform.position;
                finalPos.y = rootTargetFrontPos.y;
                finalPos = Vector3.Lerp(finalPos, rootTargetFrontPos, 0.35f);
                VMCache.Instance.mCameraOffset = finalPos - rootTargetFrontPos;

				CameraRoot.transform.position = finalPos;
			}
            VMCache.Instance.CameraPos = CameraRoot.transform.position;
			
			UpdateCameraDistance(t);

            UpdateTargetSignOffset();

			ShakeTimeUpdate(t);
		}

		private void ChangePosToLogicPos(ViewEntityModel model)
		{
			// The model's logic position replaces x and z while the current view height is kept,
			// for both the entity and the root.
			var viewPos = Entity.mTransform.position;
			var height = viewPos.y;
			viewPos = model.Position;
			viewPos.y = height;
			Entity.mTransform.position = viewPos;
			CameraRoot.transform.position = viewPos;
		}

		void AttachAudioListenerToTarget()
		{
			if (null != CameraRoot)
			{
				if (null == CameraRoot.GetComponent<AudioListener>())
				{
					// The listener moves to CameraRoot and the main camera's own listener is
					// destroyed, so a single listener hears from the followed point.
					CameraRoot.AddComponent<AudioListener>();
				}

				AudioListener al = MainCamera.GetComponent<AudioListener>();
				if (null != al)
				{
					Object.DestroyImmediate(al);
				}
			}
		}

		void UpdateCameraDistance(float t)
		{
			NearMode = SimpleSingleton<DataManager>.Instance.GlobalData.CurIsNearMode;
			float wantDis;

			// Example: an original length of 10 with SpacingScale 1.5 wants 15 outside near mode,
			// plus the pull-up height when the camera is pulled up. At speed 24 and t = 0.02 the
			// camera moves 0.48 per frame and is clamped at the wanted distance.
			if (NearMode)
			{
				wantDis = OriCameraLength;
			}
			else
			{
				wantDis = OriCameraLength * CameraConfig.SpacingScale;
			}

			if (IsPullUp)
			{
				wantDis += PullUp_MaxHeight;
			}

			float oldDis = CameraTF.localPosition.magnitude;
			var moveDis = CameraDistanceChangeSpeed * t;

			if (wantDis < oldDis)
			{
				oldDis -= moveDis;
				oldDis = Mathf.Max(wantDis, oldDis);
			}
			else
			{
				oldDis += moveDis;
				oldDis = Mathf.Min(wantDis, oldDis);
			}

			CameraTF.localPosition = CameraLocalDir * oldDis;
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		protected override void Init()
		{
            SimpleSingleton<VMCache>.Instance.mCamCtrl = this;
            base.Init();

			int mode = VMCache.Instance.CurScene.mCurGameMode;

			Data.Values modeData = null;
			// Mirroring is on only when the mode's table row has Mirrored equal to 1 and the
			// player is not in team A; the root then turns 180 degrees around y.
			if (Data.map.ContainsKey(mode))
			{
				modeData = Data.map[mode];
			}
			if (modeData != null && modeData.Mirrored == 1)
			{
				GameConfig.SetMirroredCamera(!VMCache.Instance.GetMatchHeroInfoByUid(Entity.Uid).IsTeamA);
			}
			else
			{
				GameConfig.SetMirroredCamera(false);
			}

			CameraRoot = GameObject.Find(CameraRootName);

			MainCamera = Camera.main;
			CameraTF = MainCamera.transform;
			// Direction and length are captured before any reparenting, so they describe the
			// configured Spacing.
			CameraConfig = CameraTF.GetComponent<CameraCtrl>();
			CameraTF.localPosition = CameraConfig.Spacing;
			CameraTF.LookAt(CameraTF.parent);
			CameraLocalDir = CameraTF.localPosition.normalized;
			OriCameraLength = CameraTF.localPosition.magnitude;

			// InitTargetSignOffset runs before CreateShakeGameObject, and each inserts a node
			// under the camera's current parent. The chain ends as parent, TargetSignOffset,
			// CameraShake, camera, and the camera's local position is restored after each move.
			AttachAudioListenerToTarget();

            InitTargetSignOffset();

			CreateShakeGameObject();

			if (GameConfig.MirroredCamera)
			{
				CameraRoot.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			}
			else
			{
				CameraRoot.transform.rotation = Quaternion.identity;
			}

			IsPullUp = false;
		}

		public override void OnEventRecv(EventData ed)
		{
			base.OnEventRecv(ed);
			if (ed.Type == E_EventDataType.CameraShake)
			{
				var data = ed as CameraShakeData;
				// Shake events are ignored while the entity is dead.
				if (data != null && Entity != null && Entity.Model != null && !Entity.Model.IsDead)
				{
					PlayShake(data.ShakeID);
				}
			}
		}

		/// <summary>
		/// 获取镜头的位置
		/// </summary>
		public Vector3 GetLookAtPos()
		{
			return CameraRoot.transform.position;
		}

		/// <summary>
		/// 设置镜头的位置
		/// </summary>
		/// <param name="dtPos"></param>
		public void SetLookAtPos(Vector3 dtPos)
		{
			CameraRoot.transform.position = dtPos;
		}

        /// <summary>
        /// 设置摄像跟随状态  默认为跟随 
        /// </summary>
        /// <param name="follow"> true 跟随  false 不跟随 </param>
        /// <param name="followType"> 设置摄像机与目标跟随的类型 </param>
        public void SetCameraFollowTheLens(bool follow, CameraCtrl.CameraFollowType followType)
        {
            if (follow)
            {
                // Each follow type owns one bit; for example, type 2 uses bit value 4. Following
                // clears that bit, and not following sets it.
                CameraConfig.CameraNotFollow &= (byte)(~((1 << ((int)followType))));
            }
            else
            {
                CameraConfig.CameraNotFollow |= ((byte)(1 << ((int)followType)));
            }
        }

        /// <summary> 重置摄像机跟随状态为默认状态  默认为跟随 </summary>
        public void ResetCameraFollowStatus()
        {
            CameraConfig.CameraNotFollow = 0;
        }

		public Camera BattleCamera
		{
			get
			{
				return MainCamera;
			}
		}


		/// <summary>
		/// 创建镜头震动prefab
		/// </summary>
		public void CreateShakeGameObject()
		{
			var res = ResManager.Instance.Load(ShakeGameObjectPath);
			GameObject shakeGO = GameObject.Instantiate((GameObject)res.mMainAsset);

			Transform tmptf = CameraTF.parent;
			shakeGO.transform.SetParent(tmptf, false);

			Vector3 tmpPos = MainCamera.transform.localPosition;
			MainCamera.transform.SetParent(shakeGO.transform, true);
			MainCamera.transform.localPosition = tmpPos;

			ShakeAnim = shakeGO.GetComponent<Animator>();
		}

		public void PlayShake(int id)
		{
			// With the global shake setting off, every shake request is a no-op; an unknown id is
			// also ignored.
			if (!SimpleSingleton<DataManager>.Instance.GlobalData.CurIsShake)
				return;
			var animTable = TBL.X_CarmaAnimation.Data.map;
			if (animTable.ContainsKey(id))
			{
				var values = TBL.X_CarmaAnimation.Data.map[id];
				var animName = values.AnimName;

				if (ShakeAnim != null)
				{
					ShakeAnim.Play(animName);
				}

				// During from the table is the countdown that ShakeTimeUpdate uses to return to
				// the idle animation.
				ShakeStopTime = values.During;
			}
		}

		public void StopShake()
		{
			if (ShakeStopTime > 0)
			{
				ShakeStopTime = 0;
				if (ShakeAnim != null)
				{
					ShakeAnim.Play(Shake_Idle_AnimName);
				}
			}
		}

		public void ShakeTimeUpdate(float deltaTime)
		{
			if (ShakeStopTime > 0)
			{
				ShakeStopTime -= deltaTime;
				// The idle animation plays once, on the frame the countdown reaches zero or below.
				if (ShakeStopTime <= 0)
				{
					if (ShakeAnim != null)
					{
						ShakeAnim.Play(Shake_Idle_AnimName);
					}
				}
			}
		}

        #region  摄像机跟随

        /// <summary> 目标角度偏移 </summary>
        private Transform SignOffsetTF;
        float traceTime = 0.0f;
        float lerpTime = 0.0f;

        /// <summary> 设置摄像机跟随目标对象的偏移 </summary>
        void InitTargetSignOffset()
        {
            var tmptf = new GameObject("TargetSignOffset");
            SignOffsetTF = tmptf.transform;

            Transform parentTF = CameraTF.parent;
            SignOffsetTF.SetParent(parentTF, false);
            Vector3 tmpPos = MainCamera.transform.localPosition;
            MainCamera.transform.SetParent(SignOffsetTF, true);
            MainCamera.transform.localPosition = tmpPos;
        }

        /// <summary> 设置摄像机跟随目标对象的偏移 </summary>
        void UpdateTargetSignOffset()
        {
            // The setting is read only once. When it is absent, FollowType stays 0, which disables
            // the offset.
            if (FollowType < 0)
            {
                FollowType = 0;
                var model = SystemSetModel.ins();
                if (model != null)
                {
                    proto.PbSetting st = model.getSystemSetInfoByID(18);
                    if (st != null)
                    {
                        FollowType = (int)st.value;
                    }
                }
            }
            if (FollowType != 0)
            {
                // The delay counts only while the target sign is shown with a nonzero selection
                // type; otherwise it restarts from zero.
                if (NewTargetSign.Current.IsShow && NewTargetSign.Current.mCurSelectType != 0)
                {
                    traceTime += UnityEngine.Time.deltaTime;
                }
                else
                {
                    traceTime = 0.0f;
                }

                float expectOffset = 0.0f;
                float speed = CameraConfig.attenuationSpeed;
                if (traceTime >= CameraConfig.delayTime)
                {
                    expectOffset = CameraConfig.faceOffset;
                }
                else
                {
                    expectOffset = 0.0f;
                }

                lerpTime += UnityEngine.Time.deltaTime;
                // Work runs in fixed intervalTime steps, so the easing does not depend on frame
                // length. Example: an interval of 0.02 and a 0.05 frame give two steps and carry
                // 0.01. Each step lerps x and z by speed times interval toward faceOffset along
                // the sign's current rotation, and y stays 0.
                while (lerpTime > CameraConfig.intervalTime)
                {
                    lerpTime -= CameraConfig.intervalTime;

                    Vec3 tir = NewTargetSign.Current.CurrentRot * Vec3.forward * Fix.ToFix(expectOffset);
                    Vec3 newOffset = (Vec3)SignOffsetTF.localPosition;
                    LFixed t = Fix.ToFix(speed * CameraConfig.intervalTime);
                    float offsetx = (float)MathX.Lerp(newOffset.x, tir.x, t);
                    float offsetz = (float)MathX.Lerp(newOffset.z, tir.z, t);
                    SignOffsetTF.localPosition = new Vector3(offsetx, 0, offsetz);
                }
            }
            else
            {
                traceTime = 0.0f;
                lerpTime = 0.0f;
            }
        }

        #endregion

	}
}

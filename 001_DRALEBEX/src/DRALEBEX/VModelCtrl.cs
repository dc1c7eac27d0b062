/*
 * Keeps an entity's rendered model in step with its ViewEntityModel, checking once per frame. For
 * PAWN entities Update only applies the dynamic show/hide status. For other entities it also swaps
 * the displayed prefab when ResPath changes and switches a material effect by MaterialID. It then
 * adjusts shadow renderers, plays a hurt flash and drives a red warning effect. Each material
 * effect sets shader keywords and colours on the renderers of Entity.Desc, and CancelMaterial
 * undoes the previous one before a new one is applied. Most fields cache the last applied value so
 * work only happens on change, and Release clears them before returning the instance to
 * VModelMaterialCtrlPool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dalrador;

namespace DRALEBEX
{
	public class VModelCtrl : VComponent
	{
		/// <summary>
		/// Material id currently applied. SetMaterial compares against it to skip repeated work,
		/// and CancelMaterial puts it back to EMM_DEFAULT.
		/// </summary>
		private int m_materialID;
		/// <summary>
		/// Material id remembered at the last view swap. Update copies it from m_materialID after
		/// SetModelView reports a change, and ChangeModelView reapplies it on the new renderers.
		/// </summary>
		private int m_oldMaterialID;
		/// <summary>
		/// The entity's original GameObject, held while a substitute prefab is displayed. It is
		/// non-null only while a swap is active.
		/// </summary>
		private GameObject m_oldView;
		/// <summary>
		/// Resource id of the requested view. A value of 0 or below means the original model.
		/// </summary>
		private short m_resID;

		/// <summary>
		/// Last applied mask and status for the DynamicShow children. SetDynamicShowStatus returns
		/// early while both match the model.
		/// </summary>
		private int mDynamicShowStatusMask = 0;
		private int mDynamicShowStatus = 0;

		/// <summary>
		/// Shader float that ChangeShadowStatus writes on the cached shadow renderers.
		/// </summary>
		private const string PRO = "_Offset";
		private const string SHADOW_KEYWORD = "_SHADOW_ON";
		/// <summary>
		/// Last applied ShadowState. It starts at 0, so the first nonzero state from the model
		/// triggers an update.
		/// </summary>
		private byte mShadowState = 0;
		/// <summary>
		/// Built lazily from renderers that have a material whose name contains "shadow".
		/// ChangeModelView drops it so it is rebuilt from the new model's renderers.
		/// </summary>
		private List<Renderer> mShadowRenders;

		/// <summary>
		/// Counts down from HurtEffectTime (0.2 s) after a qualifying hit. Any value above zero
		/// means the flash is still running.
		/// </summary>
		private float mHurtEffectTimer = 0.0f;
		private float HurtEffectTime = 0.2f;
		private Color HurtEffectColor = Color.red;
		private const string HurtColor = "_HurtColor";

		protected override void Init()
		{
			base.Init();
			m_materialID = 0;
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		public override void OnEventRecv(EventData ed)
		{
			base.OnEventRecv(ed);

			switch (ed.Type)
			{
				// Only hurt events are handled here, after the base class has seen the event.
				case EventId.HurtEffect:
					StartHurtEffect((ed as HurtEffectData).AttackerID);
					break;
			}
		}

		public override void Update(float t)
		{
			// Nothing is done until a model is attached.
			if (Entity.Model == null)
				return;

			ViewEntityModel model = Entity.Model;
			if (Entity.EntityType == E_KernalEntityType.PAWN)
				SetDynamicShowStatus(model.DynamicShowStatus, model.DynamicShowStatusMask);
			else
			{
				// The view swap runs before SetMaterial. ChangeModelView first re-applies the
				// remembered id, and the current MaterialID is applied right after.
				bool changeView = SetModelView(model.ResPath);
				SetMaterial(model.MaterialID, model);

				SetDynamicShowStatus(model.DynamicShowStatus, model.DynamicShowStatusMask);
				ChangeShadowStatus();
				UpdateHurtEffect(t);
				UpdateRedWarningState(model);
				if (redEffectWarning != null)
				{
					redEffectWarning.UpdateHurtEffect(t);
				}
				// The id in force after this frame's swap becomes the one reapplied on the next
				// swap.
				if (changeView)
					m_oldMaterialID = m_materialID;
			}
		}

		void Log(string str)
		{
			if (Entity.Model.Uid != 0)
				return;
		}

		public override void Release()
		{
			// The effect is disabled before the flag is cleared, so a pooled instance never starts
			// with a live warning.
			if (mShowRedWarning)
				redEffectWarning.DisableEffect();
			mShowRedWarning = false;
			m_resID = 0;
			m_oldView = null;
			m_materialID = 0;
			m_oldMaterialID = 0;
			mDynamicShowStatus = 0;
			mDynamicShowStatusMask = 0;
			mShadowState = 0;
			mShadowRenders = null;
			mHurtEffectTimer = 0.0f;
			base.Release();
			Cache.VModelMaterialCtrlPool.Put(this);
		}

		public override void Reset()
		{
			base.Reset();
		}

		// 设置模型材质
		void SetMaterial(int materialID, ViewEntityModel model)
		{
			// Same id does nothing. Reapplying the same effect therefore needs CancelMaterial
			// (which resets to EMM_DEFAULT) first.
			if (m_materialID == materialID)
				return;

			// The previous effect's keywords are removed first so two effects never stack on one
			// material.
			CancelMaterial();

			m_materialID = materialID;
			switch (m_materialID)
			{
				case (int)EModelMaterial.EMM_SHADOW:
					// Teammates of the local player get a blue rim with _RIM_ON. Others get a red
					// rim colour but _RIM_ON off.
					if (Entity.Model.TeamId == Cache.ViewData.Player.Model.TeamId)
						SetYingMaterial(false, true, Color.blue);
					else
						SetYingMaterial(false, false, Color.red);
					break;
				case (int)EModelMaterial.EMM_SHADOW_BLIND:
					// Blind shadow turns texture colour off and rim on for both sides; only the
					// rim colour differs by team.
					if (Entity.Model.TeamId == Cache.ViewData.Player.Model.TeamId)
						SetYingMaterial(true, true, Color.blue);
					else
						SetYingMaterial(true, true, Color.red);
					break;
				case (int)EModelMaterial.EMM_FIGHT_FERNANDO:
					SetFernadoMaterial();
					break;
				case (int)EModelMaterial.EMM_FIGHT_GROGH:
					SetGroghMaterial();
					break;
				case (int)EModelMaterial.EMM_FIGHT_MOKOA:
					SetMokoaMaterial();
					break;
				case (int)EModelMaterial.EMM_FIGHT_ZHIN:
					SetZhinMaterial();
					break;
				case (int)EModelMaterial.EMM_FIGHT_DROGOZ:
					SetDrogozMaterial();
					break;
				case (int)EModelMaterial.EMM_FIGHT_Tyra:
					// ChangeModelView passes null here, and SetTyraMaterial then does nothing.
					SetTyraMaterial(model);
					break;
				case (int)EModelMaterial.EMM_FIGHT_GRAY:
					SetGrayEffectMaterial();
					break;
				case (int)EModelMaterial.EMM_FIGHT_GRAY_COLOR:
					SetGrayColorEffectMaterial();
					break;
				case (int)EModelMaterial.EMM_CLUB_TEXTURE:
					SetChangeTextureEffectMaterial(1);
					break;
				default:
					break;
			}
		}

		// 取消模型材质来消阴影
		void CancelMaterial()
		{
			// Only ids above EMM_DEFAULT have anything to undo. Whatever the case, the id is reset
			// to default afterwards.
			if (m_materialID > (int)EModelMaterial.EMM_DEFAULT)
			{
				switch (m_materialID)
				{
					case (int)EModelMaterial.EMM_SHADOW:
					case (int)EModelMaterial.EMM_SHADOW_BLIND:
						// Both shadow variants are undone the same way: texture colour and rim
						// keywords are turned off.
						SetYingMaterial(false, false, Color.red);
						break;
					case (int)EModelMaterial.EMM_FIGHT_FERNANDO:
						CancelFernadoMaterial();
						break;
					case (int)EModelMaterial.EMM_FIGHT_GROGH:
						CancelGroghMaterial();
						break;
					case (int)EModelMaterial.EMM_FIGHT_MOKOA:
						CancelMokoaMaterial();
						break;
					case (int)EModelMaterial.EMM_FIGHT_ZHIN:
						CancelZhinMaterial();
						break;
					case (int)EModelMaterial.EMM_FIGHT_DROGOZ:
						CancelDrogozMaterial();
						break;
					case (int)EModelMaterial.EMM_FIGHT_Tyra:
						CancelTyraMaterial();
						break;
					case (int)EModelMaterial.EMM_FIGHT_GRAY:
						CancelGrayEffectMaterial();
						break;
					case (int)EModelMaterial.EMM_FIGHT_GRAY_COLOR:
						CancelGrayColorEffectMaterial();
						break;
					case (int)EModelMaterial.EMM_CLUB_TEXTURE:
						CancelChangeTextureEffectMaterial();
						break;
					default:
						break;
				}
				m_materialID = (int)EModelMaterial.EMM_DEFAULT;
			}
		}

		//模拟颜色
		void SetYingMaterial(bool _tex_color_off, bool _rim_on, Color color)
		{
			// Renderer.material gives each renderer its own material instance, so keyword changes
			// affect this entity only.
			Renderer[] render = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, rsize = render.Length; i < rsize; i++)
			{
				Renderer r = render[i];
				r.ChangeColor("_RimColor", color);
				if (_tex_color_off)
					r.material.EnableKeyword("_TEX_COLOR_OFF");
				else
					r.material.DisableKeyword("_TEX_COLOR_OFF");
				if (_rim_on)
					r.material.EnableKeyword("_RIM_ON");
				else
					r.material.DisableKeyword("_RIM_ON");

			}
		}

		//设置弗纳伊多法术沾染材质
		void SetFernadoMaterial()
		{
			// Appends mMatEternal as one extra material slot on every renderer. For example, 2
			// slots become 3. Renderer.materials returns a copy, so the new array must be assigned
			// back.
			List<Renderer> renderList = Entity.Desc.GetRenderers();
			Material addMat = Entity.Desc.mMatEternal;
			if (addMat != null)
			{
				for (int i = 0, rsize = renderList.Count; i < rsize; i++)
				{
					Renderer r = renderList[i];
					//超级骚操作，反正用Instance出来的材质会变成隔空了
					Material[] materials = r.materials;
					Material[] allMaterials = new Material[materials.Length + 1];

					materials.CopyTo(allMaterials, 0);
					allMaterials[materials.Length] = addMat;

					r.enabled = false;
					r.materials = allMaterials;
					r.enabled = true;
				}
			}
		}
		//取消弗纳伊多法术沾染材质
		void CancelFernadoMaterial()
		{
			// Drops the last slot whatever material it holds, so it depends on SetFernadoMaterial
			// having appended exactly one. For example, 3 slots become 2.
			List<Renderer> renderList = Entity.Desc.GetRenderers();
			Material addMat = Entity.Desc.mMatEternal;
			if (addMat != null)
			{
				for (int i = 0, rsize = renderList.Count; i < rsize; i++)
				{
					Renderer r = renderList[i];
					//超级骚操作，反正用Instance出来的材质会变成隔空了
					Material[] materials = r.materials;
					Material[] allMaterials = new Material[materials.Length - 1];

					for (int j = 0; j < allMaterials.Length; j++)
					{
						allMaterials[j] = materials[j];
					}

					r.enabled = false;
					r.materials = allMaterials;
					r.enabled = true;
				}
			}
		}

		private void SetGroghMaterial()
		{
			// The model's serialisable colour is converted to a Unity Color for the rim.
			Serializable_Color SerColor = Entity.Model.MaterialColor;
			Color color = new Color(SerColor.r, SerColor.g, SerColor.b, SerColor.a);

			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.EnableKeyword("_RIM_ON");
				r.ChangeColor("_RimColor", color);

				mat.EnableKeyword("_TEX_COLOR_OFF");
				mat.DisableKeyword("_COLOR_ENEMY");
			}
		}

		void SetDrogozMaterial()
		{
			//血雀看来是一回事，所以统一到橙色处理,修正为橙色处理
			Color color = new Color32(255, 69, 0, 0);
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.EnableKeyword("_RIM_ON");
				r.ChangeColor("_RimColor", color);
				mat.DisableKeyword("_COLOR_ENEMY");
			}
		}

		void SetTyraMaterial(ViewEntityModel model)
		{
			// The colour starts as the player's orange and is replaced by blue for teammates or
			// red-orange for everyone else.
			if (model != null)
			{
				// 玩家对TYRA，自己队友对Tyra，敌人对Tyra
				Color color = new Color32(255, 169, 4, 0);
				if (model.IsPlayer())
				{
					color = new Color32(255, 169, 4, 0);
				}
				else if (model.IsMyTeamate())
				{
					color = new Color32(0, 69, 255, 0);
				}
				else
				{
					color = new Color32(255, 69, 0, 0);
				}

				Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
				for (int i = 0, size = rs.Length; i < size; i++)
				{
					Renderer r = rs[i];
					if (r == null)
						continue;

					Material mat = r.material;
					mat.EnableKeyword("_RIM_ON");
					r.ChangeColor("_RimColor", color);
					mat.DisableKeyword("_COLOR_ENEMY");
				}
			}
		}

		void SetZhinMaterial()
		{
			Color color = new Color32(9, 3, 0, 255);
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.EnableKeyword("_RIM_ON");
				r.ChangeColor("_RimColor", color);
				mat.EnableKeyword("_TEX_COLOR_OFF");
				mat.DisableKeyword("_COLOR_ENEMY");
			}
		}

		void SetGrayEffectMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.EnableKeyword("_GRAY_ON");
				mat.DisableKeyword("_RIM_ON");
			}
		}

		void SetGrayColorEffectMaterial()
		{
			Serializable_Color SerColor = Entity.Model.MaterialColor;
			Color color = new Color(SerColor.r, SerColor.g, SerColor.b, SerColor.a);
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				// Alpha is forced to 0 whatever MaterialColor carries.
				color.a = 0.0f;
				r.ChangeColor("_RimColor", color);
				Material mat = r.material;
				mat.EnableKeyword("_GRAY_ON");
				mat.EnableKeyword("_RIM_ON");
			}
		}

		void SetChangeTextureEffectMaterial(int index)
		{
			Serializable_Color SerColor = Entity.Model.MaterialColor;
			Color color = new Color(SerColor.r, SerColor.g, SerColor.b, SerColor.a);
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				color.a = 0.0f;
				r.ChangeColor("_RimColor", color);
				Material mat = r.material;
				mat.EnableKeyword("_GRAY_ON");
				mat.EnableKeyword("_RIM_ON");
				mat.EnableKeyword("_COLOR_ENEMY");

				// Texture slot 1 is loaded on first use, then bound to _OtherTex when available.
				if (DynamicTextureMgr.Instance.HasLoadTexture(1) == false)
				{
					DynamicTextureMgr.Instance.AddTexture(1);
				}
				Texture targetTexture = DynamicTextureMgr.Instance.GetTexture(1);
				if (targetTexture != null)
					mat.SetTexture("_OtherTex", targetTexture);
			}
		}
		// 取消法术魔卡材质
		void CancelMokoaMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				// Rim is turned off only on materials that expose _RimColor.
				if (mat.HasProperty("_RimColor"))
					mat.DisableKeyword("_RIM_ON");
			}

		}

		// 取消格罗格法术材质
		void CancelGroghMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.DisableKeyword("_RIM_ON");
				mat.DisableKeyword("_TEX_COLOR_OFF");
			}
		}

		// 取消真影法术材质
		void CancelZhinMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.DisableKeyword("_RIM_ON");
				mat.DisableKeyword("_TEX_COLOR_OFF");
			}
		}

		// 取消Drogoz法术材质
		void CancelDrogozMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.DisableKeyword("_RIM_ON");
			}
		}

		// 取消Tyra法术材质
		void CancelTyraMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.DisableKeyword("_RIM_ON");
			}
		}

		void CancelGrayEffectMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.DisableKeyword("_GRAY_ON");
				mat.DisableKeyword("_RIM_ON");
			}
		}

		void CancelGrayColorEffectMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.DisableKeyword("_GRAY_ON");
				mat.DisableKeyword("_RIM_ON");
			}
		}

		void CancelChangeTextureEffectMaterial()
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;
				mat.DisableKeyword("_GRAY_ON");
				mat.DisableKeyword("_RIM_ON");
				mat.DisableKeyword("_COLOR_ENEMY");
				mat.SetTexture("_OtherTex", null);
			}
		}

		void SetMokoaMaterial()
		{
			// Team match with the local player decides between the ally and enemy keyword sets.
			bool color1 = (SimpleSingleton<VMCache>.Instance.GetPlayer().Model.TeamId == Entity.Model.TeamId);

			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0, size = rs.Length; i < size; i++)
			{
				Renderer r = rs[i];
				if (r == null)
					continue;

				Material mat = r.material;

				if (color1)
				{
					mat.EnableKeyword("_RIM_ON");
					mat.DisableKeyword("_COLOR_ENEMY");
					mat.EnableKeyword("_RimColor");
					mat.DisableKeyword("_RimColorEnemy");
				}
				else
				{
					mat.EnableKeyword("_RIM_ON");
					mat.EnableKeyword("_COLOR_ENEMY");
					mat.EnableKeyword("_RimColorEnemy");
					mat.DisableKeyword("_RimColor");
				}
			}
		}

		private bool SetModelView(short resID)
		{
			// Returns false when the id is unchanged. Otherwise it returns true, even if no swap
			// happened because the prefab was missing or a substitute is already shown.
			if (m_resID == resID)
				return false;
			m_resID = resID;
			if (resID > 0)
			{
				// Example: going from 0 to 5 loads the prefab at IntToPath(5) from the VMCache
				// pool and keeps the original in m_oldView. Going from 5 to 7 leaves the current
				// substitute in place.
				if (m_oldView == null)
				{
					string path = StringExt.IntToPath(resID);
					GameObject prefab = SimpleSingleton<VMCache>.Instance.GetFromPool(path);
					if (prefab != null)
					{
						m_oldView = Entity.mGameObject;
						ChangeModelView(prefab);
					}
				}
			}
			else
			{
				if (m_oldView != null)
				{
					// Going back to an id of 0 or below restores the original and returns the
					// substitute to the pool.
					GameObject oldGO = Entity.mGameObject;
					ChangeModelView(m_oldView);
					SimpleSingleton<VMCache>.Instance.PutToPool(oldGO, false);
					m_oldView = null;
				}
			}
			return true;
		}

		void ChangeModelView(GameObject newView)
		{
			// Returns early when the view is already current or has no DescInfo; in those cases no
			// state changes.
			if (newView == Entity.mGameObject)
				return;

			DescInfo newDesc = DescInfo.GetDescInfo(newView);
			if (newDesc == null)
				return;

			// Effects are cancelled while Entity.Desc still points at the old renderers.
			CancelMaterial();
			Entity.mGameObject.SetActive2(false);
			// The new view takes the old view's parent, position and rotation, and the old view is
			// detached and hidden.
			UnityEngine.Transform oldParent = Entity.mTransform.parent;
			Entity.mTransform.parent = null;
			UnityEngine.Transform curTrans = newView.transform;
			curTrans.parent = oldParent;
			curTrans.position = Entity.mTransform.position;
			curTrans.rotation = Entity.mTransform.rotation;
			if (newDesc != null)
			{
				newDesc.GetRenderers();

				// 把新模型更换血条的父物体位置
				newDesc.mLifeBar = Entity.Desc.mLifeBar;

				// 把挂点传递下去
				DescInfo OriginDescInfo = Entity.Desc;
				if (OriginDescInfo != null)
				{
					OriginDescInfo.CopySubAttachPointsTo(newDesc);
				}
			}

			Animator curAnim = newView.GetComponent<Animator>();

			// Entity references switch to the new view here. From this point, Entity.Desc calls
			// return the new renderers.
			Entity.SetGameObject(newView);
			Entity.SetTransform(curTrans);
			Entity.SetDesc(newDesc);
			Entity.SetAnim(curAnim);

			// 替换动作
			if (Entity.mVAnimCtrl != null)
			{
				// The animation controller is rebound to the new Animator and forced to refresh
				// after activation.
				Entity.mVAnimCtrl.Init(newDesc, curAnim, false);
			}

			newView.SetActive2(true);
			Entity.mVisibleCtrl.OnChangeModel();
			if (Entity.mVAnimCtrl != null)
				Entity.mVAnimCtrl.ForceUpdateAct();

			if (Entity.mVCameraCtrl != null)
			{
				VCameraCtrl vc = Entity.mVCameraCtrl;
				vc.SetTraceTarget(Entity.mTransform);
			}

			// The shadow renderer cache belongs to the old model, so it is discarded and rebuilt
			// on the next shadow change.
			if (mShadowRenders != null)
			{
				mShadowRenders.Clear();
				mShadowRenders = null;
			}
			ResetHurtEffect(newView);

			SetMaterial(m_oldMaterialID, null);
		}

		void SetDynamicShowStatus(int dynamicShow, int mask)
		{
			// Bit i of mask selects whether DynamicShow[i] is controlled; bit i of dynamicShow set
			// hides it and clear shows it. Example: mask 0b101 with status 0b100 shows child 0,
			// leaves child 1 alone and hides child 2. C# masks the shift count to 5 bits, so
			// children past index 31 reuse the low bits.
			if (mDynamicShowStatus == dynamicShow && mDynamicShowStatusMask == mask)
				return;
			mDynamicShowStatus = dynamicShow;
			mDynamicShowStatusMask = mask;
			List<UnityEngine.Transform> showList = Entity.Desc.DynamicShow;
			if (showList == null)
				return;
			for (int i = 0, size = showList.Count; i < size; i++)
			{
				if ((mDynamicShowStatusMask & (1 << i)) == 0)
					continue;
				bool showOrHide = ((dynamicShow >> i) & 1) == 0;

				UnityEngine.Transform trans = showList[i];
				if (trans != null)
				{
					if (showOrHide == false && trans.gameObject.activeSelf == true)
					{
						// Before an active child is hidden, ResetHurtEffect clears the hurt colour
						// on every renderer of Entity.Desc.
						ResetHurtEffect(trans.gameObject);
					}
					trans.gameObject.SetActive2(showOrHide);
				}
			}

		}

		void ChangeShadowStatus()
		{
			ViewEntityModel m_model = Entity.Model;
			// Runs only when ShadowState changes.
			if (mShadowState != m_model.ShadowState)
			{
				mShadowState = m_model.ShadowState;

				if (mShadowRenders == null)
				{
					mShadowRenders = new List<Renderer>();

					List<Renderer> renderList = Entity.Desc.GetRenderers();
					for (int i = 0, size = renderList.Count; i < size; i++)
					{
						foreach (Material mat in renderList[i].materials)
						{
							if (mat.name.IndexOf("shadow") >= 0)
							{
								// A renderer with two matching materials is added twice.
								mShadowRenders.Add(renderList[i]);
							}
						}
					}
				}

				if (mShadowRenders != null)
				{
					for (int i = 0, size = mShadowRenders.Count; i < size; i++)
					{
						Renderer render = mShadowRenders[i];
						// _Offset is 0 for EMM_SHADOW and EMM_SHADOW_NO, and -100000 for
						// EMM_SHADOW_BLIND. Any other state leaves the value untouched.
						if (m_model.ShadowState == (byte)EModelMaterial.EMM_SHADOW)
						{
							render.ChangeFloat(PRO, 0);
						}
						else if (m_model.ShadowState == (byte)EModelMaterial.EMM_SHADOW_BLIND)
						{
							render.ChangeFloat(PRO, -100000);
						}
						else if (m_model.ShadowState == (byte)EModelMaterial.EMM_SHADOW_NO)
						{
							render.ChangeFloat(PRO, 0);
						}
					}
				}
			}
		}

		void ResetHurtEffect(GameObject go)
		{
			// Sets _HurtColor to black on all renderers of Entity.Desc, ending any flash.
			List<Renderer> renderList = Entity.Desc.GetRenderers();
			for (int i = 0; i < renderList.Count; ++i)
			{
				Renderer rd = renderList[i];
				if (null == rd)
					continue;

				rd.ChangeColor(HurtColor, Color.black);
			}
		}

		void StartHurtEffect(int attackerID)
		{
			int Puid = SimpleSingleton<VMCache>.Instance.ViewData.Player.Uid;
			// The flash starts only if this entity is the local player or the local player is the
			// attacker.
			if (Entity.Uid == Puid || attackerID == Puid)
			{
				mHurtEffectTimer = HurtEffectTime;
			}
		}

		void UpdateHurtEffect(float t)
		{
			if (mHurtEffectTimer > 0.0f)
			{
				// The timer is clamped at 0 so the final call writes value 0, which is black.
				if (mHurtEffectTimer > t)
					mHurtEffectTimer -= t;
				else
					mHurtEffectTimer = 0;

				// Triangle curve over the 0.2 s run. At timer 0.2 the value is 0, at 0.1 it is 1,
				// and at 0 it is 0 again. Example: after one 0.05 s step the timer is 0.15, giving
				// 1 - |1.5 - 1| = 0.5.
				SetHurtEffectValue(1.0f - Mathf.Abs(mHurtEffectTimer / HurtEffectTime * 2 - 1.0f));
			}
		}

		void SetHurtEffectValue(float value)
		{
			// Value 0 gives black (no tint) and value 1 gives full HurtEffectColor.
			Color finalColor = Color.Lerp(Color.black, HurtEffectColor, value);

			List<Renderer> renderList = Entity.Desc.GetRenderers();
			for (int i = 0, size = renderList.Count; i < size; i++)
			{
				Renderer rd = renderList[i];
				if (null == rd)
					continue;
				rd.ChangeColor(HurtColor, finalColor);
			}
		}

		// 设置Renderer的渲染顺序
		public void SetRenderQueue(int queue)
		{
			Renderer[] rs = Entity.Desc.GetRenderersExcludeShade();
			for (int i = 0; i < rs.Length; i++)
			{
				// Writing the queue on Renderer.material affects only this entity's material
				// instances.
				rs[i].material.renderQueue = queue;
			}
		}
		
		/// <summary>
		/// Created once per instance and kept across pool reuse.
		/// </summary>
		private RedEffect redEffectWarning = new RedEffect();
		bool mShowRedWarning = false;
		private void UpdateRedWarningState(ViewEntityModel model)
		{
			// The effect is enabled once on entering warning and disabled once on leaving. A null
			// UiInfo leaves it as it is.
			if (model.UiInfo != null)
			{
				//是否开启危险警报闪烁效果
				if (model.UiInfo.IsInRedEffectWarning)
				{
					if (mShowRedWarning == false)
					{
						mShowRedWarning = true;
						redEffectWarning.EnableEffect(Entity);
					}
				}
				else if (mShowRedWarning == true)
				{
					mShowRedWarning = false;
					redEffectWarning.DisableEffect();
				}
			}
		}
	}
}

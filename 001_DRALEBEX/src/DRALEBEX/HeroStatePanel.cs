/*
 * Shows a debug readout of one chosen battle entity's facing and animation angles, its buffs and
 * its skill states. GetEntityList builds a filtered list of view entities with the local player
 * placed first. InitDropDown turns that list into coloured option labels. UpdateInfo rebuilds the
 * list on each late battle-timer tick and picks the entry at the dropdown's selected index, so the
 * dropdown options and the readout depend on the same ordering. A separate static table maps
 * integer hashes to names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class HeroStatePanel : BasePanelAdapter
	{
		/// <summary> 实体数据源 </summary>
		private List<ViewEntity> mEntityList = new List<ViewEntity>();

		/// <summary> 显示BuffID </summary>
		private List<int> mBuffList = new List<int>();

		/// <summary> 组件容器 </summary>
		private Dropdown mDropDown;

		/// <summary> 监听 </summary>
		private Func<float, bool> mOnUpdate;

		/// <summary> 消息栏 </summary>
		private Text msgTxt;

		/// <summary> 游戏战斗视图数据 </summary>
		private GameViewData mViewData;

		/// <summary> 本面板是否已经释放了 </summary>
		private bool mDisposed;

		public HeroStatePanel()
		{
			SetPanelPrefabPath(UIPanelPrefabPathConfig.HERO_STATE_PANEL_PATH);
			// Stored once so that registration in InitEvent and removal in OnDestroy and Dispose
			// use the same delegate object.
			mOnUpdate = OnUpdate;
		}

		/// <summary>
		/// 初始化
		/// </summary>
		public override void Init()
		{
			mDropDown = m_go.GetChildUIScript<Dropdown>("Content/Dropdown");
			msgTxt = m_go.GetChildUIScript<Text>("Content/ScrollView/List/Text");
			// The view data is taken once from the VMCache singleton and reused by every later
			// call.
			mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
			// The options must exist before UpdateInfo reads the dropdown's selected index.
			InitDropDown();
			UpdateInfo();
		}

		/// <summary>
		/// 初始化DropDown容器
		/// </summary>
		private void InitDropDown()
		{
			List<ViewEntity> entities = GetEntityList();
			// Entities that share the player's team id are labelled as allies in green, and all
			// others as enemies in red; each label carries the hero name from the hero table and
			// the entity's Uid.
			var teamId = mViewData.Player.Model.TeamId;
			List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
			for (int i = 0; i < entities.Count; i++)
			{
				var entity = entities[i];

				Dropdown.OptionData d = new Dropdown.OptionData();
				var eModel = entity.Model;
				var col = string.Empty;

				if (eModel.TeamId == teamId)
				{
					col = "<color='#008B00'>(我方){0}(ID:{1})</color>";
				}
				else
				{
					col = "<color='#FF0000'>(敌方){0}(ID:{1})</color>";
				}

				TBL.X_Hero.Data.Values values = TBL.X_Hero.Data.map[eModel.UiInfo.HeroId];
				d.text = string.Format(col, values.hero_name, eModel.Uid);
				options.Add(d);
			}
			mDropDown.options = options;
		}

		/// <summary>
		/// 过滤
		/// </summary>
		/// <param name="en"></param>
		/// <returns></returns>
		private bool FilterEntity(ViewEntity en)
		{
			int entityType = en.EntityType;
			// Returns true for the listed entity type numbers, and GetEntityList skips those
			// entities, so only other types reach the dropdown.
			switch (entityType)
			{
				case 2:
				case 4:
				case 5:
				case 7:
				case 8:
				case 9:
				case 10:
				case 12:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// 初始化按钮
		/// </summary>
		public override void InitEvent()
		{
			SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(mOnUpdate);
		}

		/// <summary>
		/// 释放
		/// </summary>
		public override void OnDestroy()
		{
			// Removes the tick handler when the panel object is destroyed; Dispose removes it as
			// well, but only when a BattleTimer instance exists.
			BattleTimer.TryRemoveLateTimerHandler(mOnUpdate);
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		private bool OnUpdate(float t)
		{
			UpdateInfo();
			return false;
		}

		/// <summary>
		/// 更新界面上的信息
		/// </summary>
		private void UpdateInfo()
		{
			var playerUid = mViewData.Player.Model.Uid;
			// The dropdown index selects from a list rebuilt at this moment; an index past its end
			// shows the placeholder text instead.
			int index = mDropDown.value;
			List<ViewEntity> entities = GetEntityList();
			if (entities.Count > index)
			{
				ViewEntity entity = entities[index];
				ViewEntityModel model = entity.Model;
				VAnimCtrl animCtrl = entity.mVAnimCtrl;
				HeroUiInfo info = model.UiInfo;

				TBL.X_Hero.Data.Values values = TBL.X_Hero.Data.map[info.HeroId];
				string stateText = "-----------BaseInfos-----------";
				stateText += "\nHeroName: " + values.hero_name;
				stateText += "\nHeroFiring: " + model.AngleInfo.Firing;
				stateText += "\nMoving: " + model.AngleInfo.Moving;
				stateText += "\nUpAct: " + animCtrl.mUpAct;
				stateText += "\nLowAct: " + animCtrl.mLowAct;
				stateText += "\nUpAngle: " + animCtrl.UpAngle;
				stateText += "\nLowAngle: " + animCtrl.LowAngle;
				stateText += "\nEntityAngle: " + animCtrl.EntityAngle;
				stateText += "\nFireAngle: " + model.AngleInfo.FireAngle;
				stateText += "\nMoveAngle: " + model.AngleInfo.MoveAngle;
				stateText += "\n";

				//如果能选不是玩家对象，则优先显示Buff信息
				if (entity.Model.Uid != playerUid)
				{
					stateText += "\n-----------BuffList-----------";
					var l = entity.Model.UiInfo.BuffList;
					foreach (var id in l)
					{
						stateText += "\n" + id;
					}
					stateText += "\n";
				}

				stateText += "\n-----------SkillInfos-----------";

				List<VSkillInfo> skills = info.SkillsInfo;
				foreach (VSkillInfo skillInfo in skills)
				{
					var skillId = skillInfo.SkillID;
					TBL.X_Skill.Data.Values skillValues = TBL.X_Skill.Data.map[skillId];
					stateText += "\nSkillName：" + skillValues.name;
					stateText += "\nCd：" + skillInfo.CDPercent;
					stateText += "\nEnabled：" + skillInfo.SkillEnabled;
					stateText += "\nGrayMode：" + skillInfo.GrayMode;
					stateText += "\nFiring：" + skillInfo.Firing;
					stateText += "\nFireStateUI：" + skillInfo.FireStateUI;
					stateText += "\nSettingDir：" + skillInfo.SettingDir;
					stateText += "\nShowBorder：" + skillInfo.ShowBorder;
					stateText += "\nUseMark：" + skillInfo.UseMark;
					stateText += "\n";

					// The text is assigned after each skill is appended, so the last assignment
					// holds the whole readout.
					msgTxt.text = stateText;
				}
			}
			else
			{
				msgTxt.text = "无";
			}
		}

		/// <summary>
		/// 获取实体容器
		/// </summary>
		/// <returns></returns>
		private List<ViewEntity> GetEntityList()
		{
			// The same list instance is cleared and refilled on every call, so a caller must not
			// keep the returned list across calls.
			mEntityList.Clear();
			var playerUid = mViewData.Player.Model.Uid;
			XList<KeyValuePair<int, ViewEntity>> viewEntities = mViewData.mViewEntities.GetList();
			for (int i = 0; i < viewEntities.Count; i++)
			{
				ViewEntity viewEntity = viewEntities[i].Value;
				if (viewEntity != null && viewEntity.Model != null)
				{
					if (FilterEntity(viewEntity))
					{
						continue;
					}

					// The player is inserted at index 0, and the other entities keep the order in
					// which mViewEntities returns them.
					if (viewEntity.Model.Uid == playerUid)
					{
						mEntityList.Insert(0, viewEntity);
					}
					else
					{
						mEntityList.Add(viewEntity);
					}
				}
			}
			return mEntityList;
		}

		/// <summary>
		/// 释放
		/// </summary>
		public override void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			base.Dispose();
			if (SimpleSingleton<BattleTimer>.HasInstance())
			{
				BattleTimer.TryRemoveLateTimerHandler(mOnUpdate);
			}
			mDropDown = mDropDown.TryDispose();
			mOnUpdate = mOnUpdate.TryDispose();
			msgTxt = msgTxt.TryDispose();
			mBuffList = mBuffList.TryDispose();
			// The entity list is dropped rather than disposed.
			mEntityList = null;
		}


		/// <summary>
		/// Created on the first AddNameHash call; adding the same hash again overwrites the earlier
		/// name.
		/// </summary>
		static Dictionary<int,string> mNameHashDic;
		public static void AddNameHash(int hash, string name)
		{
			if (mNameHashDic == null)
			{
				mNameHashDic = new Dictionary<int, string>();
			}
			mNameHashDic[hash] = name;
		}

		public static string GetNameByHash(int hash)
		{
			// An unknown hash, or a table that has not been created yet, yields an empty string.
			if (mNameHashDic != null && mNameHashDic.ContainsKey(hash))
			{
				return mNameHashDic[hash];
			}
			return string.Empty;
		}
	}

}

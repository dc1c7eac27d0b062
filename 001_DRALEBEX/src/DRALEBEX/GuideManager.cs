/*
 * Drives the game's tutorial guides in three kinds, each built from rows of the guide table
 * grouped by group_id. Forced guides step through one group at a time. Weak guides run per group
 * until a configured repeat count is reached. Trigger guides start on a single event. InitGuide
 * restores progress from the server, loads the panel-name list from a persistent file, registers
 * panel open/close listeners, and then starts the forced and weak guides. Opening a listed panel
 * pauses the forced guide, and it resumes once none is still open. Clear resets this state on
 * logout so InitGuide can run again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using proto;
using Prime31;
using UnityEngine;
using Values = TBL.X_NewGuide.Data.Values;

namespace DRALEBEX
{
	// 引导管理
	public class GuideManager : SimpleSingleton<GuideManager>
	{
		// bytes 配置文件名
		public const string ROLE_INFO_DATA_FILE = "GuideInitData.bytes";

		// 是否已初始化
		public bool IsInited;
		// 是否正处于第一比赛引导
		public bool IsInFirstGuide;
		// 是否处于战斗引导中
		public bool IsInBattleGuide;

		// 已完成强引导id
		public int GuideId = 1;
		// 服务器记录的强制引导ID
		public int ServerGuideId = 1;
		// 当前强引导子id
		public int SubIndex = -1;

		// 内部变量，记录引导任务类型
		public enum Guide_Type
		{
			/// <summary>
			/// Values match the guide_type column of each config row; InitConfigs drops rows with
			/// any other value.
			/// </summary>
			FORCE_GUIDE = 0,
			WEAK_GUIDE = 1,
			TRIGGER_GUIDE = 2,
		}

		// 引导id
		private int mTriggerGuideBegin;
		// 引导id
		private int mTriggerGuideEnd;
		// 是否可拖拽普攻（新手引导用） true可拖拽 false不可拖拽
		public bool IsCanDragPuGong = true;
		// 是否可以从第一步开始，用于半途返回引导流程再进1次1V1
		public bool IsBeginFromFirstGuide;
		// 当前强引导观察对象
		private IGuideObserve mCurGuide;
		// 强制引导列表
		private XDictionary<int, List<Values>> mGuideList;
		// 当前强制引导组
		private List<Values> mCurGuideGroup;
		
		// 弱引导观察组
		private XDictionary<int, List<Values>> mEveryGroupWeakGuideList = new XDictionary<int, List<Values>>();
		// 当前弱引导观察组
		private XDictionary<int, IGuideObserve> mCurWeakGuides = new XDictionary<int, IGuideObserve>();
		// 记录每组弱引导已完成次数
		protected XDictionary<int, int> mEveryGroupWeakGuideCountDic = new XDictionary<int, int> ();

		// 记录当前组引导状态
		public XDictionary <int, int> mSubDic;

		// 触发引导
		private XDictionary<int, List<Values>> mEveryGroupTriggerGuideList = new XDictionary<int, List<Values>> ();
		// 当前触发引导组
		private XDictionary<int, IGuideObserve> mCurTriggerGuides = new XDictionary<int, IGuideObserve> ();
		
		// 排练数据
		private HashSet<string> BreakPanels = new HashSet<string> ();
		/// <summary>
		/// Read by InitBlackList, one panel name per line, from the persistent data directory.
		/// </summary>
		private static string BlackPanelsPath = string.Concat(DirTool.PersistantPath, "/BreakGuidePanels.bytes");
		// 是否因排列停止的引导
		private bool isPaiLian;
		
		// 新手引导是否开启
		private bool mIsUseGuide = true;

		#region 初始化

		// 创建观察者类型
		private void InitConfigs()
		{
			// mGuideList doubles as the loaded flag: once built, later InitGuide calls reuse all
			// three lists, so no row is ever added twice.
			if (mGuideList != null)
			{
				return;
			}

			mGuideList = new XDictionary<int, List<Values>>();
			// Rows are appended in table order, so a step index is the row's position within its
			// group and type; e.g. forced rows of group 3 at table positions 5, 9 and 12 become
			// steps 0, 1 and 2.
			for (int i = 0; i < TBL.X_NewGuide.Data.list.Count; i++)
			{
				Values value = TBL.X_NewGuide.Data.list[i];
				switch ((Guide_Type)value.guide_type)
				{
					case Guide_Type.FORCE_GUIDE:
						List<Values> dataList;
						if (mGuideList.ContainsKey(value.group_id))
						{
							dataList = mGuideList[value.group_id];
						}
						else
						{
							dataList = new List<Values>();
							mGuideList[value.group_id] = dataList;
						}
						
						dataList.Add(value);
						break;
					case Guide_Type.WEAK_GUIDE:
						if (mEveryGroupWeakGuideList != null)
						{
							List<Values> newDataList;
							if (mEveryGroupWeakGuideList.ContainsKey(value.group_id))
							{
								newDataList = mEveryGroupWeakGuideList[value.group_id];
							}
							else
							{
								newDataList = new List<Values>();
								mEveryGroupWeakGuideList[value.group_id] = newDataList;
							}

							newDataList.Add(value);
						}
						break;
					case Guide_Type.TRIGGER_GUIDE:
						if (mEveryGroupTriggerGuideList != null)
						{
							List<Values> newDataList;
							if (mEveryGroupTriggerGuideList.ContainsKey(value.group_id))
							{
								newDataList = mEveryGroupTriggerGuideList[value.group_id];
							}
							else
							{
								newDataList = new List<Values>();
								mEveryGroupTriggerGuideList[value.group_id] = newDataList;
							}

							newDataList.Add(value);
						}
						break;
				}
			}
		}

		// 初始化引导名单数据
		private void InitBlackList()
		{
			// A missing file leaves the set unchanged; names are only added, never removed, and
			// lines rejected by StringExt.Filled or already present are skipped.
			if (File.Exists(BlackPanelsPath))
			{
				string[] arr = File.ReadAllLines(BlackPanelsPath);
				for (int i = 0; i < arr.Length; i++)
				{
					string key = arr[i];
					if (StringExt.Filled(key) && !BreakPanels.Contains(key))
					{
						BreakPanels.Add(key);
					}
				}
			}
		}
		
		// 玩家退出游戏
		public void Clear()
		{
			// StopGuide runs while GuideId still holds the old group, so the sub-step is saved to
			// PlayerPrefs before GuideId is reset to 1.
			StopGuide();
			RemoveEvents();
			IsInited = false;
			GuideId = 1;
			ServerGuideId = 1;
			SubIndex = -1;
		}

		#endregion

		#region 引导主流程
		 
		// 初始化引导展示对象(新进游戏引导包含玩家登录信息需要无法发送网络消息)
		public void InitGuide(int guideId, List<PbRoleNoviceWeakGuideData> weakGuideDatas)
		{
			// A guideId of -1 turns IsUseGuide off, which also stops any running forced step, and
			// the rest of the method is skipped.
			IsInited = true;
			GuideId = guideId;
			ServerGuideId = guideId;
			IsUseGuide = GuideId != -1;
			
			if (mIsUseGuide)
			{
				// 1 代表是第一次登录
				if (GuideId == 1)
				{
					IsInFirstGuide = true;
				}

				InitConfigs();
				// 还原弱引导记录
				mEveryGroupWeakGuideCountDic.Clear();
				if (weakGuideDatas != null)
				{
					if (weakGuideDatas.Count > 0)
					{
						for (int i = 0; i < weakGuideDatas.Count; i++)
						{
							// A repeated group_id overwrites the earlier entry, so the last one
							// wins; groups absent from the list get no count entry.
							mEveryGroupWeakGuideCountDic[weakGuideDatas[i].group_id] = weakGuideDatas[i].value;
						}
					}
					else
					{
						// An empty server list means no weak guide has run yet. Every configured
						// weak guide group starts with a zero count.
						for (int i = 0, union = mEveryGroupWeakGuideList.GetList().Count; i < union; i++)
						{
							var cfg = mEveryGroupWeakGuideList.GetList()[i];
							mEveryGroupWeakGuideCountDic.Add (cfg.Key, 0);
						}
					}
				}
				
				InitBlackList();
				
				// These listeners are removed again only through RemoveEvents in Clear.
				InitEvents();
				
				StartGuide();
				CheckWeakGuide();
			}
		}
		
		// 注册事件监听
		private void InitEvents()
		{
			// The two C# panel events carry a BasePanel in e.param and the two Lua events carry
			// the panel name as a string, which is how each handler reads it.
			PanelEvents.notifier.Regist("OPEN_UI_PANEL", OnOpenPanel);
			PanelEvents.notifier.Regist("PANEL_CLOSE_NOTIFY", OpClosePanel);
			PanelEvents.notifier.Regist("LUA_PANEL_OPEN", OnOpenLuaPanel);
			PanelEvents.notifier.Regist("LUA_PANEL_CLOSE", OnCloseLuaPanel);
		}

		// 移除事件监听
		private void RemoveEvents()
		{
			PanelEvents.notifier.Remove("OPEN_UI_PANEL", OnOpenPanel);
			PanelEvents.notifier.Remove("PANEL_CLOSE_NOTIFY", OpClosePanel);
			PanelEvents.notifier.Remove("LUA_PANEL_OPEN", OnOpenLuaPanel);
			PanelEvents.notifier.Remove("LUA_PANEL_CLOSE", OnCloseLuaPanel);
		}
		
		/// <summary>
		/// Opening a listed panel stops the forced step and sets isPaiLian so RestartGuide will not
		/// resume it. A step with ignore_break 1 keeps running and returns before RefreshGuide. Any
		/// other panel only runs RefreshGuide.
		/// </summary>
		private void OnOpenPanel(ref EventArguments e)
		{
			BasePanel panel = e.param as BasePanel;
			var panelName = panel.GetPanelName();
			if (BreakPanels.Contains(panelName))
			{
				if (mCurGuide != null)
				{
					// 忽略打开、关闭界面打断
					Values curGuideData = mCurGuide.GetConfig();
					if (curGuideData != null && curGuideData.ignore_break == 1)
					{
						return;
					}
				}
				isPaiLian = true;
				StopGuide();
			}
			
			RefreshGuide();
		}
		
		/// <summary>
		/// The forced guide resumes only when CheckHasBreakPanel reports no listed panel open; e.g.
		/// if B is still reported open after A closes, isPaiLian stays true and the guide waits.
		/// </summary>
		private void OpClosePanel(ref EventArguments e)
		{
			BasePanel panel = e.param as BasePanel;
			var panelName = panel.GetPanelName();
			if (BreakPanels.Contains(panelName))
			{
				if (mCurGuide != null)
				{
					// 忽略打开、关闭界面打断
					Values curGuideData = mCurGuide.GetConfig();
					if (curGuideData != null && curGuideData.ignore_break == 1)
					{
						return;
					}
				}
				if (!CheckHasBreakPanel())
				{
					isPaiLian = false;
					RestartGuide();
				}
			}
			
			RefreshGuide();
		}

		/// <summary>
		/// Every weak group still in mSubDic whose count is below the times of its current step
		/// goes back to step 0. A group past step 0 gets a fresh step-0 observer, stored before the
		/// old one ends and then started. A group already at step 0 is started again. Groups with
		/// no count entry are skipped.
		/// </summary>
		private void RefreshGuide()
		{
			if (mSubDic != null && mSubDic.Count > 0)
			{
				for (int i = 0, union =mSubDic.GetList().Count; i < union; i++)
				{
					var value = mSubDic.GetList()[i];
					if (mEveryGroupWeakGuideCountDic.ContainsKey(value.Key))
					{
						if (mEveryGroupWeakGuideList.ContainsKey(value.Key))
						{
							if (mEveryGroupWeakGuideCountDic[value.Key] <
							    mEveryGroupWeakGuideList[value.Key][value.Value].times)
							{
								if (mSubDic[value.Key] != 0)
								{
									var weakGuideObserve = CreateWeakGuideObserve(value.Key, 0);
									var oriObserve = mCurWeakGuides[value.Key];
									mCurWeakGuides[value.Key] = weakGuideObserve;
									mSubDic[value.Key] = 0;
									oriObserve.EndGuide (true);
									weakGuideObserve.StartGuide ();
								}
								else
								{
									var observe = mCurWeakGuides[value.Key];
									observe.StartGuide();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pause rule as OnOpenPanel for Lua panels, but without the RefreshGuide call.
		/// </summary>
		private void OnOpenLuaPanel(ref EventArguments e)
		{
			string panelName = e.param as string;
			if (BreakPanels.Contains(panelName))
			{
				if (mCurGuide != null)
				{
					// 忽略打开、关闭界面打断
					Values curGuideData = mCurGuide.GetConfig();
					if (curGuideData != null && curGuideData.ignore_break == 1)
					{
						return;
					}
				}
				isPaiLian = true;
				StopGuide();
			}
		}
		
		private void OnCloseLuaPanel(ref EventArguments e)
		{
			string panelName = e.param as string;
			if (BreakPanels.Contains(panelName))
			{
				if (mCurGuide != null)
				{
					// 忽略打开、关闭界面打断
					Values curGuideData = mCurGuide.GetConfig();
					if (curGuideData != null && curGuideData.ignore_break == 1)
					{
						return;
					}
				}
				if (!CheckHasBreakPanel())
				{
					isPaiLian = false;
					RestartGuide();
				}
			}
		}
		
		// 检查是否还有排练界面打开
		private bool CheckHasBreakPanel()
		{
			// True as soon as UIPanelManager reports any listed name open; false when the set is
			// empty.
			foreach (var panel in BreakPanels)
			{
				if (UIPanelManager.IsOpen(panel))
				{
					return true;
				}
			}
			return false;
		}
		
		// 引导是否启动 外部控制开启引导
		public bool IsUseGuide
		{
			get
			{
				return mIsUseGuide;
			}
			// Turning the flag off stops and drops the current forced step; turning it on starts
			// nothing, so StartGuide must follow.
			set
			{
				mIsUseGuide = value;
				if (!mIsUseGuide)
				{
					StopGuide();
					mCurGuide = null;
				}
			}
		}
		
		// 开始引导
		public void StartGuide()
		{
			if (mIsUseGuide)
			{
				// The running step is stopped first, which may save its SubIndex. TryGetValue sets
				// mCurGuideGroup to null when no group matches GuideId, and that switches guides
				// off. Progress is sent to the server at the end either way.
				StopGuide();
				mGuideList.TryGetValue(GuideId, out mCurGuideGroup);
				if (mCurGuideGroup != null)
				{
					SubIndex = 0;
					// From group 3 on, the saved sub-step resumes the group; e.g. a saved 4 in a
					// 6-step group restarts at step 4, while a saved value at or past the group
					// size starts nothing.
					if (PlayerPrefs.HasKey(VMConfig.GuideSubKey) && GuideId >= 3)
					{
						SubIndex = PlayerPrefs.GetInt(VMConfig.GuideSubKey);
					}
					if (SubIndex < mCurGuideGroup.Count)
					{
						mCurGuide = CreateGuideObserve(SubIndex);
						if (mCurGuide != null)
						{
							mCurGuide.StartGuide();
						}
						else
						{
							IsUseGuide = false;
						}
					}
				}
				else
				{
					IsUseGuide = false;
				}
				// 发送引导初始化
				SendGuideIdToServer(GuideId);
			}
		}

		// 检查触发引导
		public void CheckTriggerGuide()
		{
			// The range is read from constants on each call, and the listener is registered only
			// when GuideId lies inside it and VMConfig.GuideMode is on.
			mTriggerGuideBegin = E_ConstantValue.GetIntValue(E_ConstantValue.GUIDE_TRIGGER_BEGIN);
			mTriggerGuideEnd = E_ConstantValue.GetIntValue(E_ConstantValue.GUIDE_TRIGGER_END);
			if (GuideId >= mTriggerGuideBegin && GuideId <= mTriggerGuideEnd && VMConfig.GuideMode)
			{					
				PanelEvents.notifier.Regist("GUIDE_TRIGGER", OnTriggerTouch);
			}
		}

		private void OnTriggerTouch(ref EventArguments e)
		{
			// The listener removes itself first, so one registration starts the trigger guides
			// once, giving every trigger group a step-0 observer.
			PanelEvents.notifier.Remove("GUIDE_TRIGGER", OnTriggerTouch);
			for (int i = 0; i < mEveryGroupTriggerGuideList.GetList().Count; i++)
			{
				var item = mEveryGroupTriggerGuideList.GetList()[i];
				IGuideObserve observe = CreateTriggerGuideObserve(item.Key, 0);
				mCurTriggerGuides.Add(item.Key, observe);
				if (mEveryGroupTriggerGuideList.ContainsKey(item.Key))
				{
					observe.StartGuide();
				}
			}
		}
		
		// 检查弱引导
		private void CheckWeakGuide()
		{
			// Runs only while mSubDic is null, so weak guides are set up once and later calls do
			// nothing.
			if (mSubDic == null)
			{
				mSubDic = new XDictionary<int, int>();
				for (int j = 0, union = mEveryGroupWeakGuideList.GetList().Count; j < union; j++)
				{
					mSubDic.Add(mEveryGroupWeakGuideList.GetList()[j].Key, 0);
				}
				int i = 0;
				// A manual index is used because finished groups are removed, shifting the next
				// entry into position i, and continue skips the increment; e.g. with groups [10,
				// 20] and group 10 already at its times, 10 is removed and 20 is checked next at
				// index 0.
				while (i < mSubDic.GetList().Count)
				{
					var value = mSubDic.GetList()[i];

					IGuideObserve observe = CreateWeakGuideObserve(value.Key, value.Value);
					mCurWeakGuides.Add(value.Key, observe);
					// 如果当前次数未达到配置次数则开始引导，否则移除该组
					if (mEveryGroupWeakGuideCountDic.ContainsKey(value.Key))
					{
						// value.Value is 0 for every group here, so times comes from the group's
						// first row.
						if (mEveryGroupWeakGuideCountDic[value.Key] < mEveryGroupWeakGuideList[value.Key][value.Value].times)
						{
							observe.StartGuide();
						}
						else
						{
							mCurWeakGuides.Remove(value.Key);
							mSubDic.Remove(value.Key);
							continue;
						}
					}
					i++;
				}
			}
		}
		
		// 关闭引导
		public void StopGuide()
		{
			// Saves SubIndex for group 3 and later, ends an unfinished step as not completed, then
			// disposes it; without a current step nothing happens.
			if (mCurGuide != null)
			{
				if (GuideId >= 3)
				{
					PlayerPrefs.SetInt(VMConfig.GuideSubKey, SubIndex);	
				}
				if (!mCurGuide.IsEnd())
				{
					mCurGuide.EndGuide(false);
				}
				mCurGuide.Dispose();
				mCurGuide = null;
			}
		}
		
		// 强引导重新开始
		public void RestartGuide()
		{
			// If local progress differs from what was last sent, it rolls back to that group at
			// step 0; e.g. GuideId 2 with ServerGuideId 1 restarts group 1. The restart waits
			// while a listed-panel pause is active.
			if (GuideId != ServerGuideId)
			{
				GuideId = ServerGuideId;
				SubIndex = 0;
			}
			if (!isPaiLian)
			{
				StartGuide();
			}
		}

		// 强引导进行下一步
		public void DoNextGuide()
		{
			// The current step ends as completed, then SubIndex advances. Past the last step, it
			// moves to step 0 of group GuideId+1. If that group is missing, mCurGuideGroup becomes
			// null, CreateGuideObserve returns null and guides switch off. E.g. a 3-step group at
			// SubIndex 2 moves to the next group.
			if (mCurGuide != null)
			{
				if (!mCurGuide.IsEnd())
				{
					mCurGuide.EndGuide(true);
				}
				mCurGuide.Dispose();
				mCurGuide = null;
			}
			
			if (mIsUseGuide && mCurGuideGroup != null)
			{
				SubIndex++;
				if (SubIndex >= mCurGuideGroup.Count)
				{
					GuideId++;
					SubIndex = 0;
					mGuideList.TryGetValue(GuideId, out mCurGuideGroup);
				}
				// 保存当前引导进度到服务器
				if (GuideId > 2)
				{
					SendGuideIdToServer();
				}
				mCurGuide = CreateGuideObserve(SubIndex);
				if (mCurGuide != null)
				{
					mCurGuide.StartGuide();
				}
				else
				{
					IsUseGuide = false;
				}
			}
		}
		
		// 进行下一步弱引导
		public void DoNextWeakGuide(int groupId)
		{
			// Groups no longer in mSubDic or absent from config are ignored. The next observer is
			// stored before the old one ends, then started. Past the last step, WeakGuideTrigger
			// counts one run and the index stays put until RefreshGuide resets it.
			int nextIndex = 0;
			if (mSubDic.ContainsKey(groupId))
			{
				nextIndex = mSubDic[groupId];
				nextIndex++;
			}
			else
			{
				return;
			}
			
			int newGroupNum = 0;
			if (mEveryGroupWeakGuideList.ContainsKey(groupId))
			{
				newGroupNum = mEveryGroupWeakGuideList[groupId].Count;
			}
			else
			{
				return;
			}
			
			// 开始该组新手引导的下一步
			if (nextIndex < newGroupNum)
			{
				var weakGuideObserve = CreateWeakGuideObserve(groupId, nextIndex);
				var oriObserve = mCurWeakGuides[groupId];
				mCurWeakGuides[groupId] = weakGuideObserve;
				mSubDic[groupId] = nextIndex;
				oriObserve.EndGuide(true);
				weakGuideObserve.StartGuide();
			}
			else // 该组新手引导已播完
			{
				WeakGuideTrigger(groupId);
			}
		}

		// 弱引导触发
		public void WeakGuideTrigger(int groupId, bool timeUp = false)
		{
			// Each call counts one completed run and sends all counts to the server; timeUp ends
			// the current observer early. Once the count reaches the first row's times, the group
			// leaves mCurWeakGuides and mSubDic; e.g. with times 2 the second call removes it.
			if (mEveryGroupWeakGuideCountDic.ContainsKey(groupId))
			{
				mEveryGroupWeakGuideCountDic[groupId]++;
				SendGuideIdToServer();
				if (timeUp)
				{
					var observe = mCurWeakGuides[groupId];
					observe.EndGuide(true);
				}
				if (mEveryGroupWeakGuideCountDic[groupId] >= mEveryGroupWeakGuideList[groupId][0].times)
				{
					var observe = mCurWeakGuides[groupId];
					observe.EndGuide(true);
					mCurWeakGuides.Remove(groupId);
					mSubDic.Remove(groupId);
				}
			}
		}

		public void ForceDoNowGuide()
		{
			// Only observers derived from BaseViewGuideObserve can be forced; any other observer
			// or a null step is ignored.
			var observe = mCurGuide as BaseViewGuideObserve;
			if (observe != null)
			{
				observe.ForceUseGuide();
			}
		}

		// 首次进入引导完成 可以不需要再学习, 判断是否需要继续进行新手引导
		public void FirstGuideComplete(bool needGuide)
		{
			// Skipping sends -1, the value InitGuide treats as guides disabled, together with the
			// SubIndex from before it is reset to 0.
			if (needGuide)
			{
				DoNextGuide();
			}
			else
			{
                SendGuideIdToServer(-1);
				IsUseGuide = false;
				GuideId = -1;
				SubIndex = 0;
			}
		}
		
		// 创建强制引导观察对象
		private IGuideObserve CreateGuideObserve(int subIndex)
		{
			// Returns null when no group is loaded or subIndex is past its end, and callers then
			// switch guides off.
			Values value = CurrentForSteam(subIndex);
			if (value != null)
			{
				return GuideObserveUtils.GetObserveAction(value);
			}
			return null;
		}

		// 内侧后门 跳步
		private Values CurrentForSteam(int subIndex)
		{
			var value = GetGuideConfig(subIndex);
			if (value == null)
			{
				return null;
			}
			// When SystemSetModel.IsSteam is set, step 34 of any group gets
			// SKILL_GUIDE_DISABLE_DRAG written into the shared config row, so the change stays for
			// later reads.
			if (SystemSetModel.IsSteam && subIndex == 34)
			{
				value.type = (int)E_GuideType.SKILL_GUIDE_DISABLE_DRAG;
			}

			return value;
		}

		// 当前引导配置
		private Values GetGuideConfig(int subIndex)
		{
			// Null when no group is loaded or subIndex is at or past the group's size.
			if (mCurGuideGroup != null && subIndex < mCurGuideGroup.Count)
			{
				return mCurGuideGroup[subIndex];
			}
			else
			{
				return null;
			}
		}
		
		// 创建弱引导观察对象
		private IGuideObserve CreateWeakGuideObserve(int groupId, int subIndex)
		{
			Values value = GetWeakGuideConfig(groupId, subIndex);
			if (value != null)
			{
				return GuideObserveUtils.GetObserveAction(value);
			}
			return null;
		}
		
		// 当前引导配置
		private Values GetWeakGuideConfig(int groupId, int subIndex)
		{
			// Null for an unknown group or a subIndex at or past its size; the trigger lookup
			// below uses the same rule.
			if (mEveryGroupWeakGuideList.ContainsKey(groupId) && subIndex < mEveryGroupWeakGuideList[groupId].Count)
			{
				return mEveryGroupWeakGuideList[groupId][subIndex];
			}
			else
			{
				return null;
			}
		}
		
		// 创建触发引导观察对象
		private IGuideObserve CreateTriggerGuideObserve(int groupId, int subIndex)
		{
			Values value = GetTriggerGuideConfig(groupId, subIndex);
			if (value != null)
			{
				return GuideObserveUtils.GetObserveAction(value);
			}
			return null;
		}
		
		// 当前引导配置
		private Values GetTriggerGuideConfig(int groupId, int subIndex)
		{
			if (mEveryGroupTriggerGuideList.ContainsKey(groupId) && subIndex < mEveryGroupTriggerGuideList[groupId].Count)
			{
				return mEveryGroupTriggerGuideList[groupId][subIndex];
			}
			else
			{
				return null;
			}
		}

		// 保存当前引导ID到服务器
		public void FinishCurGuideToServer()
		{
			// Reports the following group as reached without changing GuideId locally; e.g.
			// GuideId 4 sends 5, making ServerGuideId 5, so a later RestartGuide jumps to group 5
			// step 0.
			if (GuideId < 3)
			{
				return;
			}
			int newGuideId = GuideId + 1; // 引导下一步
			SendGuideIdToServer(newGuideId);
		}

		// 开始下一组引导
		public void PlayNextGroupGuide()
		{
			// StartGuide may still replace this 0 with the PlayerPrefs sub-step for group 3 and
			// later.
			GuideId++;
			SubIndex = 0;
			StartGuide();
		}
		#endregion

		#region 一些逻辑

		// 引导是否正在播放
		public bool IsDoingGuide()
		{
			// True when NewGuideTopView reports a block; otherwise its instance's active state,
			// once it has been created.
			bool result = NewGuideTopView.HasBlock();
			if (result)
			{
				return true;
			}
			if (NewGuideTopView.IsInited)
			{
				return NewGuideTopView.Instance.IsActive();
			}
			return false;
		}
		
		// 向服务器发送引导ID指令
		// guideId 为 -999 时使用当前 GuideId
		private void SendGuideIdToServer(int guideId = -999)
		{
			var req = new SetNoviceGuideReq();
			if (guideId == -999)
			{
				guideId = GuideId;
			}
			req.novice_guide = guideId;
			req.sub_id = SubIndex;
			// The weak list is cleared and refilled with every tracked group count, so each
			// request carries the full weak state.
			var list = req.novice_weak_guides;
			list.Clear();
			
			for (int i = 0, union = mEveryGroupWeakGuideCountDic.GetList().Count; i < union; i++)
            {
                var value = mEveryGroupWeakGuideCountDic.GetList()[i];
                PbRoleNoviceWeakGuideData item = new PbRoleNoviceWeakGuideData();
                item.group_id = value.Key;
                item.value = value.Value;
                list.Add(item);                
            }

            // ServerGuideId is updated as soon as the request is sent, not on a reply, and
            // RestartGuide rolls back to this value.
            ServerGuideId = guideId;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.SET_NOVICE_GUIDE_REQ, req);
            
            // 新手引导完成
			if (guideId == 5)
			{
				// Every send of group 5 fires two tutorial-completion analytics events with empty
				// parameter maps.
				var trackValue = new Dictionary<string, string>();
				AppsFlyerSdk.trackRichEvent ("af_tutorial_completion", trackValue);
				
				var fbValue = new Dictionary<string, string>();
				FaceBookIAB.SendEventToFaceBook("dralebex_fb_tutorial_completion", fbValue);
			}
		}

		// 领奖励
		public void GetGuideAward()
		{
		}
		
		// 先行初始化
		public void InitSimulateRoleInfo()
		{
			// 瞎造个角色信息传递过去
			var roleInfo = new PbRoleInfo();
			// 玩家账号
			var account = new PbRoleRegisterInfo();
			// Builds a role with fixed starting values and stores it in
			// DataManager.Instance.PlayerInfo, so that data is filled without any server reply.
			account.uid = 123456;
			roleInfo.register_info = account;
			var roleDesc = new PbRoleDescInfo();
			roleDesc.name = ExtensionMethods.GetStringById(71002);
			roleDesc.gender = (uint)1;
			roleDesc.name_already_set = true;
			roleDesc.image_id = 206;
			roleInfo.desc_info = roleDesc;
			var roleBasic = new PbRoleBasicInfo();
			roleBasic.gold = 600;
			roleBasic.level = 1;
			roleBasic.exp = 0;
			roleBasic.diamond = 100;
			roleBasic.language = 0;
			roleBasic.rune_chip = 10;
			roleBasic.data_version = 1;
			roleInfo.basic_info = roleBasic;
			var roleSettingInfo = new PbRoleSettingInfo();
			var pbSetting = new PbSetting();
			pbSetting.id = 12; //设备等级
			pbSetting.value = 2;
			roleSettingInfo.setting_list.Add(pbSetting);
			
			pbSetting = new PbSetting();
			pbSetting.id = 18; //1v1提示显示状态
			pbSetting.value = 0;
			roleSettingInfo.setting_list.Add(pbSetting);
			roleInfo.setting_info = roleSettingInfo;
			var roleHero = new PbRoleHeroInfo();
			roleInfo.hero_info = roleHero;
			var game = new PbRoleGameInfo();
			roleInfo.game_info = game;
			// 给管理器赋值
			DataManager.Instance.PlayerInfo.RoleInfo = roleInfo;
		}

		// 玩法指引
		public int GetBattleGuideState(int modeType)
		{
			// Mode 0 gives 1 for groups 1 to 4 and 2 otherwise, including GuideId -1. Mode 1 gives
			// 1 for groups 5 and 6, 2 from group 7, and 0 below 5. Mode 2 gives 1 from group 7.
			// Any other mode gives 0.
			switch (modeType)
			{
				case 0:
					if (GuideId > 0 && GuideId < 5)
					{
						return 1;
					}

					return 2;
				case 1:
					if (GuideId >= 5 && GuideId < 7)
					{
						return 1;
					}

					if (GuideId >= 7)
					{
						return 2;
					}
					break;
				case 2:
					if (GuideId >= 7)
					{
						return 1;
					}
					break;
			}

			return 0;
		}
		#endregion
	}

}

/*
 * Provides a debug panel that shows the local player's id, attributes and buffs, and lets a tester
 * switch battle cheats on and off. Init looks up the widgets under fixed prefab paths. It fills
 * the read-only view from the shared VMCache view data, then sets the toggles from the player's
 * current buffs and from static flags. Each handler does one of three things: adds or removes a
 * fixed buff id on the player through VExtUtils, writes a static flag here or in VMConfig for
 * other code to read, or changes Unity's time scale. A late battle-timer handler redraws the view
 * on every tick. The static flags outlive the panel until ClaerStaticInfo resets them.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class GMPanel : BasePanelAdapter
	{
		/// <summary> 无敌BuffId </summary>
		private const int WUDI_BUFF = 99;
		/// <summary> 提升最大伤害BuffId </summary>
		private const int MAX_ATTACK_BUFF = 98;
		/// <summary> 加速BuffID </summary>
		private const int SPEED_UP_BUFF = 97;
		/// <summary> 减速BuffID </summary>
		private const int SPEED_DOWN_BUFF = 96;
		/// <summary> 止芒Buff </summary>
		private const int ZHIMANG_BUFF = 1000001;

		/// <summary> 是否Gm模式 </summary>
		public static bool IS_IN_GM_MODE = false;
		/// <summary> 是否慢镜头 </summary>
		public static bool IS_SLOW_CAREMA;
		/// <summary> 是否凛将列加速攻击 </summary>
		public static bool IS_OCCUPY_SPEED_UP;
		/// <summary> 是否摩托车加速 </summary>
		public static bool IS_CAR_SPEED;
		/// <summary> 是否开启显示碰撞区 </summary>
		public static bool IS_SHOW_COLLIDER;

		/// <summary> 角色ID </summary>
		private Text idTxt;
		/// <summary> 属性列表 </summary>
		private MultplyItem attrMultply;
		/// <summary> Buff列表 </summary>
		private MultplyItem buffMultply;
		/// <summary> 无敌 </summary>
		private Toggle wudi;
		/// <summary> 最大技能 </summary>
		private Toggle maxSkill;
		/// <summary> 最大傷害 </summary>
		private Toggle maxAttack;
		/// <summary> 加速 </summary>
		private Toggle speedUp;
		/// <summary> 減速 </summary>
		private Toggle speedDown;
		/// <summary> 慢镜头 </summary>
		private Toggle slowCamera;
		/// <summary> 开启摩托车加速 </summary>
		private Toggle carSpeedTime;
		/// <summary> 开启测试技能 </summary>
		private Toggle isOpenSkillTest;
		/// <summary> 凛计划携带者移动加速 </summary>
		private Toggle occupySpeedUp;
		/// <summary> 关闭自己的AI </summary>
		private Toggle closeSelfAI;
		/// <summary> 关闭所有人的AI </summary>
		private Toggle closeAI;
		/// <summary> 显示碰撞区 </summary>
		private Toggle showCollider;
		/// <summary> 开启战败 </summary>
		private Toggle battleLose;
		/// <summary> 升级 </summary>
		private Toggle levelUp;
		/// <summary> 重置英雄 </summary>
		private Toggle resetTalent;
		/// <summary> 止芒 </summary>
		private Toggle zhiMang;
		/// <summary> 不打人 </summary>
		private Toggle mNonFighting;
		/// <summary> 慢镜头Input </summary>
		private InputField slowCameraInput;
		/// <summary> 摩托车时间倍率Input </summary>
		private InputField carSpeedTimeInput;
		/// <summary> 关闭按钮 </summary>
		private Button closeBtn;
		/// <summary> 面板Update监听 </summary>
		private Func<float, bool> mOnUpdate;

		/// <summary> 战斗视图 </summary>
		private GameViewData mViewData;
		/// <summary> 是否释放 </summary>
		private bool mDisposed;

		/// <summary>
		/// 构造
		/// </summary>
		public GMPanel()
		{
			SetPanelPrefabPath(UIPanelPrefabPathConfig.GM_PANEL_PATH);
			// The handler is stored once in a field so that the registration in InitEvent and the
			// removal in RemoveEvents and Dispose use the same delegate object.
			mOnUpdate = OnUdpate;
		}

		/// <summary>
		/// 清除静态信息
		/// </summary>
		public static void ClaerStaticInfo()
		{
			// Only these flags are reset here; IS_SHOW_COLLIDER and the VMConfig AI and
			// NonFighting flags keep their values.
			IS_IN_GM_MODE = false;
			VMConfig.TestMode = false;
			IS_SLOW_CAREMA = false;
			IS_OCCUPY_SPEED_UP = false;
			IS_CAR_SPEED = false;
			VMConfig.IsOpenTestSkill = false;
		}


		/// <summary>
		/// 初始化面板
		/// </summary>
		public override void Init()
		{
			// Set as soon as the panel initialises, and nothing in Dispose clears it; it stays
			// true until ClaerStaticInfo is called.
			IS_IN_GM_MODE = true;

			// The upper block holds the read-only id, attribute and buff lists, and the lower grid
			// holds the cheat toggles.
			GameObject upContent = FindChildObj("Content/UpContent");

			idTxt = this.GetChildUIScript<Text>("IdTxt", upContent);
			attrMultply = this.GetChildUIScript<MultplyItem>("AttrList/Grid", upContent);
			buffMultply = this.GetChildUIScript<MultplyItem>("BuffList/Grid", upContent);

			var grid = FindChildObj("Content/DownContent/List/Grid");
			wudi = this.GetChildUIScript<Toggle>("WuDi", grid);
			maxSkill = this.GetChildUIScript<Toggle>("MaxSkill", grid);
            isOpenSkillTest = this.GetChildUIScript<Toggle>("OpenSkill", grid);
			maxAttack = this.GetChildUIScript<Toggle>("MaxAttack", grid);
			speedUp = this.GetChildUIScript<Toggle>("SpeedUp", grid);
			speedDown = this.GetChildUIScript<Toggle>("SpeedDown", grid);
			slowCamera = this.GetChildUIScript<Toggle>("SlowCamera", grid);
			occupySpeedUp = this.GetChildUIScript<Toggle>("OccupySpeedUp", grid);
			closeSelfAI = this.GetChildUIScript<Toggle>("CloseSelfAI", grid);
			closeAI = this.GetChildUIScript<Toggle>("CloseAI", grid);
			battleLose = this.GetChildUIScript<Toggle>("BattleLose", grid);
			levelUp = this.GetChildUIScript<Toggle>("LevelUp", grid);
			resetTalent = this.GetChildUIScript<Toggle>("ResetTalent", grid);
			showCollider = this.GetChildUIScript<Toggle>("ShowCollider", grid);
			zhiMang = this.GetChildUIScript<Toggle>("ZhiMang", grid);
			mNonFighting = this.GetChildUIScript<Toggle>("NonFighting", grid);
			// Replaces the prefab's label text on this toggle at runtime.
			SetContent(resetTalent, "重置英雄");
			

			// The input fields are children of their toggles in the hierarchy, so their paths run
			// through the toggle's object name.
			slowCameraInput = this.GetChildUIScript<InputField>("SlowCamera/SlowCameraInput", grid);
			carSpeedTime = this.GetChildUIScript<Toggle>("ShowCarSpeed", grid);
			carSpeedTimeInput = this.GetChildUIScript<InputField>("ShowCarSpeed/CarSpeedInput", grid);

			closeBtn = this.GetChildUIScript<Button>("Content/CloseBtn");

			// InitView must run before InitSetting, because it loads mViewData; InitSetting
			// returns early while mViewData is null.
			InitView();
			InitSetting();
		}

		/// <summary>
		/// Writes the given text into the Text named Label under the toggle, and skips a null
		/// toggle.
		/// </summary>
		private void SetContent(Toggle toggle, string content)
		{
			if (toggle != null)
			{
				Text text = toggle.gameObject.GetChildUIScript<Text>("Label");
				text.SetText(content);
			}
		}

		/// <summary>
		/// 事件初始化
		/// </summary>
		public override void InitEvent()
		{
			// Kept apart from InitSetting because assigning isOn raises onValueChanged; while no
			// listeners are attached, restoring the toggle states does not apply the cheats a
			// second time.
			wudi.onValueChanged.AddListener(OnWudiChange);
			maxSkill.onValueChanged.AddListener(OnMaxSkillChange);
            isOpenSkillTest.onValueChanged.AddListener(OnOpenTestSkill);
			maxAttack.onValueChanged.AddListener(OnMaxAttackChange);
			speedUp.onValueChanged.AddListener(OnSpeedUpChange);
			speedDown.onValueChanged.AddListener(OnSpeedDownChange);
			slowCamera.onValueChanged.AddListener(OnSlowCameraChange);
			slowCameraInput.onValueChanged.AddListener(OnSlowCameraInputChange);
			carSpeedTime.onValueChanged.AddListener(OnCarSpeedTimes);
			carSpeedTimeInput.onValueChanged.AddListener(OnCarSpeedInputChange);
			occupySpeedUp.onValueChanged.AddListener(OnOccupySpeedUp);
			closeAI.onValueChanged.AddListener(OnCloseAI);
			closeSelfAI.onValueChanged.AddListener(OnCloseSelfAI);
			battleLose.onValueChanged.AddListener(OnBattleLose);
			levelUp.onValueChanged.AddListener(OnLevelUp);
			resetTalent.onValueChanged.AddListener(OnResetTalent);
			showCollider.onValueChanged.AddListener(OnShowCollider);
			zhiMang.onValueChanged.AddListener(OnZhiMang);
			mNonFighting.onValueChanged.AddListener(OnFighting);

			closeBtn.onClick.AddListener(OnClosePanel);

			// Registers the stored delegate so that OnUdpate redraws the view on each late tick of
			// the battle timer while the panel is open.
			SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(mOnUpdate);
		}

		private void OnFighting(bool value)
		{
			// Written straight to VMConfig with no other effect in this panel.
			VMConfig.NonFighting = value;
		}

		/// <summary>
		/// 移除事件
		/// </summary>
		private void RemoveEvents()
		{
			wudi.onValueChanged.RemoveAllListeners();
			maxSkill.onValueChanged.RemoveAllListeners();
			isOpenSkillTest.onValueChanged.RemoveAllListeners();
			maxAttack.onValueChanged.RemoveAllListeners();
			speedUp.onValueChanged.RemoveAllListeners();
			speedDown.onValueChanged.RemoveAllListeners();
			slowCamera.onValueChanged.RemoveAllListeners();
			slowCameraInput.onValueChanged.RemoveAllListeners();
			occupySpeedUp.onValueChanged.RemoveAllListeners();
			closeAI.onValueChanged.RemoveAllListeners();
			closeSelfAI.onValueChanged.RemoveAllListeners();
			battleLose.onValueChanged.RemoveAllListeners();
			levelUp.onValueChanged.RemoveAllListeners();
			resetTalent.onValueChanged.RemoveAllListeners();
			showCollider.onValueChanged.RemoveAllListeners();
			zhiMang.onValueChanged.RemoveAllListeners();
			carSpeedTime.onValueChanged.RemoveAllListeners();
			carSpeedTimeInput.onValueChanged.RemoveAllListeners();
			closeBtn.onClick.RemoveAllListeners();

			// The timer handler is removed only when a BattleTimer instance still exists at
			// teardown.
			if (SimpleSingleton<BattleTimer>.HasInstance())
			{
				BattleTimer.TryRemoveLateTimerHandler(mOnUpdate);
			}
		}

		/// <summary>
		/// 关闭面板
		/// </summary>
		private void OnClosePanel()
		{
			UIPanelManager.DestroyPanel("GMPanel");
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		private bool OnUdpate(float t)
		{
			// Rebuilds the id, attribute and buff rows from the current view data on every tick,
			// so the panel follows changes during battle; it returns false each time.
			InitView();
			return false;
		}

		/// <summary>
		/// 初始化视图
		/// </summary>
		private void InitView()
		{
			InitBaseInfo();
			InitAttrList();
			InitBuffList();
		}

		/// <summary>
		/// 初始化基本信息
		/// </summary>
		private void InitBaseInfo()
		{
			// Re-read from the VMCache singleton on every refresh, so InitAttrList and
			// InitBuffList, which run right after, see the current view data.
			mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
			ViewEntity player = mViewData.Player;
			// Without a player or model the id text keeps whatever it showed before.
			if (player != null && player.Model != null)
			{
				idTxt.text = "角色ID：" + player.Model.Uid;
			}
		}

		/// <summary>
		/// 初始化属性列表
		/// </summary>
		private void InitAttrList()
		{
			if (mViewData.Player != null)
			{
				ViewEntityModel model = mViewData.Player.Model;
				if (model != null)
				{
					var info = model.UiInfo;
					if (info != null)
					{
						// Requests 12 rows and fills each one by its index through the switch
						// below; adding a row means raising the count and adding a matching case.
						attrMultply.SetAndExeOnInit(12, (t, i) =>
						{
							var txt = t.GetComponent<Text>();
							switch (i)
							{
								case 0:
									txt.text = "最大生命：" + info.MaxHp;
									break;
								case 1:
									txt.text = "当前生命：" + info.CurHp;
									break;
								case 2:
									txt.text = "速度：" + info.Speed;
									break;
								case 3:
									txt.text = "防御：" + info.Defend;
									break;
								case 4:
									txt.text = "攻速：" + info.DPS;
									break;
								case 5:
									txt.text = "暴击率：" + info.CriticalRand;
									break;
								case 6:
									txt.text = "暴击伤害比例：" + info.CriticalPow;
									break;
								case 7:
									txt.text = "免伤比例：" + info.TotalDef;
									break;
								case 8:
									txt.text = "攻击提升比例：" + info.AtkIncRatio;
									break;
								case 9:
									txt.text = "治疗提升比例：" + info.CureIncRatio;
									break;
								case 10:
									// Prefers the entity's own shield pool. If ShieldMaxHp is 0,
									// it falls back to the power of the skill at ShieldSkillIndex,
									// provided that index is not -1 and lies within SkillsInfo.
									// For example, index 2 with three skills shows that skill's
									// current/max power. With neither source, the row's text is
									// left unchanged.
									if (info.ShieldMaxHp > 0)
									{
										txt.text = string.Format("护盾：{0}/{1}", info.ShieldCurrentHp, info.ShieldMaxHp);
									}
									else if (info.ShieldSkillIndex != -1 && info.SkillsInfo.Count > info.ShieldSkillIndex)
									{
										var skillInfo = info.SkillsInfo[info.ShieldSkillIndex];
										var c = skillInfo.PowerCurrent;
										var powerMax = skillInfo.PowerMax;
										txt.text = string.Format("护盾：{0}/{1}", c, powerMax);
									}
									break;
								case 11:
									// Sums power over every skill flagged OnShield; for example,
									// two such skills at 30/50 and 10/20 show 40/70, and no such
									// skill shows 0/0.
									var skills = info.SkillsInfo;
									var current = 0f;
									var max = 0f;
									for (var j = 0; j < skills.Count; j++)
									{
										var sk = skills[j];
										if (sk.OnShield)
										{
											current += sk.PowerCurrent;
											max += sk.PowerMax;
										}
									}
									txt.text = string.Format("技能护盾：{0}/{1}", current, max);
									break;
								default:
									break;
							}
						});
					}
				}
			}
		}

		/// <summary>
		/// 初始化Buff列表
		/// </summary>
		private void InitBuffList()
		{
			// Every link from the view data down to UiInfo is null-checked, so an empty battle
			// view leaves the buff rows as they were.
			if (mViewData != null && mViewData.Player != null && mViewData.Player.Model != null && mViewData.Player.Model.UiInfo != null)
			{
				var buffList = mViewData.Player.Model.UiInfo.BuffList;

				if (buffList != null)
				{
					var overlyingList = mViewData.Player.Model.UiInfo.BuffOverlyingList;
					// Buff ids and stack counts are parallel lists, and only as many rows as the
					// shorter list has are shown, so both indexes stay in range.
					var length = Mathf.Min(buffList.Count, overlyingList.Count);
					buffMultply.SetAndExeOnInit(length, (t, i) =>
					{
						var txt = t.GetComponent<Text>();
						// A positive stack count is shown in brackets after the id; for example,
						// id 5 with 3 stacks reads 5(3), and a count of zero or less shows the id
						// alone.
						if (overlyingList[i] > 0)
						{
							txt.text = string.Format("{0}({1})", buffList[i], overlyingList[i]);
						}
						else
						{
							txt.text = buffList[i].ToString();
						}
					});
				}
			}
		}

		/// <summary>
		/// 初始化设置
		/// </summary>
		private void InitSetting()
		{
			// Returns when InitView found no view data; past this point the player, its model and
			// UiInfo are dereferenced without checks.
			if (mViewData == null)
			{
				return;
			}
			ViewEntityModel model = mViewData.Player.Model;
			var buffList = model.UiInfo.BuffList;

			// Buff toggles reflect whether the player carries the matching buff id right now, not
			// a stored flag.
			wudi.isOn = HasBuff(buffList, WUDI_BUFF);
			maxAttack.isOn = HasBuff(buffList, MAX_ATTACK_BUFF);
			speedUp.isOn = HasBuff(buffList, SPEED_UP_BUFF);
			speedDown.isOn = HasBuff(buffList, SPEED_DOWN_BUFF);
			zhiMang.isOn = HasBuff(buffList, ZHIMANG_BUFF);
			// Plain flag toggles are restored from VMConfig and this class's statics, so they
			// match the values left by an earlier session of the panel.
			maxSkill.isOn = VMConfig.TestMode;
			isOpenSkillTest.isOn = VMConfig.IsOpenTestSkill;
			slowCamera.isOn = IS_SLOW_CAREMA;
			// Shows the current Unity time scale as a percentage, for example 0.5 as 50, which is
			// the unit DoSlowCamera and the slow-motion input expect.
			slowCameraInput.text = (Time.timeScale * 100).ToString();
			carSpeedTime.isOn = IS_CAR_SPEED;
			// The car speed box always opens at 100, the value OnCarSpeedInputChange applies when
			// the toggle is off.
			carSpeedTimeInput.text = 100.ToString();
			occupySpeedUp.isOn = IS_OCCUPY_SPEED_UP;
			closeSelfAI.isOn = VMConfig.GmAIStopSelf;
			closeAI.isOn = VMConfig.GmAIStop;
			showCollider.isOn = IS_SHOW_COLLIDER;
		}

		/// <summary>
		/// 是否有指定的Buff
		/// </summary>
		/// <param name="buffList"></param>
		/// <param name="buffId"></param>
		/// <returns></returns>
		private bool HasBuff(System.Collections.Generic.List<int> buffList, int buffId)
		{
			// Linear membership test over the player's buff id list.
			return buffList.Contains(buffId);
		}

		/// <summary>
		/// 无敌
		/// </summary>
		/// <param name="value"></param>
		private void OnWudiChange(bool value)
		{
			// Each buff toggle maps on and off directly to adding or removing one fixed buff id on
			// the player through AddBuff and RemoveBuff.
			if (value) AddBuff(WUDI_BUFF);
			else RemoveBuff(WUDI_BUFF);
		}

		/// <summary>
		/// 最大技能傷害
		/// </summary>
		/// <param name="value"></param>
		private void OnMaxSkillChange(bool value)
		{
			// Only stores the flag in VMConfig; this panel applies no other effect.
			VMConfig.TestMode = value;
		}

		/// <summary>
		/// 开启测试技能
		/// </summary>
		/// <param name="value"></param>
		private void OnOpenTestSkill(bool value)
		{
			VMConfig.IsOpenTestSkill = value;
		}

		/// <summary>
		/// 提升最大伤害
		/// </summary>
		/// <param name="value"></param>
		private void OnMaxAttackChange(bool value)
		{
			if (value) AddBuff(MAX_ATTACK_BUFF);
			else RemoveBuff(MAX_ATTACK_BUFF);
		}

		/// <summary>
		/// 加速
		/// </summary>
		/// <param name="value"></param>
		private void OnSpeedUpChange(bool value)
		{
			if (value) AddBuff(SPEED_UP_BUFF);
			else RemoveBuff(SPEED_UP_BUFF);
		}

		/// <summary>
		/// 减速
		/// </summary>
		/// <param name="value"></param>
		private void OnSpeedDownChange(bool value)
		{
			if (value) AddBuff(SPEED_DOWN_BUFF);
			else RemoveBuff(SPEED_DOWN_BUFF);
		}

		/// <summary>
		/// 开启止芒
		/// </summary>
		/// <param name="value"></param>
		private void OnZhiMang(bool value)
		{
			if (value) AddBuff(ZHIMANG_BUFF);
			else RemoveBuff(ZHIMANG_BUFF);
		}

		/// <summary>
		/// 慢镜头
		/// </summary>
		/// <param name="value"></param>
		private void OnSlowCameraChange(bool value)
		{
			// The flag is stored before anything is applied. Turning slow motion on takes the time
			// scale from the input box, and turning it off restores 100 percent.
			IS_SLOW_CAREMA = value;
			if (slowCamera.isOn)
			{
				OnSlowCameraInputChange(slowCameraInput.text);
			}
			else
			{
				DoSlowCamera(100);
			}
		}

		/// <summary>
		/// 开启凛将列技能加速
		/// </summary>
		/// <param name="value"></param>
		private void OnOccupySpeedUp(bool value)
		{
			IS_OCCUPY_SPEED_UP = value;
			// When on, the occupy speed is set to fixed-point 20; when off, it is set to
			// LFixed.minus.
			if (IS_OCCUPY_SPEED_UP)
			{
				VExtUtils.SetOccupySpeed(Fix.ToFix(20));
			}
			else
			{
				VExtUtils.SetOccupySpeed(LFixed.minus);
			}
		}

		/// <summary>
		/// 开启摩托车加速
		/// </summary>
		/// <param name="value"></param>
		private void OnCarSpeedTimes(bool value)
		{
			IS_CAR_SPEED = value;
			// Re-applies the current input text so the car speed follows the toggle at once, in
			// both directions.
			OnCarSpeedInputChange(carSpeedTimeInput.text);
		}

		/// <summary>
		/// 慢镜头时间倍率改变监听
		/// </summary>
		/// <param name="txt"></param>
		private void OnSlowCameraInputChange(string txt)
		{
			int percent;
			// A typed value changes the time scale only while slow motion is on and the text
			// parses as a whole number; other input is ignored. For example, 25 gives a time scale
			// of 0.25.
			if (slowCamera.isOn && int.TryParse(txt, out percent))
			{
				DoSlowCamera(percent);
			}
		}

		/// <summary>
		/// 摩托车道具时间倍率输入框变化监听
		/// </summary>
		/// <param name="text"></param>
		private void OnCarSpeedInputChange(string text)
		{
			// While on, the typed text is parsed as a fixed-point value and passed on unchanged;
			// while off, 100 is applied whatever the box contains.
			if (carSpeedTime.isOn)
			{
                VExtUtils.SetCarSpeed(LFixed.Parse(text));
			}
			else
			{
				VExtUtils.SetCarSpeed(Fix.ToFix(100));
			}
		}

		/// <summary>
		/// 是否开启自己的AI
		/// </summary>
		/// <param name="value"></param>
		private void OnCloseSelfAI(bool value)
		{
			// These two flags live only in VMConfig, and InitSetting reads them back into the
			// toggles on the next open.
			VMConfig.GmAIStopSelf = value;
		}

		/// <summary>
		/// 是否开启所有的Ai
		/// </summary>
		/// <param name="value"></param>
		private void OnCloseAI(bool value)
		{
			VMConfig.GmAIStop = value;
		}

		/// <summary>
		/// 是否开启战败
		/// </summary>
		/// <param name="value"></param>
		private void OnBattleLose(bool value)
		{
			// Acts only in network mode. It closes this panel, sends a surrender message with
			// command id 1012 over the match network, and then, if the scene has a battle report,
			// computes it from the current game time. Offline the toggle does nothing.
			if (VMConfig.NetworkMode)
			{
				OnClosePanel();

                proto.GameSurrender msg = new proto.GameSurrender();
                msg.is_surrendering = true;
                VMConfig.MatchNetwork.SendCmdKernal(1012, msg);

                KGameScene scene = KGameScene.Current;
				if (scene != null && scene.mBattleReport != null)
				{
					scene.mBattleReport.CalculateBattleReportData(scene.Model.mGameTime);
				}
			}
		}

		/// <summary>
		/// 是否升级
		/// </summary>
		/// <param name="value"></param>
		private void OnLevelUp(bool value)
		{
			// Only checking the toggle acts. It adds one more than the remaining experience,
			// truncated to int; for example, a LeftExp of 249.6 casts to 249, so 250 is added.
			if (value)
			{
				ViewEntityModel model = mViewData.Player.Model;
				VExtUtils.AddTalentExp(model.Uid, (int)model.UiInfo.LeftExp + 1);
			}
		}

		/// <summary>
		/// 重置英雄
		/// </summary>
		/// <param name="value"></param>
		private void OnResetTalent(bool value)
		{
			if (value)
			{
				// Only ever raises VMConfig.GmResetHeros; unchecking the toggle does not clear it
				// here.
				VMConfig.GmResetHeros = true;
			}
		}

		/// <summary>
		/// 切换显示碰撞区开关
		/// </summary>
		/// <param name="value"></param>
		private void OnShowCollider(bool value)
		{
			IS_SHOW_COLLIDER = value;
		}

		/// <summary>
		/// 设置时间倍率
		/// </summary>
		/// <param name="percent"></param>
		private void DoSlowCamera(int percent)
		{
			// Converts a percent into a Unity time scale; for example, 50 becomes 0.5 and 100
			// restores normal speed.
			float ratio = percent / 100f;
			Time.timeScale = ratio;
		}

		/// <summary>
		/// 添加Buff
		/// </summary>
		/// <param name="buffId"></param>
		private void AddBuff(int buffId)
		{
			// Buff changes always target the local player's Uid and assume that the player and its
			// model exist.
			ViewEntityModel model = mViewData.Player.Model;
			VExtUtils.AddOrRemoveBuff(model.Uid, buffId, true);
		}

		/// <summary>
		/// 清除Buff
		/// </summary>
		/// <param name="buffId"></param>
		private void RemoveBuff(int buffId)
		{
			ViewEntityModel model = mViewData.Player.Model;
			VExtUtils.AddOrRemoveBuff(model.Uid, buffId, false);
		}

		/// <summary>
		/// 释放
		/// </summary>
		public override void Dispose()
		{
			// The guard makes repeated calls do nothing after the first.
			if (mDisposed)
			{
				return;
			}
			mDisposed = true;
			base.Dispose();
			// Listeners and the timer handler are removed before the widget references are
			// released.
			RemoveEvents();

			idTxt = idTxt.TryDispose();
			attrMultply = attrMultply.TryDispose();
			buffMultply = buffMultply.TryDispose();
			wudi = wudi.TryDispose();
			maxSkill = maxSkill.TryDispose();
			isOpenSkillTest = isOpenSkillTest.TryDispose();
			maxAttack = maxAttack.TryDispose();
			speedUp = speedUp.TryDispose();
			speedDown = speedDown.TryDispose();
			slowCamera = slowCamera.TryDispose();
			occupySpeedUp = occupySpeedUp.TryDispose();
			closeAI = closeAI.TryDispose();
			battleLose = battleLose.TryDispose();
			levelUp = levelUp.TryDispose();
			resetTalent = resetTalent.TryDispose();
			slowCameraInput = slowCameraInput.TryDispose();
			closeBtn = closeBtn.TryDispose();
			showCollider = showCollider.TryDispose();
			zhiMang = zhiMang.TryDispose();
			mOnUpdate = mOnUpdate.TryDispose();
		}

	}
}

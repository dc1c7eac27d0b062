/*
 * Keeps the player's system settings in step with the game server and the game's global state. On
 * login it compares the stored setting list with the settings table and appends any rows the list
 * lacks, using their initial values; it sends those rows to the server and copies the relevant
 * values into GlobalData. Local edits go through setInfoByID, which updates the stored entry,
 * sends it under command 131094 and dispatches UPDATE_SYSTEM_SETTING. Server replies under that
 * same command are written back into the stored entries. The handlers registered in the
 * constructor are removed again by Dispose.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using proto;
using TBL;

namespace DRALEBEX
{
    /// <summary>
    /// 系统设置
    /// </summary>
    class SystemSetLogic : BasePanelLogic
    {

        /// <summary>
        /// 系统设置信息ID，保存信息的时候会把ID和value作为一个SystemSettingInfo保存在网络请求的列表中
        /// </summary>
        public class ESystemSetInfoID
        {
            //None	0
            public const uint NONE = 0;

            //名称	位置	选项一	选项二	选项三	选项四	选项五	描述
            //组队禁止干扰	操作设置	开启	关闭			关闭后，不会收到附近有玩家组队邀请的消息
            public const uint TEAM_DISTURB = 1;
            //软连发整合	操作设置	开启	关闭			一次按下射击按钮时，角色发射一次子弹，不重复射击（当鼠标一直点击时或者移动端按着射击按钮时，跟自动模式是一样的）
            public const uint INTEGRATE_TEAM = 2;
            //队伍预备	操作设置	开启	关闭			预留设置，暂时不会用到
            public const uint RESERVE = 3;
            //小地图
            public const uint MINI_MAP = 4;
            //技能取消	操作设置	自动释放	手动释放	蓄力	连按	保持左键	引导技能释放的方式。
            public const uint SKILL_CANCEL = 5;
            //目标追踪	操作设置	开启	关闭			开启后，任务指引自动追踪距离最近的目标，允许玩家在战斗中打断任务指引，去追踪最近的目标
            public const uint TARGET_PURSUIT = 6;
            //目标锁定	操作设置	开启	关闭			当画面上有怪物在附近时，开启自动瞄准。
            public const uint TARGET_SELECT = 7;
            //技能施法	操作设置	键盘和鼠标	组合键技能施放方式
            public const uint SKILL_CASTING = 8;
            //触屏灵敏度	操作设置	开启	关闭			该值为p值的百分比，关闭后为0%
            public const uint TABLE_SENSITIVITY = 9;
            //角色描绘	画面设置	HD	SD			涉及到的贴图渲染模式，HD是高清，SD是LOW、NORMAL
            public const uint ROLE_DEPICT = 10;
            //镜头高度	操作设置	开启	关闭			关闭后摄像机为锁定视角
            public const uint CAMERA_HEIGHT = 11;
            //画面质量	画面设置	低	中	高		
            public const uint VIEW_QUALITY = 12;
            //粒子质量	画面设置	低	中	高		
            public const uint PARTICLE_QUALITY = 13;
            //高清	画面设置	开启	关闭			含有减少特效设置
            public const uint HD = 14;
            //震屏	画面设置	开启	关闭			
            public const uint SHOCK = 15;
            //音乐	音频设置	开启	关闭			关闭以后同时关闭按钮音乐、背景音乐
            public const uint MUSIC = 16;
            //音效	音频设置	开启	关闭			关闭以后关闭按钮音效
            public const uint SOUND_EFFECT = 17;
            //场景锁定	操作设置	开启	关闭			
            public const uint SCENE_LOCK = 18;
            //敌人头顶锁定	操作设置	开启	关闭			
            public const uint ENEMY_HEAD_LOCK = 19;
            //辅助瞄准	操作设置	开启	关闭			
            public const uint ASSIST_AIM = 20;
            //星能技能1键位	操作设置	键盘按键			
            public const uint SKILL1 = 21;
            //星能技能2键位	操作设置	键盘按键			
            public const uint SKILL2 = 22;
            //星能技能3键位	操作设置	键盘按键			
            public const uint SKILL3 = 23;
            //子弹键位	操作设置	键盘按键			
            public const uint BULLET = 24;

            //天赋技能1键位	操作设置	键盘按键			
            public const uint TALENT1 = 25;
            //天赋技能2键位	操作设置	键盘按键			
            public const uint TALENT2 = 26;
            //快捷施法	操作设置	开启	关闭			
            public const uint QUICK_CASTING = 27;
            //攻击瞬发	操作设置	开启	关闭			
            public const uint QUICK_ATK_CAST = 28;

            //名称显示方式	操作设置	完整显示	简洁显示			
            public const uint DISPLAY_NAME = 29;
        }

        /// <summary>
        /// 只有将操作设置分开了，新创建的
        /// </summary>
        public static uint OperatingSet_ID_Start = ESystemSetInfoID.SKILL_CANCEL;    //操作设置ID起始位
        /// <summary>
        /// 只有将画面设置分开了，新创建的
        /// </summary>
        public static uint ViewSet_ID_Start = ESystemSetInfoID.ROLE_DEPICT;  //画面设置ID起始位

        /// <summary>
        /// Set when the constructor registers its handlers, so RemoveEvents unregisters them only
        /// once.
        /// </summary>
        bool mAddeEvents;
        /// <summary>
        /// Makes Dispose run its body at most once.
        /// </summary>
        bool mDisposed;

        /// <summary>
        /// Each instance starts with mAddeEvents false, so construction always registers the
        /// handlers below.
        /// </summary>
        public SystemSetLogic()
        {
            if (!mAddeEvents)
            {
                mAddeEvents = true;
            }
            else
            {
                return;
            }

            // Command 131094 is also the id reqChangeSystemSetInfo sends, so replies to this
            // class's own requests come back through onUpdateSetInfo.
            SimpleSingleton<BridgeZone>.Instance.Regist(131094u, onUpdateSetInfo);

            PanelEvents.notifier.Regist("LOGIN_GAME_SUCCESS", onLoginGame);
            E_BattleEvent.sNotifier.Regist("CHANGE_LOCK_TYPE_SUCCEED", OnChanegLockType);
            SimpleSingleton<BattleCardModel>.Instance.InitEvent();
        }

        /// <summary>
        /// Persists a lock-type change from battle as the TARGET_SELECT setting, which also sends
        /// it to the server and notifies listeners.
        /// </summary>
        void OnChanegLockType(ref EventArguments e)
        {
            int lockType = (int)(e.param as IntValue);
            this.setInfoByID(ESystemSetInfoID.TARGET_SELECT, (uint)lockType);
        }

        /// <summary>
        /// Runs at login to fill in settings the stored list lacks, apply all values to GlobalData,
        /// and then broadcast the full list.
        /// </summary>
        void onLoginGame(ref EventArguments e){
            List<PbSetting> list = this.getSetInfo();

            List<TBL.X_Settings.Data.Values> newList = GetNewSettingData(list);
            if (newList != null && newList.Count > 0)
            {
                // Missing rows go to the server in one request and are also appended to the local
                // list, so later lookups by id find them.
                List<Setting> upList = new List<Setting>();
                //需要初始化值
                for (int i = 0, List_Count = newList.Count; i < List_Count; ++i)
                {
                    TBL.X_Settings.Data.Values newSetData = newList[i];

                    Setting newSetting = new Setting();
                    newSetting.id = (uint)newSetData.id;
                    // Setting.value is an int while PbSetting.value is a uint, so the table's init
                    // value is cast differently for each.
                    newSetting.value = newSetData.init;

                    upList.Add(newSetting);

                    PbSetting bouns = new PbSetting();
                    bouns.id = (uint)newSetData.id;
                    bouns.value = (uint)newSetData.init;

                    list.Add(bouns);
                }

                this.reqChangeSystemSetInfo(upList);
            }

            // Runs only after any missing rows have been appended, so the lookups inside it can
            // find ids that were new to this player.
            this.SetSystemValue();
            PanelEvents.notifier.DispatchCmd("UPDATE_SYSTEM_SETTING", list);
        }
        //获取需要重新初始化的设置数据
        private List<TBL.X_Settings.Data.Values> GetNewSettingData(List<PbSetting> list)
        {
            List<TBL.X_Settings.Data.Values> setList = TBL.X_Settings.Data.list;
            if (list.Count < setList.Count)
            {
                List<TBL.X_Settings.Data.Values> newList = new List<TBL.X_Settings.Data.Values>();
                for (int i = setList.Count, j = list.Count; j < i; ++j)
                {
                    newList.Add(setList[j]);
                }
                return newList;
            }
            return null;
        }


		 /// <summary>
		 /// Copies stored values into GlobalData. On/off settings count as on only when their value
		 /// is 1, and camera height is inverted, so CurIsNearMode is true whenever that value is
		 /// not 1.
		 /// </summary>
		 private void SetSystemValue()
		 {
			SimpleSingleton<DataManager>.Instance.GlobalData.CurSkillMode = (int)getSystemSetInfoByID(ESystemSetInfoID.SKILL_CANCEL).value;
			SimpleSingleton<DataManager>.Instance.GlobalData.CurSkillSend = (int)getSystemSetInfoByID(ESystemSetInfoID.SKILL_CASTING).value;
			SimpleSingleton<DataManager>.Instance.GlobalData.CurIsNearMode = !this.GetSysTemBoolByValue(getSystemSetInfoByID(ESystemSetInfoID.CAMERA_HEIGHT).value);
			SimpleSingleton<DataManager>.Instance.GlobalData.CurIsShake = GetSysTemBoolByValue(getSystemSetInfoByID(ESystemSetInfoID.SHOCK).value);
			SimpleSingleton<DataManager>.Instance.GlobalData.UseAssistAim = GetSysTemBoolByValue(getSystemSetInfoByID(ESystemSetInfoID.ASSIST_AIM).value);
			SimpleSingleton<DataManager>.Instance.GlobalData.QuickCasting = GetSysTemBoolByValue(getSystemSetInfoByID(ESystemSetInfoID.QUICK_CASTING).value);
			SimpleSingleton<DataManager>.Instance.GlobalData.DisplayName = (int)getSystemSetInfoByID(ESystemSetInfoID.DISPLAY_NAME).value;
			// A key binding of KeyCode.None (0) leaves the GlobalData key unchanged, so an unset
			// binding keeps whatever key GlobalData already holds.
			if (getSystemSetInfoByID(ESystemSetInfoID.SKILL1).value != (uint)UnityEngine.KeyCode.None)
			{
				SimpleSingleton<DataManager>.Instance.GlobalData.Skill1KeyCode = (UnityEngine.KeyCode)(int)getSystemSetInfoByID(ESystemSetInfoID.SKILL1).value;
			}

			if (getSystemSetInfoByID(ESystemSetInfoID.SKILL2).value != (uint)UnityEngine.KeyCode.None)
			{
				SimpleSingleton<DataManager>.Instance.GlobalData.Skill2KeyCode = (UnityEngine.KeyCode)(int)getSystemSetInfoByID(ESystemSetInfoID.SKILL2).value;
			}

			if (getSystemSetInfoByID(ESystemSetInfoID.SKILL3).value != (uint)UnityEngine.KeyCode.None)
			{
				SimpleSingleton<DataManager>.Instance.GlobalData.Skill3KeyCode = (UnityEngine.KeyCode)(int)getSystemSetInfoByID(ESystemSetInfoID.SKILL3).value;
			}

			if (getSystemSetInfoByID(ESystemSetInfoID.BULLET).value != (uint)UnityEngine.KeyCode.None)
			{
				SimpleSingleton<DataManager>.Instance.GlobalData.BulletKeyCode = (UnityEngine.KeyCode)(int)getSystemSetInfoByID(ESystemSetInfoID.BULLET).value;
			}

			if (getSystemSetInfoByID(ESystemSetInfoID.TALENT1).value != (uint)UnityEngine.KeyCode.None)
			{
				SimpleSingleton<DataManager>.Instance.GlobalData.Talent1KeyCode = (UnityEngine.KeyCode)(int)getSystemSetInfoByID(ESystemSetInfoID.TALENT1).value;
			}

			if (getSystemSetInfoByID(ESystemSetInfoID.TALENT2).value != (uint)UnityEngine.KeyCode.None)
			{
				SimpleSingleton<DataManager>.Instance.GlobalData.Talent2KeyCode = (UnityEngine.KeyCode)(int)getSystemSetInfoByID(ESystemSetInfoID.TALENT2).value;
			}

			SimpleSingleton<DataManager>.Instance.GlobalData.AtkQuickCast = GetSysTemBoolByValue(getSystemSetInfoByID(ESystemSetInfoID.QUICK_ATK_CAST).value);
		 }

        /// <summary>
        /// Only 1 maps to true; 0, 2 or any other value gives false.
        /// </summary>
        public bool GetSysTemBoolByValue(uint value)
        {
            return value == 1;
        }

        /// <summary>
        /// 请求改变到服务端
        /// </summary>
        /// <param name="list"></param>
        public void reqChangeSystemSetInfo(List<Setting> list)
        {
            // Wraps the given settings in one SettingReq; an empty list still sends a request with
            // no entries.
            SettingReq req = new SettingReq();
            for (int i = 0, List_Count = list.Count; i < List_Count; ++i)
            {
                Setting t = list[i];
                req.setting_list.Add(t);
            }

            SimpleSingleton<NetworkManager>.Instance.SendCmd(131094u, req);
        }

        /// <summary>
        /// Sends every setting whose table type equals index, using the current stored values, so
        /// saving one settings page resends all of that page's entries together.
        /// </summary>
        public void reqChangeSetInfoByType(int index)
        {
            List<TBL.X_Settings.Data.Values> setList = TBL.X_Settings.Data.list;
            List<Setting> list = new List<Setting>();
            for (int i = 0, listCount = setList.Count; i < listCount; ++i)
            {
                TBL.X_Settings.Data.Values setData = setList[i];
                // Rows of other types are skipped; the type value is the page index that
                // SystemSetModel passes in.
                if (setData.type != index)
                    continue;
                PbSetting setting = getSystemSetInfoByID((uint)setData.id);
                Setting t = new Setting();
                t.id = setting.id;
                t.value = (int)setting.value;
                list.Add(t);
            }
            reqChangeSystemSetInfo(list);
        }

        /// <summary>
        /// 接受服务端同步信息，与请求改变信息的返回公用此接口
        /// </summary>
        /// <param name="rspt"></param>
        void onUpdateSetInfo(IExtensible rspt)
        {
            // A non-zero ret shows the server's error text as a tip and applies none of the
            // returned settings.
            SettingRsp rsp = rspt as SettingRsp;
            if (rsp.ret.ret != 0)
            {
                UIPanelManager.ShowTipsWithoutBtnForCanvas2(rsp.ret.GetErrorNoteStringById(), true, false, 0);
                return;
            }
            List<Setting> list = rsp.setting_list;
            for (int i = 0, List_Count = list.Count; i < List_Count; ++i)
            {
                Setting setting = list[i];
                // While in a battle scene, server values for TARGET_SELECT are skipped, so the
                // lock type changed in battle through OnChanegLockType is not overwritten by the
                // reply.
                if (!SimpleSingleton<GlobalFunction>.Instance.IsInBattleScene() || setting.id != ESystemSetInfoID.TARGET_SELECT)
                {
                    // The value is applied locally only; an id not in the list changes nothing.
                    PbSetting info = getSystemSetInfoByID(setting.id);
                    if (info != null)
                    {
                        info.value = (uint)setting.value;
                        // Each updated entry is dispatched by itself, so listeners receive one
                        // single-item list per setting.
                        PanelEvents.notifier.DispatchCmd("UPDATE_SYSTEM_SETTING", new List<PbSetting> { info });
                    }
                }
            } 
        }

        /// <summary>
        /// 设置ID，赋值 
        /// </summary>
        public void setInfoByID(uint id, uint value)
        {
            List<PbSetting> source = getSetInfo();

            List<PbSetting> list = new List<PbSetting>();

            List<Setting> sList = new List<Setting>();

            for (int i = 0, List_Count = source.Count; i < List_Count; ++i)
            {
                PbSetting info = source[i];
                if (id != info.id)
                    continue;
                info.value = value;
                list.Add(info);

                Setting setting = new Setting();
                setting.id = id;
                setting.value = (int)value;
                sList.Add(setting);

                // The request and dispatch sit inside the match branch, and break ends the loop
                // after the first match, so only one entry per id is changed.
                reqChangeSystemSetInfo(sList);

                PanelEvents.notifier.DispatchCmd("UPDATE_SYSTEM_SETTING", list);

                break;
            }
        }

        /// <summary>
        /// 根据ID获取信息
        /// </summary>
        public PbSetting getSystemSetInfoByID(uint id)
        {
            List<PbSetting> list = getSetInfo();
            for (int i = 0, length = list.Count; i < length; ++i)
            {
                PbSetting info = list[i];
                if (info.id == id)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// All reads and writes in this class go through the setting list stored in the player's
        /// role info.
        /// </summary>
        List<PbSetting> getSetInfo()
        {
            PbRoleSettingInfo setListInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.setting_info;
            return setListInfo.setting_list;
        }

        /// <summary>
        /// Undoes exactly the registrations made in the constructor. The flag is cleared first, so
        /// a second call does nothing.
        /// </summary>
        void RemoveEvents()
        {
            if (mAddeEvents)
            {
                mAddeEvents = false;
            }
            else
            {
                return;
            }

            SimpleSingleton<BridgeZone>.Instance.Remove(131094u, onUpdateSetInfo);

            PanelEvents.notifier.Remove("LOGIN_GAME_SUCCESS", onLoginGame);
            E_BattleEvent.sNotifier.Remove("CHANGE_LOCK_TYPE_SUCCEED", OnChanegLockType);
            SimpleSingleton<BattleCardModel>.Instance.RemoveEvent();
        }

        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            // The base panel logic is disposed before this class's event handlers are removed.
            base.Dispose();
            RemoveEvents();
        }

        public struct SystemSettingInfo
        {
            int id, value;
        }
    }
}

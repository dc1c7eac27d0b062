/*
 * Holds three UI helpers: a struct that keeps a Text showing a number between two fixed strings, a
 * gate that decides whether features are open, and the key tables that gate uses. InitBlockList
 * stores the blocked (type, id) pairs from the login response in a static set. IsOpen and
 * ClickOpen then treat any listed key as closed, and before the set exists they treat every key as
 * open. IsFunctionOpen combines that set, ModelActiveConfig flags and, for runes, a mode check,
 * and it shows a tip whenever it answers false. E_BlockFuncion pairs E_BlockFuncionType values
 * with ids to build those keys.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// Caches the last number it wrote so that repeated calls with the same value skip the Text
    /// update. Being a struct, it is copied on assignment, so call the setters on the stored field
    /// itself; a copy keeps its own Number, and the two caches drift apart.
    /// </summary>
    public struct UITextNumberTool
    {
        public UITextNumberTool(Text text, string frontStr, string backStr)
        {
            mText = text;
            front = frontStr;
            back = backStr;
            // Number starts at -1, so the following call with 0 always passes the change check and
            // writes the text.
            Number = -1;
            SetText(0);
        }

        // 由字符串的id来初始化分数字符串
        public UITextNumberTool(Text text, string frontStr, int backStrId)
        {
            mText = text;
            front = frontStr;
            // SetTextByFormat uses this looked-up string as the format pattern, so it is expected
            // to contain {0}. Invalid braces make string.Format throw, already during
            // construction.
            back = backStrId.GetStringById();
            Number = -1;
            SetTextByFormat(0);
        }

        /// <summary>
        /// Concatenates front, number and back; for example, front "Lv.", back "" and number 3 give
        /// "Lv.3". It is skipped when mText is null or destroyed (Unity's bool conversion) or when
        /// the number is unchanged.
        /// </summary>
        public void SetText(int number)
        {
            if (mText && Number != number)
            {
                Number = number;
                mText.text = front + number + back;
            }
        }

        // 设置数字的显示方式
        public void SetTextByFormat(int number)
        {
            // Number is shared with SetText, so switching between the two setters with the same
            // number writes nothing.
            if (mText && Number != number)
            {
                Number = number;
                // back is the format pattern and front is prefixed unformatted; for example, front
                // "", back "{0}/10" and number 4 give "4/10".
                string fromatstr = front + string.Format(back, number);
                mText.SetText(fromatstr);
            }
        }

        public String front;
        public String back;
        /// <summary>
        /// Holds the last value written. It is public, so setting it from outside decides whether
        /// the next setter call is skipped.
        /// </summary>
        public int Number;
        Text mText;
    }

    public class FuncOpenUtils
    {
        /// <summary>
        /// Set to true by InitBlockList and not reset anywhere in this class.
        /// </summary>
        public static bool IsInited = false;
        /// <summary>
        /// Null until InitBlockList runs; while it is null, IsOpen reports every key as open.
        /// </summary>
        static HashSet<IntXY> BlockList = null;

        /// <summary>
        /// Replaces the whole set on each call, so only the latest login response decides what is
        /// blocked, and a null list yields an empty set that opens everything. Each entry becomes a
        /// key with x = block_type and y = block_id, the same layout E_BlockFuncion uses for its
        /// keys.
        /// </summary>
        public static void InitBlockList(List<LoginRsp.FunctionBlock> dataList)
        {
            IsInited = true;
            BlockList = new HashSet<IntXY>();
            if(dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    LoginRsp.FunctionBlock block = dataList[i];
                    IntXY key = new IntXY();
                    key.x = (int)block.block_type;
                    key.y = (int)block.block_id;
                    // The Contains check skips duplicate entries, which HashSet.Add would also
                    // ignore.
                    if(!BlockList.Contains(key))
                    {
                        BlockList.Add(key);
                    }
                }
            }
        }

        /// <summary>
        /// A key is open unless it is in the set; for example, after a response that blocks (3, 1),
        /// IsOpen(E_BlockFuncion.STORE) returns false.
        /// </summary>
        public static bool IsOpen(IntXY key)
        {
            return BlockList!=null ? !BlockList.Contains(key) : true;
        }

        /// <summary>
        /// Gives the same answer as IsOpen, but when the key is closed it also shows the tip for
        /// string 100001.
        /// </summary>
        public static bool ClickOpen(IntXY key)
        {
            if(!IsOpen(key))
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ids without a case are open, and 25 and 57 both go to the rune check. The chosen check
        /// shows a tip when it answers false, so a call made only to read the state still displays
        /// a message.
        /// </summary>
        public static bool IsFunctionOpen(int modelId)
        {
            bool funcOpen = true;
            switch (modelId)
            {
                case 25:
                case 57:
                    funcOpen = IsRunOpened();
                    break;
                case 22:
                    funcOpen = IsStoreOpened();
                    break;
                case 21:
                    funcOpen = IsAchievementOpen();
                    break;
                case 16:
                    funcOpen = IsBackpackOpen();
                    break;
                case 14:
                    funcOpen = IsMailOpen();
                    break;
                case 11:
                    funcOpen = IsFriendOpen();
                    break;
                default:
                    break;
            }
            return funcOpen;
        }

        /// <summary>
        /// 符文是否开启
        /// </summary>
        public static bool IsRunOpened()
        {
            // The config flag is checked first; when it is off the notice is shown and runes stay
            // closed.
            bool check = false;
            if (!ModelActiveConfig.IsRuneOpen)
            {
                UIPanelManager.ShowTipsWithText(100001.GetStringById());
                return false;
            }

            // Second gate: a blocked RUNE key gives the same 100001 tip as the config flag.
            bool isOpen = FuncOpenUtils.IsOpen(E_BlockFuncion.RUNE);

            if (!isOpen)
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                check = false;
            }
            else
            {
                // Third gate asks UIGlobalFunction about mode 25, the same id that IsFunctionOpen
                // maps to this method.
                StateEnum.CheckResult result = UIGlobalFunction.Instance.IsModeOpened(25);
                if (result.isOpen) check = true;
                else
                {
                    // reasonType 1 picks string 63092 and any other value picks 63093, and
                    // reasonValue fills the string's argument; for example, reasonType 1 with
                    // reasonValue 10 formats 63092 with "10".
                    int stringid = result.reasonType == 1 ? 63092 : 63093;
                    string str = stringid.GetStringById(result.reasonValue.ToString());
                    UIPanelManager.ShowTipsWithText(str);
                    check = false;
                }
            }
            return check;
        }

        static bool IsStoreOpened()
        {
            bool isOpen = FuncOpenUtils.IsOpen(E_BlockFuncion.STORE);
            // Closed when the STORE key is blocked or the config flag is off, and either case
            // shows tip 100001. Past this check isOpen is true, so the method returns true.
            if (!isOpen && !isOpen || !ModelActiveConfig.IsStoreOpen)
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            return isOpen;
        }

        /// <summary>
        /// The achievement, backpack, mail and friend checks read only their ModelActiveConfig
        /// flag; their E_BlockFuncion keys are not consulted here.
        /// </summary>
        static bool IsAchievementOpen()
        {
            if (!ModelActiveConfig.IsAchivementOpen)
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            return true;
        }

        static bool IsBackpackOpen()
        {
            if (!ModelActiveConfig.IsBackpackOpen)
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            return true;
        }

        static bool IsMailOpen()
        {
            if (!ModelActiveConfig.IsMailOpen)
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            return true;
        }

        static bool IsFriendOpen()
        {
            if (!ModelActiveConfig.IsFriendModeOpen)
            {
                string text = 100001.GetStringById();
                UIPanelManager.ShowTipsWithText(text);
                return false;
            }
            return true;
        }

    }

    /// <summary>
    /// Static IntXY keys for FuncOpenUtils.IsOpen: x is a block type and y an id within that type,
    /// and a key is closed only when the login response lists that exact pair. Ids repeat across
    /// types; for example, STORE is (3, 1), SYNC_REPORT is (5, 1) and DELTA_DNA is (6, 1), so both
    /// parts matter.
    /// </summary>
    public class E_BlockFuncion
    {
        /// <summary>
        /// 练习赛模式
        /// </summary>
        public static IntXY TRANING_MODE = new IntXY(E_BlockFuncionType.GAME_MODE, 7);
        /// <summary>
        /// 随机乱斗模式
        /// </summary>
        public static IntXY RANDOM_FIGHT = new IntXY(E_BlockFuncionType.GAME_MODE, 2);
        /// <summary>
        /// 占领战车模式模式
        /// </summary>
        public static IntXY OCCUPY_CAR = new IntXY(E_BlockFuncionType.GAME_MODE, 4);
        /// <summary>
        /// 三路护送模式(塔防模式)
        /// </summary>
        public static IntXY THREE_ESCORT_TOWER = new IntXY(E_BlockFuncionType.GAME_MODE, 6);
        /// <summary>
        /// 王者模式
        /// </summary>
        public static IntXY KING_MODE = new IntXY(E_BlockFuncionType.GAME_MODE, 13);
        /// <summary>
        /// 首胜跟新
        /// </summary>
        public static IntXY FIRST_WIN_UPDATE = new IntXY(E_BlockFuncionType.OTHER, 8);
        /// <summary>
        /// 自动开始
        /// </summary>
        public static IntXY AUTO_SURE_START = new IntXY(E_BlockFuncionType.OTHER, 9);
        /// <summary>
        /// 更多玩法
        /// </summary>
        public static IntXY MORE_GAME_MODEL = new IntXY(E_BlockFuncionType.GAME_MODE, 8);
        /// <summary>
        /// 仙的卡片
        /// </summary>
        public static IntXY FERENDO_CARD = new IntXY(E_BlockFuncionType.CARD, 10021003);
        /// <summary>
        /// 符文系统
        /// </summary>
        public static IntXY RUNE = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 2);
        /// <summary>
        /// 商店
        /// </summary>
        public static IntXY STORE = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 1);
        /// <summary>
        /// 排位赛
        /// </summary>
        public static IntXY RANK_BATTLE = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 3);
        /// <summary>
        /// 简单竞技场
        /// </summary>
        public static IntXY SIMPLE_BATTLE = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 4);
        /// <summary>
        /// 签到功能
        /// </summary>
        public static IntXY SIGNIN_MODEL = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 5);
        /// <summary>
        /// 卡片系统
        /// </summary>
        public static IntXY CARD = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 6);
        /// <summary>
        /// 商店限时免费 
        /// </summary>
        public static IntXY FreeHeroPageInStore = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 7);
        /// <summary>
        /// 购买功能
        /// </summary>
        public static IntXY PurchaseFunction = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 8);
        /// <summary>
        /// 首冲模块
        /// </summary>
        public static IntXY FirstRecharge = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 9);
        /// <summary>
        /// 充值模块
        /// </summary>
        public static IntXY RechargeModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 10);
        /// <summary>
        /// 背包模块
        /// </summary>
        public static IntXY BackpackModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 11);
        /// <summary>
        /// 成就模块
        /// </summary>
        public static IntXY AchivementModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 12);
        /// <summary>
        /// 好友模块
        /// </summary>
        public static IntXY FriendModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 13);
        /// <summary>
        /// 邮件模块
        /// </summary>
        public static IntXY MailModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 14);
        /// <summary>
        /// 个人信息
        /// </summary>
        public static IntXY PersonalInfoModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 15);
        /// <summary>
        /// 系统设置
        /// </summary>
        public static IntXY SystemSettingModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 16);
        /// <summary>
        /// 每日任务
        /// </summary>
        public static IntXY DailyTaskModel = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 17);
        /// <summary>
        /// 战争迷雾
        /// </summary>
        public static IntXY FogOfWarMode = new IntXY(E_BlockFuncionType.OTHER, 6);
        /// <summary>
        /// 符文攻击模式
        /// </summary>
        public static IntXY RUNE_ATTACK = new IntXY(E_BlockFuncionType.RUNE_MODE, 7100);

        /// <summary>
        /// 同步上报, 上报玩家客户端帧频与帧靖危险动作
        /// </summary>
        public static IntXY SYNC_REPORT = new IntXY(E_BlockFuncionType.OTHER, 1);

        /// <summary>
        /// GM入口
        /// </summary>
        public static IntXY GM_ENTRANCE = new IntXY(E_BlockFuncionType.OTHER, 2);
        /// <summary>
        /// 只玩5v5
        /// </summary>
        public static IntXY ONLY_5V5 = new IntXY(E_BlockFuncionType.OTHER, 3);
        /// <summary>
        /// DeltaDNA
        /// </summary>
        public static IntXY DELTA_DNA = new IntXY(E_BlockFuncionType.DeltaDNA, 1);
        /// <summary>
        /// PC开启Facebook
        /// </summary>  
        public static IntXY FACEBOOK_PC = new IntXY(E_BlockFuncionType.DeltaDNA, 2);
        /// <summary>
        /// 惩罚功能
        /// </summary>
        public static IntXY PUNISH_FUNCTION = new IntXY(9, 0);
        /// <summary>
        /// 关键节点日志红点上报功能
        /// </summary>
        public static IntXY CRITICAL_LOG_FUNCTION = new IntXY(5, 4);

        /// <summary>
        /// Resolves to (3, 18), one past DailyTaskModel's (3, 17) among the system-module keys.
        /// </summary>
        public static IntXY RATE_APP = new IntXY(E_BlockFuncionType.SYYTEM_MODE, 18);

        /// <summary>
        /// 缩水之前的战斗界面
        /// </summary>
        public static IntXY PRE_DISPLAY = new IntXY(5, 5);
        /// <summary>
        /// 创建角色之后引导
        /// </summary>
        public static IntXY GUIDE_AFTER_CREATE_ROLE = new IntXY(11, 1);

        /// <summary>
        /// 神秘商店
        /// </summary>
        public static IntXY MYSTERY_SHOP = new IntXY(12, 1);

        /// <summary>
        /// 黄金宝盒
        /// </summary>
        public static IntXY GLOD_BOX = new IntXY(13, 1);

        /// <summary>
        /// "出生效果"是否采用帧同步模拟模式， 1采用， 0采用数据下发模式
        /// </summary>
        public static IntXY BATTLE_EFFECT_BORN_JIASHU = new IntXY(10, 1);
        /// <summary>
        /// "击杀效果"是否采用帧同步模拟模式， 1采用， 0采用数据下发模式
        /// </summary>
        public static IntXY BATTLE_EFFECT_KILL_EFFECT = new IntXY(10, 2);
        /// <summary>
        /// 启用动画事件功能块
        /// </summary>
        public static IntXY USE_ANIM_ENABLE = new IntXY(5, 7);

    }


    /// <summary>
    /// Constant x values for E_BlockFuncion keys, compared with the block_type sent at login.
    /// Several keys pass literal type numbers instead: (5, 4), (5, 5) and (5, 7) equal OTHER's
    /// value 5, while types 9 to 13 have no constant here.
    /// </summary>
    public class E_BlockFuncionType
    {
        /// <summary>
        /// 游戏模式
        /// </summary>
        public const int GAME_MODE = 1;
        /// <summary>
        /// 卡片类型
        /// </summary>
        public const int CARD = 2;
        /// <summary>
        /// 系统模块
        /// </summary>
        public const int SYYTEM_MODE = 3;
        /// <summary>
        /// 符文模式
        /// </summary>
        public const int RUNE_MODE = 4;
        /// <summary>
        /// 其他模块
        /// </summary>
        public const int OTHER = 5;
        /// <summary>
        /// DeltaDNA相关
        /// </summary>
        public const int DeltaDNA = 6;

        /// <summary>
        /// 英雄相关
        /// </summary>
        public const int HERO = 7;

        /// <summary>
        /// 道具相关
        /// </summary>
        public const int ITEMS = 8;
    }
}

/*
 * StateEnum groups the enums, integer and uint code sets and plain parameter classes shared by the
 * hero lists, store, chat, match and tip panels. Most members are data only. The panel parameter
 * classes reuse their instances through a static XPool, and CameraForShowModePosInfo stores a
 * camera pose as serializable floats. Steam is an empty class.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// StateEnum is only a container; all of its nested types are reached as StateEnum.Name.
    /// </summary>
    public class StateEnum
    {
        /// <summary>
        /// Tab界面的类型
        /// </summary>
        public enum EHeroStype
        {
            /// <summary>
            /// ALL = 0 sits beside the four hero types, so 0 means no type filter.
            /// </summary>
            ALL = 0,
            /// <summary>
            /// 攻击型
            /// </summary>
            ATTACK = 1,
            /// <summary>
            /// 激进型
            /// </summary>
            RADICAL = 2,
            /// <summary>
            /// 辅助型
            /// </summary>
            HELP = 3,
            /// <summary>
            /// 防守型
            /// </summary>
            TANK = 4,
        };

        /// <summary>
        /// The hero's tag sprite: 0 none, then limited time, trial and new, in the order the note
        /// text is chosen.
        /// </summary>
        public enum HeroStateType
        {
            /// <summary>
            /// Starting at 1 leaves 0 free for heroes with no tag; TRAIL and NEW follow as 2 and 3.
            /// </summary>
            HOT = 1,
            TRAIL,
            NEW,
        }

        public class HERO_STATE
        {
            /// <summary>
            /// These hero state codes are plain ints, not an enum, so any int can be stored where a
            /// state is expected.
            /// </summary>
            public const int STATE_NORMAL = 0;
            public const int STATE_NEW = 1;
            public const int STATE_TEMPORARY = 2;
            public const int STATE_EXPERIENCE = 3;
        }

        public class GameTeamMode
        {
            /// <summary>
            /// Each value equals the player count per side, which is why 4 is skipped and 5V5 is 5.
            /// </summary>
            public const int TEAMER_1V1 = 1;
            public const int TEAMER_2V2 = 2;
            public const int TEAMER_3V3 = 3;
            public const int TEAMER_5V5 = 5;
        }

/// <summary>
/// 道具时效性
/// </summary>
        public class ItemValidPeriodParam
        {
            //是否是新道具，如果是则显示方块 new 的工共图标
            public bool IsNew = false;

            //是否是试用道具，显示工共图标，试用icon
            public bool IsTrial = false;

            //是否是活动结束后冻结的道具，显示工共图标，活动结束icon
            public bool IsLimitedTime = false;
        }

        /// <summary>
        /// 世界进场景弹出消息类型
        /// </summary>
        public class WorldMessageType
        {
            /// <summary>
            /// The message codes are uint, so they compare directly with unsigned fields without a
            /// cast.
            /// </summary>
            public const uint NORMAL_MESSAGE = 0;
            public const uint SMALL_SPEAKER  = 1;
            public const uint BIG_SPEAKER    = 2;
            public const uint PUSH_ITEM_NOTIFLY = 3;//系推送消息
        }

        /// <summary>
        /// 英雄展示位置 默认为0， 左边为 1 反之 2
        /// </summary>
        public class HeroShowModePos
        {
            public const uint LEFT = 0;
            public const uint MIDDLE = 1;
            public const uint RIGHT = 2;
        }

        public class SmallTipsPanelParam
        {
            
            //父节点
            public GameObject obj  = null;
            //ItemId
            public int ItemId;
            //icon Sprite
            public Sprite IconSprite = null;
            //名字Id
            public int TitleId;
            //内容Id
            public int ContentId;
            //frame Sprite
            public Sprite FrameSprite = null;
            //屏幕位置
            public Vector2 ScreenPos = Vector2.zero;
            //顶部显示标题
            public string Title  = String.Empty;
            //剩余预览次数
            public string ContentStr = String.Empty;

            /// <summary>
            /// ShowMask turns on the overlay, and MaskShape chooses its form, starting at 1.
            /// </summary>
            public bool ShowMask = false;

            public int MaskShape = 1;
        }

        public class TalentDescInfoTipPanelParam
        {
            public GameObject Obj = null;
            public Vector2 ScreenPos = Vector2.zero;
            /// <summary>
            /// HeroId is uint and defaults to 0.
            /// </summary>
            public uint HeroId = 0;
            
            public bool ShowLearnedTag = false;
            
            //已学习的天赋列表
            public int[] mLearnedTalentRecord = null ;
            //是否查看英雄详细页
            public Action CallBack = null;
        }

        public class PanelTipsGameOnListParam
        {
            /// <summary>
            /// mTournaments is the list shown, and BtnOkAction receives whichever tournament was
            /// chosen.
            /// </summary>
            public List<GameonTournamentInfo> mTournaments = null;

            public string Content = null;
            public string MessageTips = null;
            public string Title = null;

            public Action<GameonTournamentInfo> BtnOkAction = null;

            /// <summary>
            /// The static pool is shared by every panel of this type. Get hands out an instance and
            /// Release returns this one, so a caller should stop using an instance once it has
            /// released it.
            /// </summary>
            public static XPool<PanelTipsGameOnListParam> s_Pool = new XPool<PanelTipsGameOnListParam>();
            public static PanelTipsGameOnListParam Get()
            {
                return s_Pool.Get();
            }

            public void Release()
            {
                s_Pool.Put(this);
            }
        }

        //*** 紧急优化减少GC
        public class PanelTipsGameOnInputCodeParam
        {
            public string MessageTips = null;
            public string HintTips = null;
            public bool showInputField = true;
            public GameonTournamentInfo info = null;
            /// <summary>
            /// BtnOkAction receives the code that was typed in. showInputField starts as true, so
            /// the field is shown unless a caller turns it off.
            /// </summary>
            public Action<string> BtnOkAction = null;

            public static XPool<PanelTipsGameOnInputCodeParam> s_Pool = new XPool<PanelTipsGameOnInputCodeParam>();
            public static PanelTipsGameOnInputCodeParam Get()
            {
                return s_Pool.Get();
            }

            public void Release()
            {
                s_Pool.Put(this);
            }
        }

        public class PanelTipsWithTwoBtnParam
        {
            public string Content = null;
            public string LeftBtnTip = null;
            public string RightBtnTip = null;
            public string Title = null;

            /// <summary>
            /// Each button has its own callback; either one can stay null.
            /// </summary>
            public Action BtnLeftCallBack = null;
            public Action BtnRightCallBack = null;

            public static XPool<PanelTipsWithTwoBtnParam> s_Pool = new XPool<PanelTipsWithTwoBtnParam>();
            public static PanelTipsWithTwoBtnParam Get()
            {
                return s_Pool.Get();
            }

            public void Release()
            {
                s_Pool.Put(this);
            }
        }

        /// <summary>
        /// 宝箱预览参数描述
        /// </summary>
        public class ChestTipsParam
        {
            //父节点
            public GameObject Obj = null;
           
            public Sprite ChestSPrite = null;
            //屏幕位置
            public Vector2 ScreenPos = Vector2.zero;
            //宝箱名字Id
            public int ChestNameId;
            //宝箱Id
            public int ChestId;
            //Ui相机
            public Camera UiCamera = null;
            //宝箱内容
            public List<ChestContentItems> Items = null;
        };

        /// <summary>
        /// 宝箱内容
        /// </summary>
        public class ChestContentItems
        {
            public int ItemId;
            public string ItemIcon = null;
            public int ItemCount;
            /// <summary>
            /// isChest marks an entry that is itself a chest, and DescNoteId selects its
            /// description text, with 0 by default.
            /// </summary>
            public bool isChest = false;
            public int DescNoteId = 0;
        };

        public class MatchServerData
        {
            public proto.MatchGameGetPingSvrRsp.GameZoneInfo ZoneInfo = null;
            /// <summary>
            /// NetDelay starts at 1000 and is kept as an int beside the zone it belongs to.
            /// </summary>
            public int NetDelay = 1000;
        }


        //影秀机位置
        [System.Serializable]
        public class CameraForShowModePosInfo
        {
            public float PosX;
            public float PosY;
            public float PosZ;
            public float RotationX;
            public float RotationY;
            public float RotationZ;
            public float RotationW;

            /// <summary>
            /// The pose is stored as seven separate floats, with the quaternion in x, y, z, w
            /// order, so the class can be serialized field by field and rebuilt from them.
            /// </summary>
            public CameraForShowModePosInfo(Vector3 vec,Quaternion rotation)
            {
                PosX = vec.x;
                PosY = vec.y;
                PosZ = vec.z;
                RotationX = rotation.x;
                RotationY = rotation.y;
                RotationZ = rotation.z;
                RotationW = rotation.w;
            }

            /// <summary>
            /// The parameterless constructor leaves all seven fields at zero.
            /// </summary>
            public CameraForShowModePosInfo()
            {
                
            }
        }
        public class StorePage
        {
            /// <summary>
            /// StorePage uses the same values 0 to 6 as the first seven StoreItemType codes.
            /// </summary>
            public const int PROPAGANDAPOSTER = 0;
            public const int SELLING = 1;
            public const int NEWPRODUCT = 2;
            public const int HEROS = 3;
            public const int SKINS = 4;
            public const int PACKS = 5;
            public const int TOOLS = 6;
        }

        public class PreSceneModeBeforGotoMainScene
        {
            public const int LOGIIN_SCENE = 0;
            public const int RESELECT_HERO = 1;
            public const int COME_BACK_TO_MAINSCENE = 2;
            public const int GAME_OVER = 3;
            //需要一个标记位记录下跳转页面的状态
            public const int CUSTOM = 4;
        }

        public class OperationViewOpenPanelParam
        {
            public int PageId;
            public int Param;
        }

        public class RuneType
        {
            /// <summary>
            /// RuneType and RuneColorType hold the same three values, 1 to 3.
            /// </summary>
            public const int RUNE_RED_TYPE = 1;
            public const int RUNE_GREEN_TYPE = 2;
            public const int RUNE_BLUE_TYPE = 3;
        }

        public class StoreItemType
        {
            public const int PROPAGANDEA_POSTER = 0;
            public const int SELLING = 1;
            public const int NEW_PRODUCT = 2;
            public const int HEROS = 3;
            public const int SKINS = 4;
            public const int PACKS = 5;
            public const int TOOLS = 6;
            public const int DRAWBOX = 7;
            public const int FREEHERO = 8;
            public const int RUNECHEST = 9;
            public const int WHEELBOX = 10;
            public const int FREERAGGLE = 11;
            public const int MYSTERMALL = 12;
            /// <summary>
            /// The codes jump from 12 to 20, leaving 13 to 19 unused, and 21 flags items whose id
            /// has to be worked out.
            /// </summary>
            public const int UNACTIVE_ITEMS = 20;
            public const int NEEDCALCULATEITEMID = 21;
        }

        public class BottonBtnsModeIndex
        {
            /// <summary>
            /// -1 means no bottom tab is selected, while 0 to 6 name the tabs.
            /// </summary>
            public const int NO_SELECTED_PAGE = -1;
            public const int STORE = 0;
            public const int HEROS = 1;
            public const int RUNE = 2;
            public const int BACKPACK = 3;
            public const int ACHIEVEMENT = 4;
            public const int MAIL = 5;
            public const int FRIENDS = 6;
        }

        public class ChatItemMsgType
        {
            public const  uint MYSELF = 0;
            public const  uint NORMAL = 1;
            /// <summary>
            /// The chat codes are not in order (0, 1, 5, 7, 6, 8, 9), so they cannot be treated as
            /// a continuous range.
            /// </summary>
            public const  uint FRIEND = 5;
            public const  uint SMALL_SPEAKER = 7;
            public const uint BIG_SPEAKER = 6;
            public const uint VIP = 8;
            public const uint MY_SMALL_SPEAKER = 9;
        }

        public class PunishMentData
        {
            public bool IsInPunishimenting = false;
            public uint PunishmentType = 0;
            /// <summary>
            /// PunishmentType and PunishmentEndTime are uint, with 0 meaning none.
            /// </summary>
            public uint PunishmentEndTime = 0;
        }

        public class GameModeType
        {
            /// <summary>
            /// Ranked play is 1, and the AI, training and player modes follow as 2 to 5.
            /// </summary>
            public const int MODE_TPYE_P_AI = 2;
            public const int MODE_TYPE_AI = 3;
            public const int MODE_TYPE_TRAIN = 4;
            public const int MODE_TYPE_RANK = 1;
            public const int MODE_TYPE_PLAYER = 5;
        }

        public class CheckResult
        {
            public bool isOpen;
            /// <summary>
            /// reasonType and reasonValue say why something is closed, where reasonValue is either
            /// an id or a date.
            /// </summary>
            public int reasonType;   //关闭操作类型 1：关闭操作
            public int reasonValue;  //关闭值    1： Id 2：日期
        }

        public class RuneColorType
        {
            public const int RUNE_RED_TYPE = 1;
            public const int RUNE_GREEN_TYPE = 2;
            public const int RUNE_BLUE_TYPE = 3;
        }

        public class BattleEffectType
        {
            /// <summary>
            /// The two battle effects are numbered from 1, so 0 means no effect.
            /// </summary>
            public const int BORN_ACCELERATE_EFFECT = 1;
            public const int KILL_EFFECT = 2;
        }

        public class WorldBgType
        {
            public const int NORMAL = 0;
            public const int WORLD_CUP = 1;
            public const int SUMMER = 2;
            public const int OTHER_SCENE = 3;
        }

        public static class CheckBeginCompetitiveConditionCode
        {
            /// <summary>
            /// 0 means the player may start a competitive match, and any other value is the reason
            /// they cannot.
            /// </summary>
            public const int OK = 0;
            public const int LEVEL_LOW = 1;
            public const int HERO_COUNT_NOT_ENOUGH = 2;
        }
    }

    /// <summary>
    /// Steam has no members.
    /// </summary>
    public class Steam
    {
    }
}

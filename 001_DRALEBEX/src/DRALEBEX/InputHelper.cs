/*
 * Holds input settings shared across the game as static state. The skill, bullet and talent key
 * codes start at built-in defaults and take their saved values, along with the quick-cast flags,
 * when Init or RefreshKey reads DataManager's global data; RefreshKey also makes an active PC
 * skill sender rebuild its buttons. GetCurrentUIMode derives the UI mode from GameConfig once and
 * caches it. Further helpers turn key codes into display text, look up skill records, and set the
 * mouse cursor texture and lock mode by scene.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class InputHelper
    {
        public static KeyCode Skill1KeyCode = KeyCode.Q;
        public static KeyCode Skill2KeyCode = KeyCode.E;
        public static KeyCode Skill3KeyCode = KeyCode.R;
        public static KeyCode BulletKeyCode = KeyCode.F;
        public static KeyCode Talent1KeyCode = KeyCode.Alpha1;
        public static KeyCode Talent2KeyCode = KeyCode.Alpha2;
        public static bool IsQuickSkill;
        public static bool IsInPC;
        public static bool IsAtkQuick = true;

        static string pathNormal = "SteamUI/UIAtlas/battle_mouse_normal";
        static string pathSight = "SteamUI/UIAtlas/battle_mouse_sight";
        private static PlatFormUI mPlatFormUI;
        private static bool isPCCtrl;
        private static bool mCanUseSkill = true;

        public static bool CanUseSkill
        {
            get
            {
                return mCanUseSkill;
            }
            set
            {
                mCanUseSkill = value;
            }
        }
        public static bool IsPCCtrl
        {
            get
            {
                return false;
            }
        }

        public static PlatFormUI GetCurrentUIMode()
        {
            // Once a mode other than eNone is stored it is returned as is, so later changes to
            // GameConfig.GamePlatFormMode are not seen.
            if (mPlatFormUI != PlatFormUI.eNone)
            {
                return mPlatFormUI;
            }

            // A platform mode that is neither mobile nor Steam leaves the field unchanged, and the
            // lookup repeats on the next call.
            if (GameConfig.GamePlatFormMode == PlatFormMode.MobileMode)
            {
                mPlatFormUI = PlatFormUI.eMobileUI;
            }
            else if (GameConfig.GamePlatFormMode == PlatFormMode.SteamMode)
            {
                mPlatFormUI = PlatFormUI.eSteamUI;
            }
            return mPlatFormUI;
        }

        
        /// <summary>
        /// Until this runs, the key fields keep the defaults declared above rather than the
        /// player's saved bindings.
        /// </summary>
        public static void Init(bool isPC)
        {
            IsInPC = isPC;
            RefreshKey();
        }
        public static void RefreshKey()
        {
            Skill1KeyCode = DataManager.Instance.GlobalData.Skill1KeyCode;
            Skill2KeyCode = DataManager.Instance.GlobalData.Skill2KeyCode;
            Skill3KeyCode = DataManager.Instance.GlobalData.Skill3KeyCode;
            BulletKeyCode = DataManager.Instance.GlobalData.BulletKeyCode;
            // At this point the three skill keys and the bullet key are already updated, but the
            // talent keys and cast flags are not.
            if(SkillSenderBase.Current!=null && SkillSenderBase.Current is PCSkillSender)
            {
                PCSkillSender p = SkillSenderBase.Current as PCSkillSender;
                p.BtnKeyInit();

            }
            Talent1KeyCode = DataManager.Instance.GlobalData.Talent1KeyCode;
            Talent2KeyCode = DataManager.Instance.GlobalData.Talent2KeyCode;
            IsQuickSkill = DataManager.Instance.GlobalData.QuickCasting;
            IsAtkQuick = DataManager.Instance.GlobalData.AtkQuickCast;
        }
        public static string GetKeyCodeStr(KeyCode keyCode)
        {
            string returnStr = string.Empty;
            // Digit keys drop their prefix: Alpha1 prints as "Alpha1", and its last character
            // gives "1". Other keys keep the enum name, such as "Q".
            if (keyCode >= KeyCode.Alpha0 && keyCode <= KeyCode.Alpha9)
            {
                returnStr = keyCode.ToString();
                returnStr = returnStr.Substring(returnStr.Length - 1);
            }
            else
            {
                returnStr = keyCode.ToString();
            }
            return returnStr;
        }

        public static bool IsVMNotNull()
        {
            // HasInstance is tested first so Instance is only read when it exists; the result is
            // true only with view data and a player present.
            if(!VMCache.HasInstance()||VMCache.Instance.ViewData ==null || VMCache.Instance.GetPlayer()==null)
            {
                return false;
            }
            return true;
        }

        static public TBL.X_Skill.Data.Values GetSkillRecordById(int aSkillId)
        {
            TBL.X_Skill.Data.Values rd = null;
            // TryGetValue leaves rd null when the id is not in the table, so callers get null for
            // unknown skills.
            TBL.X_Skill.Data.map.TryGetValue(aSkillId, out rd);
            return rd;
        }

        private static int currScene = -1;
        public static void SceneChange(int scene)
        {
            currScene = scene;
            // Entering any scene other than battle requests the normal cursor; the battle scene
            // itself changes nothing here.
            switch (scene)
            {
                case (int)ECurSceneType.BATTLE:
                    break;
                default:
                    SetCursor(false);
                    break;
            }
        }

        public static void SetCursor(bool isInBattle)
        {
            // A battle-cursor request is ignored unless SceneChange last recorded the battle
            // scene.
            if(isInBattle && currScene!= (int)ECurSceneType.BATTLE)
            {
                return;
            }
        }



        private static void LoadAndSetCursor(bool isInBattle)
        {
            string path = string.Empty;
            Vector2 locaiton = Vector2.zero;
            // The sight cursor uses a hotspot of (16, 16) inside the texture; the normal cursor
            // keeps the top-left corner (0, 0).
            if (isInBattle)
            {
                path = pathSight;
                locaiton = new Vector2(16, 16);
            }
            else
            {
                path = pathNormal;
            }
            var loader = SimpleSingleton<ResManager>.Instance.LoadFromResource(path);
            // If the resource fails to load the current cursor stays; if the asset is not a
            // Texture2D, SetCursor receives null, which restores the system default.
            if (loader != null)
            {
                Texture2D texture = loader.mMainAsset as Texture2D;
                Cursor.SetCursor(texture, locaiton, CursorMode.Auto);
            }
        }


        public static void SetCursorLockNone()
        {
            Cursor.lockState = CursorLockMode.None;

        }
        public static void SetCursorLockConfine()
        {
            Cursor.lockState = CursorLockMode.Confined;
        }


    }
}

/*
 * Turns one row of the guide stage table into the object that runs that stage. GetObserveAction
 * reads the row's numeric type and picks an observer class for it. When a class was picked, it
 * passes the same row to that object's Setup before returning it, so the caller receives an object
 * already holding its row. Two types choose a different class when SystemSetModel.IsSteam is set,
 * several types share one class, and a type with no case yields null.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class GuideObserveUtils
    {
        /// <summary>
        /// 根据引导阶段表中配置的引导类型，创建引导阶段观察者
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static IGuideObserve GetObserveAction(TBL.X_NewGuide.Data.Values data)
        {
            // This stays null unless a case below assigns it, and that null is how an unknown type
            // reaches the caller.
            IGuideObserve obs = null;
            // The int in data.type is cast straight to E_GuideType, and a value with no matching
            // case falls through the switch. data must not be null, because its field is read
            // before any check.
            switch ((E_GuideType)data.type)
            {
                case E_GuideType.FIRST_GUIDE:
                    // Each call builds a new instance, so no observer object is shared between two
                    // rows or between two runs of one row.
                    obs = new FirstGuideObserve();
                    break;
                case E_GuideType.SIMPLE_GUIDE:
                    obs = new BaseViewGuideObserve();
                    break;
                case E_GuideType.ENTER_BATTLE:
                    obs = new EnterBattleGuideObserve();
                    break;
                case E_GuideType.JOYSTICK_GUIDE:
                    // The joystick step has a separate class for the Steam build. The flag is read
                    // on every call, not cached.
                    if (SystemSetModel.IsSteam)
                    {
                        obs = new JoystickGuideObserveForSteam();
                    }
                    else
                    {
                        obs = new JoystickGuideObserve();
                    }
                    break;
                case E_GuideType.SKILL_GUIDE:
                    obs = new UseSkillGuideObserve();
                    break;
                case E_GuideType.CAMERA_MOVE_GUIDE:
                    obs = new MoveCameraGuideObserve();
                    break;
                case E_GuideType.MOVE_TO_TARGET_GUIDE:
                    obs = new MoveToTargetGuideObserve();
                    break;
                case E_GuideType.ADD_BUFF_GUIDE:
                    obs = new AddBuffGuideObserve();
                    break;
                case E_GuideType.REMOVE_BUFF_GUIDE:
                    obs = new RemoveBuffGuideObserve();
                    break;
                case E_GuideType.OPEN_ALL_DOORS_GUIDE:
                    obs = new OpenAllDoorsGuideObserve();
                    break;
                case E_GuideType.CLOSE_TARGET_DOOR_GUIDE:
                    obs = new CloseTargetDoorGuideObserve();
                    break;
                case E_GuideType.CREATE_ENEMY_GUIDE:
                    obs = new CreateEnemyGuideObserve();
                    break;
                case E_GuideType.ENEMY_WAIT_DEAD_GUIDE:
                    obs = new EnemyWaitDeadGuideObserve();
                    break;
                case E_GuideType.OCCUPY_SUCCESS_GUIDE:
                    obs = new OccupySuccessGuideObserve();
                    break;
                case E_GuideType.STOP_BASTION_ATTACK_GUIDE:
                    obs = new StopBastionAttackGuideObserve();
                    break;
                case E_GuideType.CLOSE_ALL_SKILL_GUIDE:
                    obs = new CloseAllSkillGuideObserve();
                    break;
                case E_GuideType.REMOVE_PASSIVE_SKILL_GUIDE:
                    obs = new RemovePassiveSkillGuideObserve();
                    break;
                case E_GuideType.WAIT_TOWER_DEAD_GUIDE:
                    obs = new WaitTowerDeadGuideObserve();
                    break;
                case E_GuideType.BATTLE_END_GUIDE:
                    obs = new BattleEndGuideObserve();
                    break;
                case E_GuideType.GET_GUIDE_AWARD:
                    obs = new GetGuideAwardGuideObserve();
                    break;
                case E_GuideType.WAIT_CREATE_BOSS:
                    obs = new WaitBossGuideObserve();
                    break;
                case E_GuideType.WAIT_SELECT_HERO:
                    obs = new WaitSelectHeroGuideObserve();
                    break;
                case E_GuideType.WAIT_LEARN_TALENT:
                    obs = new WaitLearnTalentGuideObserve();
                    break;
                case E_GuideType.FULL_TALENT_EXP:
                    obs = new FullTalentExpGuideObserve();
                    break;
                case E_GuideType.POP_UP_TIPS:
                    obs = new OpenPopTipsGuideObserve();
                    break;
                case E_GuideType.SHOW_HEAD_TIPS:
                    obs = new ShowHeadTipsGuideObserve();
                    break;
                case E_GuideType.PLAY_GUIDE_MOVIE:
                    obs = new PlayMovieGuideObserve();
                    break;
                case E_GuideType.SHOW_PLAYENTITY:
                    obs = new ShowPlayerEntityGuideObserve();
                    break;
                case E_GuideType.CAMERA_LOOK_AT_POS:
                    obs = new CameraLookAtPosGuideObserve();
                    break;
                case E_GuideType.CAMERA_MOVE_TO_PLAYER:
                    obs = new CameraMoveToPlayerGuideObserve();
                    break;
                case E_GuideType.HIDE_ALL_UI:
                    obs = new HideAllUIGuideObserve();
                    break;
                case E_GuideType.SHOW_ALL_UI:
                    obs = new ShowAllUIGuideObserve();
                    break;
                case E_GuideType.HIDE_TARGET_UI:
                    obs = new HideTargetUIGuideObserve();
                    break;
                case E_GuideType.SHOW_TARGET_UI:
                    obs = new ShowTargetUIGuideObserve();
                    break;
                case E_GuideType.POP_BASE_CONTROL_TIPS:
                    obs = new PopBaseControlTipsGuideObserve();
                    break;
                case E_GuideType.TALENT_STOP:
                    obs = new TalentStopGuideObserve();
                    break;
                case E_GuideType.TALENT_START:
                    obs = new TalentStartGuideObserve();
                    break;
                case E_GuideType.WAIT_LEVEL_UP_PANEL_CLOSE:
                    obs = new WaitLevelUpPanelCloesGuideObserve();
                    break;
                case E_GuideType.SHOW_DIALOG_UI:
                    obs = new GuideDialogObserve();
                    break;
                // SECOND_GUIDE_UI builds the same class as ENTER_BATTLE, so any difference between
                // the two comes only from the row handed to Setup.
                case E_GuideType.SECOND_GUIDE_UI:
                    obs = new EnterBattleGuideObserve();
                    break;
                case E_GuideType.WAIT_OCCOUPY_SUCC:
                    obs = new WaitOccupySuccGuideObserve();
                    break;
                // These four trigger types all map to PopTriggerGuideObserve through stacked case
                // labels that share one body.
                case E_GuideType.GUIDE_NEAR_BLODD:
                case E_GuideType.GUIDE_ENTER_GRASS:
                case E_GuideType.GUIDE_NEAR_TOWER:
                case E_GuideType.GUIDE_PLAYER_RELIVE:
                    obs = new PopTriggerGuideObserve();
                    break;
                case E_GuideType.GUIDE_OFF_WAR:
                    obs = new GuideOffTheWarObserve();
                    break;
                case E_GuideType.GUIDE_BUY_RUNE_BOX:
                    obs = new GuideBuyRuneBoxObserve();
                    break;
                case E_GuideType.GUIDE_REGENERATE_BULLET:
                    obs = new RegenerateBulletGuideObserve();
                    break;
                // As with the joystick step, the Steam build gets its own class for this type.
                case E_GuideType.SKILL_GUIDE_DISABLE_DRAG:
                    if (SystemSetModel.IsSteam)
                    {
                        obs = new PuGongGuideObserveForSteam();
                    }
                    else
                    {
                        obs = new SkillGuideDIsableDragObserve();
                    }
                    break;
                // This type has no Steam check and always yields the Steam bullet class.
                case E_GuideType.GUIDE_SKILL_BULLET:
                    obs = new SteamSkillBulletGuideObserve();
                    break;
            }
            // Setup runs only for a picked observer, with the same row that chose it. An unmatched
            // type skips Setup.
            if (obs != null)
                obs.Setup(data);
            // Callers must handle null, which comes back for any type without a case.
            return obs;
        }
    }
}

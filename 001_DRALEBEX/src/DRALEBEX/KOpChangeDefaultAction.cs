/*
 * Swaps the caster's default animation names for idle, reload, move or fire while the action runs,
 * and restores the defaults before it resets. Start picks which KAnimComponent setters to call
 * from ActionType, UpOnly and ChangeMoveAction. For FIRE, UpdateSelf watches the parent's firing
 * flag and switches between NewActionName and NewActionName2 each time the flag flips. DontUpdate
 * makes the action finish at once and skips the restore, so the new names stay in place.
 */
namespace DRALEBEX
{
    public class KOpChangeDefaultAction : KBaseAction
    {
        public ChangeDefaultActionActionInfo Model;

        private KAnimComponent mCtrl;
        /// <summary>
        /// Last firing state seen. It starts false, so Start's FIRE branch applies NewActionName,
        /// the non-firing name.
        /// </summary>
        private bool mIsFiring;

        public KOpChangeDefaultAction()
        {
            Model = new ChangeDefaultActionActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpChangeDefaultAction>(E_KActionType.KOpChangeDefaultAction, "改变默认动作");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ChangeDefaultActionActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            mCtrl = SkillInfo.Entity.KAnim;

            switch (Model.ActionType)
            {
                case E_ChangeDefaultActionType.IDLE:
                    // UpOnly changes only the upper-body idle name; otherwise the second idle name
                    // is set.
                    if (Model.UpOnly)
                        mCtrl.SetUpActIdleName(Model.NewActionName);//保守算法，为了支持原地待机
                    else
                        mCtrl.SetIdleActName2(Model.NewActionName);
                    break;
                case E_ChangeDefaultActionType.RELOAD:
                    mCtrl.SetReloadActName(Model.NewActionName);
                    break;
                case E_ChangeDefaultActionType.MOVE:
                    // ChangeMoveAction takes priority over UpOnly: it sets the exchange string to
                    // NewMoveActionPrefix instead of naming walk and run clips.
                    if (Model.ChangeMoveAction)
                        mCtrl.SetExChangeString(Model.NewMoveActionPrefix);
                    else if (Model.UpOnly)
                        mCtrl.SetUpActMoveName(Model.NewActionName);
                    else
                    {
                        // Walk and run both get the same name.
                        mCtrl.SetWalkActName(Model.NewActionName);
                        mCtrl.SetRunActName(Model.NewActionName);
                    }
                    break;
                case E_ChangeDefaultActionType.FIRE:
                    ChangeFiringAction();
                    break;
                case E_ChangeDefaultActionType.RUN:
                    // RUN only sets the exchange string, and its restore below only clears it.
                    mCtrl.SetExChangeString(Model.NewMoveActionPrefix);
                    break;
                default:
                    break;
            }
        }

        protected override void Reset()
        {
            base.Reset();
            mIsFiring = false;
        }

        protected override void OnBeforeReset()
        {
            base.OnBeforeReset();
        
            if (mCtrl != null)
            {
              
                // With DontUpdate the changed names are kept after the action ends.
                if (!Model.DontUpdate)
                {
               
                    switch (Model.ActionType)
                    {
                        case E_ChangeDefaultActionType.IDLE:                      
                            if(Model.UpOnly)
                                mCtrl.SetUpActIdleDefault();
                            else
                                mCtrl.SetIdleActDefault();
                            break;
                        case E_ChangeDefaultActionType.RELOAD:
                            mCtrl.SetReloadDefault();
                            break;
                        case E_ChangeDefaultActionType.MOVE:
                        case E_ChangeDefaultActionType.FIRE:
                            // FIRE shares MOVE's restore, but only MOVE with ChangeMoveAction
                            // clears the exchange string, because FIRE only ever sets walk, run or
                            // upper-body move names.
                            if (Model.ActionType == E_ChangeDefaultActionType.MOVE && Model.ChangeMoveAction)
                                mCtrl.SetExChangeStringEmpty();
                            else if(Model.UpOnly)
                                mCtrl.SetUpActMoveDefault();
                            else
                            {
                                mCtrl.SetWalkActDefault();
                                mCtrl.SetRunActDefault();
                            }
                            break;
                        case E_ChangeDefaultActionType.RUN:
                            mCtrl.SetExChangeStringEmpty();
                            break;
                        default:
                            break;
                    }
                    
                }

            }
            else
            {
                mCtrl = null;
            }
        }

        protected override KActionResult UpdateSelf()
        {
            if (Model.DontUpdate)
                return KActionResult.FINISHED;

            // Only FIRE needs per-frame work; the other types just keep running until reset so
            // that their names stay in effect.
            if (Model.ActionType == E_ChangeDefaultActionType.FIRE)
            {
                bool firing = SkillInfo.Parent.AngleInfo.Firing;

                // Names change only when the flag flips, not on every frame.
                if (mIsFiring != firing)
                {
                    mIsFiring = firing;
                    ChangeFiringAction();
                }
            }

            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Example: when Firing turns true, walk and run switch to NewActionName2 (or, with UpOnly,
        /// only the upper-body move does); when it turns false they return to NewActionName.
        /// </summary>
        private void ChangeFiringAction()
        {
            if (mIsFiring)
            {
                if (Model.UpOnly)//保守算法，为了支持原地待机
                    mCtrl.SetUpActMoveName(Model.NewActionName2);
                else
                {
                    mCtrl.SetWalkActName(Model.NewActionName2);
                    mCtrl.SetRunActName(Model.NewActionName2);
                }
            }
            else
            {
                if (Model.UpOnly)//保守算法，为了支持原地待机
                    mCtrl.SetUpActMoveName(Model.NewActionName);
                else
                {
                    mCtrl.SetWalkActName(Model.NewActionName);
                    mCtrl.SetRunActName(Model.NewActionName);
                }
            }
        }
        /// <summary>
        /// Re-parents the action to the forward action's parent only when that parent is a
        /// KSkillEntry; otherwise returns null.
        /// </summary>
        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            if (fowardAction.ActionParent is KSkillEntry)
                return fowardAction.ActionParent;
            return null;
        }
    }
}

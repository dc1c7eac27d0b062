/*
 * Saves, finds or removes an IAction in a string-keyed map held on the skill's user status, with
 * the operation chosen by Model.CtrlAction. A CtrlAction of 0, a missing user status or a missing
 * map makes Start do nothing further. The action saved or found is kept in mCtrlAction, which
 * later actions read as parameter 1. Save and find each fire their end event only when they
 * succeed.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpCtrlActionMap : KInstantAction
    {
        public CtrlActionMapActionInfo Model;
        IAction mCtrlAction;
        public KOpCtrlActionMap()
        {
            Model = new CtrlActionMapActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCtrlActionMap>(E_ActionTag.KOp_CtrlActionMap, "操作ActionMap");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CtrlActionMapActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (0 == Model.CtrlAction)
            {
                return;
            }
            Dictionary<string, object> map = null;
            KUserStatus userInfo = SkillInfo.UserInfo;
            if (userInfo != null)
            {
                map = userInfo.Map;
            }
            if (map == null)
            {
                return;
            }

            switch (Model.CtrlAction)
            {
                case (int)E_Action.Save:
                    SaveHandle(parent, map); break;
                case (int)E_Action.Find:
                    FindHandle(parent, map); break;
                case (int)E_Action.Remove:
                    RemoveHandle(map); break;
            }
        }
        
        void SaveHandle(KBaseAction parent, Dictionary<string, object> map)
        {
            //找到ActionMap
            this.SetParamValue<IAction>(parent, Model.ActionValue, out mCtrlAction);
            // A null action ends the save before the key is checked.
            if (null == mCtrlAction) 
            {
                return; 
            }

            //检查key
            if (StringExt.Filled(Model.Key))
            {
                //注册
                if (!map.ContainsKey(Model.Key))
                {
                    // An existing key is not overwritten and no SaveEnd fires for it, so the first
                    // action saved under a key stays until removed.
                    map[Model.Key] = mCtrlAction;
                    EventTiming((int)E_EventPoint.OptEvent_SaveEnd);
                }
            }
        }

        void FindHandle(KBaseAction parent, Dictionary<string, object> map)
        {
            //检查key
            if (StringExt.Filled(Model.Key))
            {
                if (map.ContainsKey(Model.Key))
                {
                    // The as cast yields null when the stored object is not an IAction, and
                    // FindEnd still fires in that case.
                    mCtrlAction = map[Model.Key] as IAction;
                    EventTiming((int)E_EventPoint.OptEvent_FindEnd);
                }
            }
        }

        void RemoveHandle(Dictionary<string, object> map)
        {
            //检查key
            if (StringExt.Filled(Model.Key))
            {
                // Removal fires no event and leaves mCtrlAction unchanged.
                if (map.ContainsKey(Model.Key))
                {
                    //反注册
                    map.Remove(Model.Key);
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case 1: param.O = mCtrlAction; break;
                default: break;
            }
            return param;
        }
    }
}


/*
 * Static entry points that queue gameplay requests onto the current scene's
 * VSendKernalMsgComponent. Each method looks the component up again through Comp and drops the
 * request without notice when none is found, so a call made with no current scene is lost rather
 * than deferred. Arguments are forwarded unchanged, except that StopMove builds its own pooled
 * CmdStop and SendCreateGuideEnemy converts a Unity vector to Vec3.
 */
using System.Linq.Expressions;
using ProtoBuf;

namespace DRALEBEX
{
    public class VExtUtils
    {

        /// <summary>
        /// Resolved on every access with no cached state, so it follows scene changes. It is null
        /// when VMCache has no CurScene, and any null result makes the caller skip its request.
        /// </summary>
        private static VSendKernalMsgComponent Comp
        {
            get
            {
                VGameScene scene = SimpleSingleton<VMCache>.Instance.CurScene;

                if (scene != null)
                {
                    return scene.Get<VSendKernalMsgComponent>(E_VGameSceneComponent.VSendKernalMsgComponent);
                }
                return null;

            }
        }

        /// <summary>
        /// isAdd chooses between adding and removing buffID on entityID; both directions go through
        /// the same component call.
        /// </summary>
        public static void AddOrRemoveBuff(int entityID, int buffID, bool isAdd)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddOrRemoveBuffTypeData(entityID, buffID, isAdd);
            }

        }

        public static void AddTalentExp(int entityID, int addExp)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddTalentExpTypeData(entityID, addExp);
            }
        }

        public static void ResetTalent(int entityID)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddResetTalentData(entityID);
            }
        }

        /// <summary>
        /// speed is an LFixed value and is passed through without conversion, as in SetCarSpeed.
        /// </summary>
        public static void SetOccupySpeed(LFixed speed)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddSetOccupySpeedData(speed);
            }
        }

        public static void SetCarSpeed(LFixed speedTimes)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddSetCarSpeedData(speedTimes);
            }
        }

        public static void StopMove()
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                // The command is taken from the shared DataPool rather than allocated, and this
                // method does not return it to the pool after handing it to AddStopCmd.
                CmdStop cmd = SimpleSingleton<VMCache>.Instance.DataPool.CmdStop_Pool.Get();

                cmd.MsgType = E_NetMatchCmd.REQ_STOP;
                // The stop applies to the local player's Uid; unlike the other methods here, it
                // takes no entity ID argument.
                cmd.HeroId = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;

                comp.AddStopCmd(cmd);
            }
        }

        public static void SetTalentExpPause(int entityID, bool isPause)
        {
            VSendKernalMsgComponent comp = Comp;

            if(comp!= null)
            {
                comp.AddSetTalentExpPause(entityID, isPause);

            }
        }

        //================强制打断施放某个技能================================

        public static void ForceStopTargetSkill(int entityID,int skillPos)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddForceStopTargetSkill(entityID,skillPos);
            }
        }

        public static void RemovePassiveAction(int entityID,int skillPos)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddRemovePassiveActionData(entityID, skillPos);
            }
        }

        public static void ResetSkillUsingState(int entityID, int skillPos)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddResetSkillUsingStateData(entityID, skillPos);
            }
        }

        /// <summary>
        /// Only forwards the pause flag to the component; nothing in this method halts frames
        /// itself.
        /// </summary>
        public static void SetFramePaused(bool isPaused)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddSetFramePausedData(isPaused);
            }
        }

        public static void SendStopTargetAI(int entityID, bool isStop)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddStopTargetAIData(entityID, isStop);
            }
        }

        public static void SendCreateGuideEnemy(UnityEngine.Vector3 position)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                // The explicit cast turns the Unity float vector into the Vec3 that the component
                // takes.
                comp.AddCreateGuideEnemyData((Vec3)position);
            }
        }

        public static void SendOpenOrCloseDynamicGate(int index, bool isOpen)
        {
            VSendKernalMsgComponent comp = Comp;

            if (comp != null)
            {
                comp.AddOpenDynamicGate(index, isOpen);
            }
        }

    }
}

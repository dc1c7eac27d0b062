/*
 * Assigns a byte code to each event payload kind and maps a code to a fresh node from the matching
 * pool. KGetNode takes it from the kernel cache's DataPool and VGetNode from the VMCache
 * singleton's DataPool, both through GetImpl. Codes 8, 9, 15 and 19, and any code outside 1 to 27,
 * have no case and yield null, so callers must check the result.
 */
namespace DRALEBEX
{
    public class E_EventDataType
    {
        /// <summary>
        /// Codes run 1 to 27 with no gaps; they are the values GetImpl switches on and the Type
        /// byte each payload's constructor passes to EventData, which writes it first in its
        /// header.
        /// </summary>
        public const byte AudioData = 1;
        public const byte BloodEntityModel = 2;
        public const byte SyncPosData = 3;        //同步位置数据
        public const byte HeroUiInfo = 4;         //英雄左上角数据(按键技能 血量)
        public const byte KVAngleInfo = 5;        //镜头客户端朝向
        public const byte KVBossInfo = 6;         //boss血量
        public const byte UpdateOldViewPosData = 7;//矫正旧视野的位置
        public const byte VMSceneData = 8;         //场景点击数据
        public const byte KVBastionInfo = 9;       //防御塔数据
        public const byte KVSkillUse = 10;         //技能使用
        public const byte KVSkillForceStop = 11;   //技能强制停止
        public const byte KVSkillSender = 12;      //技能前后隔开时间的几个技能特效
        public const byte EntityDeadData = 13;     //实体死亡数据
        public const byte MaeveCameraEffectData = 14;//玛薇亚相机战斗相关特效数据参数
        public const byte VMBattleReport = 15;     //战报
        public const byte KVBastionHit = 16;       //防御塔被打
        public const byte EffectAnimData = 17;      //显示端点击特效
        public const byte KVExpChanged = 18;
        public const byte KVHideInfo = 19;  //显示隐藏
        public const byte ShowMiniMapSkillMove = 20;  //小地图显示技能移动

        public const byte CameraShake = 21; //镜头震动
        public const byte ResetGameControl = 22; //断线回来，重置客户端的控制系统
        public const byte HurtEffectData = 23;//击打文本技能抗性免疫相关数据
        public const byte RandomBulletMoveData = 24;//玛薇亚随机弹技能数据
        public const byte FlashbangEffectData = 25;//闪光弹致盲相关数据
        public const byte HeroInfoRecord = 26;//英雄队伍信息
        public const byte TransCtrlData = 27; //AI控制
        /// <summary>
        /// Kernel-side lookup; the returned node carries whatever KernalOrDisplay its pool stamps
        /// in GetNode, which is what Release later uses to pick the pool to return to.
        /// </summary>
        public static EventData KGetNode(byte type)
        {
            EventData ret = GetImpl(type, KernalCache.Instance.DataPool);
            return ret;
        }

        /// <summary>
        /// The cases use literal numbers that must stay equal to the constants above, e.g. 17 must
        /// keep pointing at EffectAnimPool because EffectAnimData = 17; case order does not matter
        /// to a switch. Adding a code means adding both a constant and a case here, otherwise both
        /// getters return null for it.
        /// </summary>
        private static EventData GetImpl(byte type, KVDataPool data)
        {
            EventData ret = null;
            switch (type)
            {
                case 1:
                    ret = data.AudioPool.GetNode();
                    break;
                case 2:
                    ret = data.BloodPool.GetNode();
                    break;
                case 3:
                    ret = data.SyncPosPool.GetNode();
                    break;
                // Case 23 sits out of numeric order but matches HurtEffectData = 23.
                case 23:
                    ret = data.HurtEffectPool.GetNode();
                    break;
                case 4:
                    ret = data.HeroUIPool.GetNode();
                    break;
                case 5:
                    ret = data.AngleInfoPool.GetNode();
                    break;
                case 6:
                    ret = data.BossInfoPool.GetNode();
                    break;
                case 7:
                    ret = data.UpdateOldViewPosDataPool.GetNode();
                    break;
                case 10:
                    ret = data.SkillUsePool.GetNode();
                    break;
                case 11:
                    ret = data.SkillForceStopPool.GetNode();
                    break;
                case 12:
                    ret = data.SkillSenderPool.GetNode();
                    break;
                case 13:
                    ret = data.DeadPool.GetNode();
                    break;
                case 14:
                    ret = data.MaeveCameraEffectPool.GetNode();
                    break;
                case 16:
                    ret = data.BastionHitPool.GetNode();
                    break;
                case 17:
                    ret = data.EffectAnimPool.GetNode();
                    break;
                case 18:
                    ret = data.KVExpChangedPool.GetNode();
                    break;
                case 20:
                    ret = data.SkillMovePool.GetNode();
                    break;
                case 21:
                    ret = data.CameraShakeDataPool.GetNode();
                    break;
                case 22:
                    ret = data.ResetGameControlDataPool.GetNode();
                    break;
                case 24:
                    ret = data.RandomBulletMoveDataPool.GetNode();
                    break;
                case 25:
                    ret = data.FlashbangEffectDataPool.GetNode();
                    break;
                case 26:
                    ret = data.HeroInfoRecordPool.GetNode();
                    break;
                case 27:
                    ret = data.TransPool.GetNode();
                    break;
                // Unmapped codes fall through with ret still null.
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Display-side counterpart of KGetNode: same codes and same null results, but the pools
        /// come from the VMCache singleton.
        /// </summary>
        public static EventData VGetNode(byte type)
        {
            EventData ret = GetImpl(type, SimpleSingleton<VMCache>.Instance.DataPool);
            return ret;
        }
    }

}

/*
 * Holds an entity's display state, which gameplay code sets through small setters: resource and
 * material IDs, indicator ranges, shield values, life bar flags, bomb counts, speed and visibility
 * flags. Most other methods change no state here. They take a pooled event object from
 * KernalCache.Instance.DataPool, stamp it with the entity model's ID and their arguments, and
 * append it to the model's EventCache, so audio, camera, number, bullet and jump effects are
 * queued, not played directly. Material changes can be stacked: ChangeMaterialWithStack hands out
 * a token that ResetMaterial later uses to pop that entry. Reset returns a listed subset of fields
 * to defaults so the component can be reused.
 */
using System.Collections.Generic;
using TBL;
using UnityEngine;
using X_SkillResConfig = TBL.X_SkillResConfig;

namespace DRALEBEX
{
    public class KDisplayComponent : KernalComponent, System.IDisposable, IResetable
    {
        public int ResID;
        public int ResID2;
        /// <summary>
        /// Bit field written by DynamicShow: a set bit means the entry at that index is hidden and
        /// a cleared bit means it is shown.
        /// </summary>
        public int dynamicShowStatus;
        /// <summary>
        /// Records every index ever passed to DynamicShow. Reset clears this mask but leaves
        /// dynamicShowStatus untouched.
        /// </summary>
        public int dynamicShowStatusMask;
        /// <summary>
        /// Holds the ResID saved by ChangeView so that ResetView can put it back; 0 means nothing
        /// is saved.
        /// </summary>
        public int OldResID;

        public int OldMaterialID;
        public int MaterialID;
        /// <summary>
        /// Token counter for stacked materials. It only increases, and Reset does not clear it, so
        /// tokens stay distinct across reuse.
        /// </summary>
        private int mMaterialIndex;
        /// <summary>
        /// Pairs of (token, material ID) kept in push order; the last entry decides MaterialID.
        /// </summary>
        private List<KeyValuePair<int, int>> mMaterialList = new List<KeyValuePair<int, int>>();

        public Serializable_Color MatColor;
        public LFixed RedCircleRange;
        public LFixed RectWidth;

        public int ShieldSkillId;
        public LFixed ShieldMaxHp;           //盾的最大血量
        public LFixed ShieldCurrentHp;       //盾的当前血量
        public LFixed StopOperateTime;

        public LFixed BlueCircleRange;
        public byte ShowLifeBarArrow;

        public bool ShowLifeBar;
        public bool ShowSkillLifeBar;

        public Vec3 SkillLifeBarPos;
        public byte ShadowStatus;

        /// <summary>
        /// 定义：假如英雄有技能能持有多个boom，显示器上需要显示有多少个boom 未释放的技能图标（就是箭头符号）
        /// 基本技能最大都是3个，可以设置配表默认值。如果技能有BUFF增加个数，再做其他特殊处理。为部分最大值未3的基本技能做准备。
        /// </summary>
        public byte BombCount;
        /// <summary>
        /// Upper bound shown for BombCount, set together with it in SetBombCount.
        /// </summary>
        public byte BombCountMax;
        /// <summary>
        /// Particle scale as a whole-number percentage, written only by SetParticleSize.
        /// </summary>
        public byte ParticleSize;
        /// <summary>
        /// Becomes true on the first SetParticleSize call, even for a non-positive size; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool EditParticleSize;
        public bool ActiveStatus;
        public bool VelocitySetted;
        public Vec3 Velocity;
        public bool Angle3D;
        public bool SkillParam_Bool;
        /// <summary>
        /// True while SpeedX and SpeedZ are held at zero; SetSpeed clears it and SetStop sets it
        /// again.
        /// </summary>
        public bool Stopped;
        public LFixed SpeedX;
        public LFixed SpeedZ;
        public LFixed PullUpCameraTotalHeight;
        public bool IsPullUpCamera;

        /// <summary>
        /// The Set methods for these four flags store their argument as it is, so passing true to
        /// SetEffectTeamCantSee marks the effect as hidden from the team.
        /// </summary>
        public bool EffectTeamCantSee { get; private set; }
        public bool EffectSelfCantSee { get; private set; }
        public bool EffectEnemyCantSee { get; private set; }
        public bool EffectOnlySelfCanSee { get; private set; }
        public LFixed A2BEffectDelayTime { get; private set; }

        public void SetA2BEffectDelayTime(LFixed time)
        {
            this.A2BEffectDelayTime = time;
        }

        /// <summary>
        /// New components start active, with the life bar shown, no bombs and in the stopped state.
        /// </summary>
        public KDisplayComponent()
        {
            this.ActiveStatus = true;

            this.ShowLifeBar = true;
            this.BombCount = 0;
            this.BombCountMax = 0;

            this.IsPullUpCamera = false;
            this.PullUpCameraTotalHeight = LFixed.zero;

            this.SkillParam_Bool = false;
            this.Stopped = true;
        }

        /// <summary>
        /// The short argument is widened into the int field, so stored IDs stay within short range.
        /// </summary>
        public void SetResID(short id)
        {
            this.ResID = id;
        }

        public void SetResID2(short id)
        {
            this.ResID2 = id;
        }

        public void SetResID(short id, short id2)
        {
            this.ResID = id;
            this.ResID2 = id2;
        }

        public void SetEffectTeamCantSee(bool canSee)
        {
            this.EffectTeamCantSee = canSee;
        }

        public void SetEffectSelfCantSee(bool canSee)
        {
            this.EffectSelfCantSee = canSee;
        }

        public void SetEffectEnemyCantSee(bool canSee)
        {
            this.EffectEnemyCantSee = canSee;
        }

        public void SetEffectOnlySelfCanSee(bool canSee)
        {
            this.EffectOnlySelfCanSee = canSee;
        }

        public void SetMatColor(Serializable_Color color)
        {
            this.MatColor = color;
        }

        public void SetRedCircleRange(LFixed range)
        {
            this.RedCircleRange = range;
        }

        public void SetRectWidth(LFixed width)
        {
            this.RectWidth = width;
        }

        public void SetShieldSkillId(int skillId)
        {
            this.ShieldSkillId = skillId;
        }
        
        public void SetShieldMaxHp(LFixed hp)
        {
            this.ShieldMaxHp = hp;
        }

        public void SetShieldCurrentHp(LFixed hp)
        {
            this.ShieldCurrentHp = hp;
        }

        public void SetStopOperateTime(LFixed range)
        {
            this.StopOperateTime = range;
        }

        public void SetBlueCircleRange(LFixed range)
        {
            this.BlueCircleRange = range;
        }

        public void SetLifeBarArrowActive(byte showLifeBarArrow)
        {
            this.ShowLifeBarArrow = showLifeBarArrow;
        }

        public void SetLifeBarActive(bool showLifeBar)
        {
            this.ShowLifeBar = showLifeBar;
        }

        public void SetSkillLifeBarActive(bool showLifeBar)
        {
            this.ShowSkillLifeBar = showLifeBar;
        }

        public void SetShadowStatus(byte val)
        {
            this.ShadowStatus = val;
        }

        public void SetSkillLifeBarPos(Vec3 v)
        {
            this.SkillLifeBarPos = v;
        }

        /// <summary>
        /// Both counts are cast to byte, so values above 255 wrap; for example 256 is stored as 0.
        /// </summary>
        public void SetBombCount(int c, int max)
        {
            this.BombCount = (byte)c;
            this.BombCountMax = (byte)max;
        }

        public void SetAngle3D(bool a)
        {
            this.Angle3D = a;
        }

        public void Set_SkillParam_Bool(bool bl)
        {
            this.SkillParam_Bool = bl;
        }

        protected override void OnDispose()
        {

        }

        /// <summary>
        /// Calls the base Reset first, then clears the fields below. Fields not named here, such as
        /// the shield values, the visibility flags, ShowLifeBar and the bomb counts, keep their
        /// last values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.ResID = 0;
            this.ResID2 = 0;
            this.MaterialID = 0;
            // Empties the material stack but leaves mMaterialIndex, so later tokens continue from
            // the last one issued.
            this.mMaterialList.Clear();
            this.OldResID = 0;
            this.A2BEffectDelayTime = LFixed.zero;
            this.RedCircleRange = LFixed.zero;
            this.BlueCircleRange = LFixed.zero;
            this.RectWidth = LFixed.zero;
            this.ActiveStatus = true;
            this.dynamicShowStatusMask = 0;
            this.SkillLifeBarPos = Vec3.zero;
            this.VelocitySetted = false;
            this.Velocity = Vec3.zero;
            this.SkillParam_Bool = false;
            this.ShadowStatus = 0;
            this.Angle3D = false;
            this.Stopped = true;
            this.SpeedX = this.SpeedZ = LFixed.zero;
        }

        /// <summary>
        /// Sets the stopped flag and zeroes both speed components together, so Stopped always
        /// agrees with zero speed.
        /// </summary>
        public void SetStop()
        {
            this.Stopped = true;
            this.SpeedX = this.SpeedZ = LFixed.zero;
        }

        /// <summary>
        /// Any call, even with two zero speeds, marks the component as moving.
        /// </summary>
        public void SetSpeed(LFixed x, LFixed z)
        {
            this.Stopped = false;
            this.SpeedX = x;
            this.SpeedZ = z;
        }

        /// <summary>
        /// Pushes a material and makes it current. The returned token is what ResetMaterial needs.
        /// Example: from an empty stack, pushing 7 returns 1 and pushing 9 returns 2, leaving
        /// [(1,7),(2,9)] with MaterialID 9.
        /// </summary>
        public int ChangeMaterialWithStack(int materialID)
        {
            this.mMaterialIndex++;
            this.mMaterialList.Add(new KeyValuePair<int, int>(this.mMaterialIndex, materialID));
            this.MaterialID = materialID;
            return this.mMaterialIndex;
        }

        /// <summary>
        /// Sets MaterialID without touching the stack, so the next ResetMaterial overwrites it with
        /// the stack's top value or 0.
        /// </summary>
        public void ChangeMaterial(int materialID)
        {
            this.MaterialID = materialID;
        }

        /// <summary>
        /// Removes the entry carrying this token, then recomputes MaterialID from the newest
        /// remaining entry. With [(1,7),(2,9)], ResetMaterial(2) gives 7, while ResetMaterial(1)
        /// leaves [(2,9)] and MaterialID stays 9. An unknown token removes nothing but still
        /// recomputes MaterialID.
        /// </summary>
        public void ResetMaterial(int materialIndex)
        {
            for (int i = 0, count = this.mMaterialList.Count; i < count; i++)
            {
                if (this.mMaterialList[i].Key == materialIndex)
                {
                    this.mMaterialList.RemoveAt(i);
                    // Tokens are unique, so the search can stop at the first match.
                    break;
                }
            }
            // An empty stack falls back to material 0.
            if (this.mMaterialList.Count > 0)
                this.MaterialID = this.mMaterialList[this.mMaterialList.Count - 1].Value;
            else
                this.MaterialID = 0;
        }

        public bool RenderersEnable { get; private set; }

        public void SetRenderersEnable(bool bl)
        {
            this.RenderersEnable = bl;
        }

        /// <summary>
        /// Writes the attachment straight into the entity's shared AttachData object; no event is
        /// queued.
        /// </summary>
        public void AttachToPoint(byte attachID, int parentEntityID, byte attachType)
        {
            AttachInfo attachInfo = this.Entity.AttachData;
            attachInfo.SetAttachID(attachID);
            attachInfo.SetAttachEntityID(parentEntityID);
            attachInfo.SetAttachType(attachType);
        }

        /// <summary>
        /// The name "Empty_Skill_Res" is skipped. Other names are shortened through
        /// PathSubStrManager.GetSubName and converted to an audio ID with StringExt.ResToInt. The
        /// sound plays only when the shortened name is a key in the X_SkillResConfig table.
        /// </summary>
        public void PlayAudioSkillEffect(string effectResName)
        {
            if (effectResName != "Empty_Skill_Res")
            {
                X_SkillResConfig.Data.Values skillResData = null;
                string subEffectResName = KernalCache.Instance.PathSubStrManager.GetSubName(effectResName);
                int audioID = StringExt.ResToInt(subEffectResName);
                Dictionary<string, X_SkillResConfig.Data.Values> tableMap = X_SkillResConfig.Data.map;
                if (tableMap.ContainsKey(subEffectResName))
                {
                    PlayAudio(audioID, AudioType.Effect);
                }
            }
        }

        /// <summary>
        /// Queues a play request whose attach entity is the entity itself, so the sound follows it.
        /// </summary>
        public void PlayAudio(int audioId, int audioType)
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            AudioData audioEvent = dataPool.AudioPool.GetNode();
            audioEvent.SetEntityId(this.Entity.Model.ID);
            audioEvent.SetAudioID(audioId);
            audioEvent.SetAudioType(audioType);
            audioEvent.SetPlayOrStop(true);
            audioEvent.AttachData.SetAttachEntityID(this.Entity.Model.ID);

            this.Entity.Model.EventCache.Add(audioEvent);
        }

        public void PlayCameraShake(int ShakeID)
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            CameraShakeData ShakeEvent = dataPool.CameraShakeDataPool.GetNode();
            ShakeEvent.SetEntityId(this.Entity.Model.ID);
            ShakeEvent.SetShakeID(ShakeID);

            this.Entity.Model.EventCache.Add(ShakeEvent);
        }

        /// <summary>
        /// Takes its object with Get rather than GetNode and sets the event type explicitly before
        /// queuing.
        /// </summary>
        public void PlayEffectAnim(int animIndex)
        {
            EffectAnimData eventData = KernalCache.Instance.DataPool.EffectAnimPool.Get();
            eventData.SetType((int)ModelEvent.ePlayEffectAnim);
            eventData.SetEntityId(this.Entity.Model.ID);
            eventData.AnimIndex = animIndex;
            this.Entity.Model.EventCache.Add(eventData);
        }

        /// <summary>
        /// A stop request carries audio type 0 and the play flag false; only the audio ID and
        /// entity identify which sound to stop.
        /// </summary>
        public void StopAudio(int audioId)
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            AudioData audioEvent = dataPool.AudioPool.GetNode();
            audioEvent.SetEntityId(this.Entity.Model.ID);
            audioEvent.SetAudioID(audioId);
            audioEvent.SetAudioType(0);
            audioEvent.SetPlayOrStop(false);
            audioEvent.AttachData.SetAttachEntityID(this.Entity.Model.ID);

            this.Entity.Model.EventCache.Add(audioEvent);
        }

        /// <summary>
        /// Fixed-point inputs are converted to float here because the queued event stores float
        /// timing and offsets.
        /// </summary>
        public void RandomBulletStart(LFixed flytime, Vec3 startPos, Vec3 targetPos, LFixed curveYOffset, LFixed curveXZOffset)
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            RandomBulletMoveData RandomBulletMoveData = dataPool.RandomBulletMoveDataPool.GetNode();
            RandomBulletMoveData.SetEntityId(this.Entity.Model.ID);
            RandomBulletMoveData.SetPlayOrStop(true);
            RandomBulletMoveData.SetFlyTime((float)flytime);
            RandomBulletMoveData.SetStartPos(startPos);
            RandomBulletMoveData.SetTargetPos(targetPos);
            RandomBulletMoveData.SetYOffset((float)curveYOffset);
            RandomBulletMoveData.SetXZOffset((float)curveXZOffset);

            this.Entity.Model.EventCache.Add(RandomBulletMoveData);
        }

        /// <summary>
        /// Queues the matching stop event for RandomBulletStart, with its time, positions and
        /// offset zeroed.
        /// </summary>
        public void RandomBulletOver()
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            RandomBulletMoveData RandomBulletMoveData = dataPool.RandomBulletMoveDataPool.GetNode();
            RandomBulletMoveData.SetEntityId(this.Entity.Model.ID);
            RandomBulletMoveData.SetPlayOrStop(false);
            RandomBulletMoveData.SetFlyTime(0f);
            RandomBulletMoveData.SetStartPos(UnityEngine.Vector3.zero);
            RandomBulletMoveData.SetTargetPos(UnityEngine.Vector3.zero);
            RandomBulletMoveData.SetYOffset(0f);
            RandomBulletMoveData.SetYOffset(0f);

            this.Entity.Model.EventCache.Add(RandomBulletMoveData);
        }

        /// <summary>
        /// 停止指定技能效果模型释放
        /// </summary>
        /// <param name="skillID"></param>
        public void StopSkill(int skillID)
        {
            // Queues a stop request aimed at one skill ID on this entity, not at all skills.
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            KVSkillSender eventSender = dataPool.SkillSenderPool.GetNode();
            eventSender.SetEntityId(this.Entity.Model.ID);
            eventSender.SetStopSkill(true);
            eventSender.SetTargetSkillId(skillID);
            this.Entity.Model.EventCache.Add(eventSender);
        }

        /// <summary>
        /// 设置镜头闪屏相关信息
        /// </summary>
        /// <param name="maxBrightness">最大亮度，  /导致白屏的亮度范围是： 0-0.32之间</param>
        /// <param name="maxAlpha">最大透明度，范围 0-1</param>
        /// <param name="fadeinTime">淡入时间，单位 毫秒  减掉帧数 16，最小偏差为16</param>
        /// <param name="brightDuration">最亮持续时间，单位  毫秒  减掉帧数 16，最小偏差为16</param>
        /// <param name="fadeoutTime">淡出时间，单位  毫秒，  减掉帧数 16 最小偏差为16</param>
        public void SetFlashBangInfo(LFixed maxBrightness, LFixed maxAlpha, LFixed fadeinTime,LFixed brightDuration, LFixed fadeoutTime)
        {
            // Converts each fixed-point argument to float and queues a single flashbang event for
            // this entity.
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            FlashbangEffectData FlashbangEffectData = dataPool.FlashbangEffectDataPool.GetNode();
            FlashbangEffectData.SetType((int)ModelEvent.ePlayFlashbangEffect);
            FlashbangEffectData.SetEntityId(this.Entity.Model.ID);
            FlashbangEffectData.SetmaxBrightness((float)maxBrightness);
            FlashbangEffectData.SetmaxAlpha((float)maxAlpha);
            FlashbangEffectData.SetfadeinTime((float)fadeinTime);
            FlashbangEffectData.SetbrightDuration((float)brightDuration);
            FlashbangEffectData.SetfadeoutTime((float)fadeoutTime);
            this.Entity.Model.EventCache.Add(FlashbangEffectData);
        }

        /// <summary>
        /// 显示镜头上指定英雄的加血特效
        /// </summary>
        /// <param name="value">伤害数值0是附加，</param>
        /// <param name="attackerID">英雄ID -1是显示在本英雄</param>
        public void ShowBattleAddHP(int value, int attackerID = -1)
        {
            // Uses number type 0 for healing, so the default attacker -1 plus type 0 routes
            // through the same path as damage numbers.
            this.ShowBattleNumber(attackerID, value, 0);
        }

        /// <summary>
        /// 显示镜头上英雄的伤害数值特效
        /// </summary>
        /// <param name="attackerID">攻击者的EntityID</param>
        /// <param name="value">伤害数值</param>
        /// <param name="isCritical">是否暴击</param>
        public void ShowBattleDamage(int attackerID,int value, bool isCritical)
        {
            // Chooses the Crit or Attack number type from the flag, then defers to
            // ShowBattleNumber.
            this.ShowBattleNumber(attackerID, value, isCritical ? (byte)NumberType.Crit : (byte)NumberType.Attack);
        }

        public void ShowKingHpRecover(int value)
        {
            // Always uses attacker -1 and the KingHpRecover type.
            ShowBattleNumber(-1, value, (byte)NumberType.KingHpRecover);
        }

        /// <summary>
        /// Shared queueing step for every floating number; the byte numberType alone tells the
        /// kinds apart.
        /// </summary>
        public void ShowBattleNumber(int attackerID, int value, byte numberType)
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            BloodEntityModel BloodData = dataPool.BloodPool.GetNode();
            BloodData.SetEntityId(this.Entity.Model.ID);
            BloodData.SetAttackerEntityID(attackerID);
            BloodData.SetVal(value);
            BloodData.SetValType(numberType);
			this.Entity.Model.EventCache.Add(BloodData);
        }

        /// <summary>
        /// 跳转攻击模型的目标位置
        /// </summary>
        /// <param name="id">施法者ID 【新增】 id小于0 使用老的技能释放者坐标，会跳到面前(利用鱼眼漩涡做的，例如野猪皇的二技能)，id大于0 使用新的技能释放者坐标，会跳到背后（狼人二技能）</param>
        /// <param name="time">  找到timescale的单位是ms 如果    23ms ，播放4-6帧，则这个值设定为100，舍弃首位帧 策划参考audacity的时间轴上的时间点及可。</param>
        /// <param name="targetPos">跳的地方</param>
        public void SetTransCtrlData(int id, LFixed time ,Vec3 targetPos)
        {
            // The time is cast to float for the queued event, and the id is forwarded as the
            // attacker entity ID without any check.
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            TransCtrlModel transData = dataPool.TransPool.GetNode();
            transData.SetType((int)ModelEvent.eTransCtrl);
            transData.SetEntityId(this.Entity.Model.ID);
            transData.SetAttackerEntityID(id);
            transData.SetDuringTime((float)time);
            transData.SetTargetPos(targetPos);
            this.Entity.Model.EventCache.Add(transData);
        }

        /// <summary>
        /// Stores the size as a byte percentage: 0.5 becomes 50 and 1.2 becomes 120. Sizes of zero
        /// or below store 0. A size of 3 gives 300, which the byte cast wraps to 44.
        /// </summary>
        public void SetParticleSize(LFixed pSize)
        {
            EditParticleSize = true;

            // 溢出保护
            if(pSize <= LFixed.zero)
            {
                ParticleSize = 0;
                return;
            }

            ParticleSize = (byte)(int)((100 * pSize));
        }

        /// <summary>
        /// Queues a sync request that carries only the entity ID, with no position data.
        /// </summary>
        public void SyncPosAndRot()
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            SyncPosData syncEvent = dataPool.SyncPosPool.GetNode();
            KernalEntityModel ken = this.Entity.Model;
            syncEvent.SetEntityId(ken.ID);
            ken.EventCache.Add(syncEvent);
        }

        /// <summary>
        /// Queues a hurt effect tied to both this entity and the given attacker ID.
        /// </summary>
        public void PlayHurtEffect(int attackerID)
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            HurtEffectData HurtEffectData = dataPool.HurtEffectPool.GetNode();
            HurtEffectData.SetAttackerID(attackerID);
            KernalEntityModel ken = this.Entity.Model;
            HurtEffectData.SetEntityId(ken.ID);
            ken.EventCache.Add(HurtEffectData);
        }

        public void SetActive(bool active)
        {
            this.ActiveStatus = active;
        }

        /// <summary>
        /// Queues a request carrying only the entity ID, like SyncPosAndRot.
        /// </summary>
        public void UpdateOldViewPos()
        {
            KVDataPool dataPool = KernalCache.Instance.DataPool;
            UpdateOldViewPosData updateData = dataPool.UpdateOldViewPosDataPool.GetNode();
            KernalEntityModel ken = this.Entity.Model;
            updateData.SetEntityId(ken.ID);
            ken.EventCache.Add(updateData);
        }

        /// <summary>
        /// Saves the current ResID before replacing it, and casts the new ID to short. A second
        /// call overwrites the saved value: ResID 5, ChangeView(8), ChangeView(9) and then
        /// ResetView leaves ResID 8.
        /// </summary>
        public void ChangeView(int resID)
        {
            this.OldResID = this.ResID;
            this.ResID = (short)resID;
        }

        /// <summary>
        /// Restores the saved ID and clears the save, so a second ResetView sets ResID to 0.
        /// </summary>
        public void ResetView()
        {
            this.ResID = this.OldResID;
            this.OldResID = 0;
        }

        /// <summary>
        /// 动态显示隐藏
        /// </summary>
        /// <param name="isShow">状态</param>
        /// <param name="index">掩码 最大位移31位</param>
        public void DynamicShow(bool isShow, int index)
        {
            // Example: index 3 sets bit 8 in the mask; isShow false then sets bit 8 in the status,
            // and isShow true clears it. C# takes int shift counts modulo 32, so index 32 acts
            // like index 0.
            this.dynamicShowStatusMask |= (1 << index);
            if(isShow)
            {
                this.dynamicShowStatus &= ~(1 << index);                
            }
            else
            {
                this.dynamicShowStatus |= (1 << index); 
            }
        }

        /// <summary>
        /// Stores the height and flag together; the height is kept even when isPullUp is false.
        /// </summary>
        public void PullUpCamera(LFixed TotalHeight, bool isPullUp)
        {
            this.PullUpCameraTotalHeight = TotalHeight;
            this.IsPullUpCamera = isPullUp;
        }
    }
}

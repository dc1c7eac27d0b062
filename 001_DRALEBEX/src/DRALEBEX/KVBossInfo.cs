/*
 * Carries a boss's current stage as an event between kernel and display; the stage is one of the
 * byte constants from START through DEAD_END. CopyFrom reads the stage from the model's BossInfo,
 * and only that byte passes through Encode and Decode after the base header. StartPos, PlayTime
 * and ChangeAnglePercent are set through their setters and live on the instance only, because
 * neither the stream methods nor Reset touch them. Release returns the stage to START and puts the
 * object back in its side's pool.
 */
using System;
using System.IO;

namespace DRALEBEX
{
    public class KVBossInfo : EventData
    {
        public const byte START = 0;
        public const byte DROP = 1;          //Boss下落
        public const byte SHOW = 2;          //出场显示
        public const byte TURN = 3;          //出场转身
        public const byte PRE_MOVE = 4;      //移动前停50ms
        public const byte MOVING = 5;        //正在移动
        public const byte ATTACK = 6;        //移动结束，攻击预设资源
        public const byte DEAD_START = 7;    //死亡开始 
        public const byte DEAD_IN = 8;       //死亡中
        public const byte DEAD_END = 9;      //死亡结束

        public Vec3 StartPos;
        public LFixed PlayTime;
        public LFixed ChangeAnglePercent;
        public byte BossCurStatus;

        public KVBossInfo() : base((byte)BossInfoMode.Max)
        { }

        public void SetStartPos(Vec3 val)
        {
            StartPos = val;
        }

        public void SetPlayTime(LFixed val)
        {
            PlayTime = val;
        }

        public void SetChangeAnglePercent(LFixed val)
        {
            ChangeAnglePercent = val;
        }

        public void SetBossCurStatus(byte val)
        {
            BossCurStatus = val;
        }

        public void CopyFrom(KernalEntityModel model)
        {
            KBossInfo bossInfo = model.BossInfo;
            // The status enum is cast through int to byte, so its values have to fit in 0 to 255
            // to survive the trip.
            BossCurStatus = (byte)(int)bossInfo.BossCurStatus;
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            BossCurStatus = In.ReadByte();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(BossCurStatus);
        }

        public override void Release()
        {
            base.Release();
            Reset();
            KVBossInfo.Pool pool = this.KernalOrDisplay ? KernalCache.Instance.DataPool.BossInfoPool : SimpleSingleton<VMCache>.Instance.DataPool.BossInfoPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            BossCurStatus = KVBossInfo.START;
        }

        public class Pool : XPool<KVBossInfo>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                this.Kernal = kernal;
            }

            [ObsoleteAttribute("Use GetNode instead")]
            public void Get()
            { }

            public KVBossInfo GetFromPool()
            {
                return base.Get();
            }

            /// <summary>
            /// Tags each object it hands out with the pool's side so that Release puts it back into
            /// the matching cache.
            /// </summary>
            public KVBossInfo GetNode()
            {
                KVBossInfo obj = base.Get();
                obj.SetKernalOrDisplay(Kernal);
                return obj;
            }
        }
    }
}

/*
 * Snapshots an entity's animation and facing state for the display side: upper and lower body
 * actions, move, fire and mouse angles, skill and speed status, and a set of flags. CopyFrom reads
 * this from the model's animation component and angle info. Encode and Decode stream it, packing
 * five booleans into one byte. Release resets the object and returns it to the angle-info pool of
 * its side.
 */
using System;
using System.IO;

namespace DRALEBEX
{
	public class KVAngleInfo : EventData
	{
		public bool AnimatorEnable;
		public short UpAction;
		public short LowAction;
		public bool ReplayUpAction;
		public bool ReplayLowAction;
		public bool isLockAutoState;
		public bool isAnimationSpeedAdaptMoveSpeed;
		public float animationRepresentSpeed;
		public string NewMoveActionPrefix = string.Empty;

		public int lockedAutoState = 2;

		public const byte SKILL_NONE = 0;
		public const byte SKILL_UP = 1;
		public const byte SKILL_WHOLE = 2;

		public float MoveAngle;
		public float FireAngle;
		public float MouseAngle = -1;
		/// <summary>
		/// 2 全身攻击 1 上盘攻击 0 无
		/// </summary>
		public byte SkillStatus;

		public float Speed;

		public byte SpeedStatus;

		public const byte SPEED_STOP = 0;
		public const byte SPEED_NORMAL = 1;
		public const byte SPEED_LOW = 2;

		public bool Firing;
		public bool Moving;//MoveSpeed!=0 

		public KVAngleInfo() : base((byte)HeroAngleInfoMode.Max)
		{ }

		public void CopyFrom(KernalEntityModel model)
		{
			KAnimComponent kAnim = model.Entity.KAnim;
			if (kAnim != null)
			{
				UpAction = StringExt.ResToInt(kAnim.mUpAct);
				NewMoveActionPrefix = kAnim.mNewMoveActionPrefix;
				LowAction = StringExt.ResToInt(kAnim.mLowAct);
				ReplayUpAction = kAnim.mReplayUpAct;
				AnimatorEnable = kAnim.mAnimatorEnable;

				// Replay flags are consumed: each is copied and then cleared on the component, so
				// the next CopyFrom sees false unless the component sets it again.
				kAnim.mReplayUpAct = false;
				ReplayLowAction = kAnim.mReplayLowAct;
				kAnim.mReplayLowAct = false;

				isLockAutoState = kAnim.isLockAutoState;
				lockedAutoState = kAnim.lockedAutoState;
				isAnimationSpeedAdaptMoveSpeed = kAnim.isAnimationSpeedAdaptMoveSpeed;
				animationRepresentSpeed = (float)kAnim.animationRepresentSpeed;
			}

			KAnimAngleInfo angleInfo = model.AngleInfo;
			if (angleInfo != null)
			{
				MoveAngle = angleInfo.MoveAngle;
				FireAngle = angleInfo.FireAngle;
				MouseAngle = angleInfo.MouseAngle;
				// Skill status is SKILL_WHOLE when firing with a whole-body animation, SKILL_UP
				// when firing otherwise, and SKILL_NONE when not firing. Speed status, set only
				// when speed data exists, is SPEED_STOP unless the entity is moving; then it is
				// SPEED_LOW or SPEED_NORMAL depending on the low-speed flag.
				SkillStatus = angleInfo.Firing ? (kAnim.IsWhole ? KVAngleInfo.SKILL_WHOLE : KVAngleInfo.SKILL_UP) : KVAngleInfo.SKILL_NONE;
				KSpeedInfo speedInfo = model.SpeedData;
				if (speedInfo != null)
				{
					Speed = (float)speedInfo.CurrentSpeed;
					if (angleInfo.Moving)
					{
						SpeedStatus = speedInfo.IsLowSpeed ? KVAngleInfo.SPEED_LOW : KVAngleInfo.SPEED_NORMAL;
					}
					else
						SpeedStatus = KVAngleInfo.SPEED_STOP;
				}

				Firing = model.AngleInfo.Firing;
				Moving = model.AngleInfo.Moving;
			}
		}

		public override void Decode(BinaryReader In)
		{
			base.Decode(In);

			UpAction = In.ReadInt16();
			NewMoveActionPrefix = In.ReadString();
			LowAction = In.ReadInt16();
			isLockAutoState = In.ReadBoolean();
			lockedAutoState = In.ReadInt32();
			isAnimationSpeedAdaptMoveSpeed = In.ReadBoolean();
			animationRepresentSpeed = In.ReadSingle();
			MoveAngle = (In.ReadSingle());
			FireAngle = (In.ReadSingle());
			MouseAngle = (In.ReadSingle());
			SkillStatus = In.ReadByte();
			Speed = (In.ReadSingle());
			SpeedStatus = In.ReadByte();
			// One state byte carries five flags: 0x01 Firing, 0x02 Moving, 0x04 replay upper, 0x08
			// replay lower, 0x10 animator enabled. For example, 0x11 means firing with the
			// animator on.
			byte states = In.ReadByte();
			Firing = ((states & 0x01) == 0x01);
			Moving = ((states & 0x02) == 0x02);
			ReplayUpAction = ((states & 0x04) == 0x04);
			ReplayLowAction = ((states & 0x08) == 0x08);
			AnimatorEnable = ((states & 0x10) == 0x10);
		}

		/// <summary>
		/// Field order has to mirror Decode. BinaryWriter writes the prefix string with a length
		/// prefix, and the packed flag byte comes last.
		/// </summary>
		public override void Encode(BinaryWriter Out)
		{
			base.Encode(Out);

			Out.Write(UpAction);
			Out.Write(NewMoveActionPrefix);
			Out.Write(LowAction);
			Out.Write(isLockAutoState);
			Out.Write(lockedAutoState);
			Out.Write(isAnimationSpeedAdaptMoveSpeed);
			Out.Write(animationRepresentSpeed);
			Out.Write(MoveAngle);
			Out.Write(FireAngle);
			Out.Write(MouseAngle);
			Out.Write(SkillStatus);
			Out.Write(Speed);
			Out.Write(SpeedStatus);

			byte states = 0x0;
			if (Firing)
				states |= 0x01;
			if (Moving)
				states |= 0x02;
			if (ReplayUpAction)
				states |= 0x04;
			if (ReplayLowAction)
				states |= 0x08;
			if (AnimatorEnable)
				states |= 0x10;
			Out.Write(states);
		}

		public override void Release()
		{
			base.Release();
			Reset();

			KVAngleInfo.Pool pool = this.KernalOrDisplay ? KernalCache.Instance.DataPool.AngleInfoPool : SimpleSingleton<VMCache>.Instance.DataPool.AngleInfoPool;
			pool.Put(this);
		}

		public override void Reset()
		{
			// MouseAngle returns to -1 and AnimatorEnable to true, matching the field defaults.
			// The lock and animation-speed fields are left as they are.
			base.Reset();
			UpAction = 0;
			NewMoveActionPrefix = string.Empty;
			LowAction = 0;
			MoveAngle = 0;
			FireAngle = 0;
			MouseAngle = -1;
			SkillStatus = KVAngleInfo.SKILL_NONE;
			Speed = 0;
			SpeedStatus = KVAngleInfo.SPEED_STOP;
			Firing = false;
			Moving = false;
			AnimatorEnable = true;
		}

		/// <summary>
		/// Pool bound to one side. GetNode tags each object with that side, so Release puts it back
		/// into the matching pool.
		/// </summary>
		public class Pool : XPool<KVAngleInfo>
		{
			public bool Kernal;

			public Pool(bool kernal)
			{
				this.Kernal = kernal;
			}

			[ObsoleteAttribute("Use GetNode instead")]
			public void Get()
			{ }

			public KVAngleInfo GetFromPool()
			{
				return base.Get();
			}

			public KVAngleInfo GetNode()
			{
				KVAngleInfo obj = base.Get();
				obj.SetKernalOrDisplay(Kernal);
				return obj;
			}
		}
	}
}

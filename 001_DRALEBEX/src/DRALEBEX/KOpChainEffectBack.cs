/*
 * Drags a hook effect from a start point back to a point in front of the caster, one fixed step
 * per frame, with a chain effect stretched between the hook and the caster. Start reads the start
 * position from the parent, spawns the hook so it follows the private transform dargTF, and
 * attaches the chain to both the hook and the caster. UpdateSelf then moves dargTF toward the end
 * point until it arrives and reports FINISHED. Child actions can read the start and current
 * positions by id, and Reset releases both spawned effects.
 */
namespace DRALEBEX
{
	// 拉回粘连的实体。
	public class KOpChainEffectBack : KBaseAction
	{
		public ChainBackActionInfo Model;

		private Vec3 startPos;
		private KernalEntity target;
		
		/// <summary>
		/// Logical point the hook follows; moving its position in UpdateSelf is what carries the
		/// hook effect back.
		/// </summary>
		private KLogicTransform dargTF;

		private KernalEntity mHookEffect = null;
		private KernalEntity mChainEffect = null;

		public KOpChainEffectBack()
		{
			Model = new ChainBackActionInfo();
			SetEditorInfo(Model);
			dargTF = new KLogicTransform();
		}

		public static void SetUp(KActionReflector R)
		{
            R.Regist<KOpChainEffectBack>(E_KActionType.KOpChainEffectBack, "链条回收阶段");
        }

		private Vec3 dargPos
		{
			get { return dargTF.position; }
			set { dargTF.position = value; }
		}

		protected override void Start( KBaseAction parent)
		{
			base.Start(parent);
			
			//初始参数
			SetParamValue_Vec3(parent, Model.DefaultPos, out startPos);
			dargPos = startPos;

			//注意：优先追踪目标坐标
			if (target != null)
			{
				LFixed tempY = startPos.y;
				startPos = target.Transform.position;
				startPos.y = tempY; //y保持初始值。
				dargPos = startPos;
			}

			//出现时调整方向。
			Vec3 facing = (dargPos - SkillInfo.Entity.Transform.position);
			// Turns the drag point on the horizontal plane to face along the line from the caster
			// to the start point, so the hook spawns with that heading.
			dargTF.rotation = new Rot(facing.x, facing.z);

			int camp = SkillInfo.Entity.Model.TeamID;
			//替换的技能效果
			if (SkillInfo.GetCasterSkinID != 1)
			{
				// Skin IDs other than 1 use the longer CreateSkillEntity overload, the same one
				// the chain uses below.
				mHookEffect = KCache.Factory.CreateSkillEntity(Model.HookEffect, null, (int)SkillInfo.GetCasterSkinID, camp, SkillInfo.Entity, true, false, false, false, false);
			}
			else
			{
				mHookEffect = KCache.Factory.CreateSkillEntity(Model.HookEffect, (int)SkillInfo.GetCasterSkinID, camp, SkillInfo.Entity);
			}
			
			mHookEffect.Transform.position = dargTF.position;
			mHookEffect.Transform.rotation = dargTF.rotation;
			
			//追踪模式，创建好就追踪
			mHookEffect.SetTraceTarget(dargTF);

			mChainEffect = KCache.Factory.CreateSkillEntity(Model.ChainEffect, null, (int)SkillInfo.GetCasterSkinID, camp, SkillInfo.Entity, true, false, false, false, false);
			// The chain runs from the hook's NULL attach point to the caster's BODY_6 point and is
			// bent as a two-point Bezier curve, so it follows the hook as dargTF moves.
			mChainEffect.AttachTo(
				mHookEffect,
				AttachPointConvertor.ToInt(E_AttachPoint.NULL),
				SkillInfo.Entity,
				AttachPointConvertor.ToInt(E_AttachPoint.BODY_6),
				true);
			mChainEffect.AttachData.SetAttachType((int)E_AttachType.BEZIER_CURVE_TWO); //贝塞尔曲线
			
			// Timing 1 fires once both effects exist; timing 2 fires later from OnBeforeReset.
			EventTiming(1, null);			
		}

		public override CommonActionParam GetParentActionParam(int id)
		{
			CommonActionParam result = new CommonActionParam();
			// Id 1 is the start point, after any target override; id 2 is the drag point as of the
			// current frame; other ids return an empty param.
			switch (id)
			{
				case 1:
					result = startPos;
					break;
				case 2:
					result = dargPos;
					break;
				default:
					break;
			}
			return result;
		}
		
		protected override KActionResult UpdateSelf()
		{
			KActionResult connect = KActionResult.CONTINUE;
			KLogicTransform TargetTransform = SkillInfo.Entity.Transform;
			// The end point is EndPosDelta_V3 rotated into the caster's frame and added to its
			// position, so it moves and turns with the caster on every frame.
			Vec3 endPos = TargetTransform.rotation * Model.EndPosDelta_V3 + TargetTransform.position;
			if (endPos == dargPos)
			{
				connect = KActionResult.FINISHED;
			}
			else
			{
				// Example: with FTime 0.05 and DragSpeed 10 the step is 0.5, so a horizontal gap
				// of 2 shrinks to 1.5, 1.0 and 0.5, and the fourth frame snaps onto endPos.
				LFixed dist = GameConfig.FTime * Model.DragSpeed; //飞行距离，飞行速度*时间。
				Vec3 remain = endPos - dargPos;
				remain.y = LFixed.zero;
				LFixed remainDist = remain.fastMagnitude; //剩余距离
				// Height is left out of the gap, so dargPos keeps its starting y while stepping
				// and only takes endPos.y on this final snap.
				if (remainDist <= dist) //剩余距离小于飞行距离直接到达。
				{
					dargPos = endPos;
					connect = KActionResult.FINISHED;
				}
				else
				{
					Vec3 v = remain * (LFixed.one/remainDist);
					// y is zeroed before normalizing, so the horizontal step is dist whatever
					// the height gap.
					dargPos += v * dist;
					// This equality also needs y to match, so with a height gap the action
					// finishes through the snap branch.
					if (endPos == dargPos)
					{
						connect = KActionResult.FINISHED;
					}
					else
					{
					}
				}
			}

			return connect;
		}

		protected override void Reset()
		{
			base.Reset();
		
			target = null;
			// Releases the hook and chain spawned in Start.
			ReleaseSkillEntity(ref mHookEffect,true);
			ReleaseSkillEntity(ref mChainEffect, true);
		}

		protected override void OnBeforeReset()
		{
			EventTiming(2, null);
		}

		protected override void OnEditorInfoChange()
		{
			Model = EditorInfo as ChainBackActionInfo;
		}
	}
}

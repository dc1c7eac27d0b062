/*
 * Picks a target for a skill or auto-aim by scanning every alive entity, filtering each one by
 * team and entity type according to a target-type code, and sorting those in range into
 * per-category KTargetList buckets. Each public Find variant passes a priority array of those
 * buckets. The first bucket in that array that holds any entry supplies the result, choosing
 * either the nearest or the lowest-HP entity by lock mode. The buckets are instance fields shared
 * by every call, and those in the chosen array are cleared at the start of each scan, so their
 * contents only reflect the latest search on this instance.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
	public class KLockTargetLogic {
		/// <summary>
		/// Lock-mode values compared against lockInfo. Any other value leaves the selection loop
		/// with no entity, so the search reports no target even when buckets are filled.
		/// </summary>
		public const int DIS_FIRST = 0;
		public const int HP_FIRST = 1;

		/// <summary>
		/// Buckets filled during a scan: Hero takes lockable type-20 entities, Unlockable takes
		/// non-lockable ones, Summon takes type 5, Boss takes type 2, Bastion takes types 3 and 7,
		/// and V takes lockable type-20 entities beyond attack range but within vision range.
		/// </summary>
		public KTargetList mListHero = new KTargetList();
		public KTargetList mListSummon = new KTargetList();
		public KTargetList mListUnlockable = new KTargetList();
		public KTargetList mListBoss = new KTargetList();
		public KTargetList mListBastion = new KTargetList(); 
		public KTargetList mListV = new KTargetList();

		/// <summary>
		/// Array order is the fallback order. For example, with mVecNormal, one lockable player
		/// anywhere in range wins over a summon that is closer.
		/// </summary>
		public KTargetList[] mVecNormal;
		public KTargetList[] mVecBoss;
		public KTargetList[] mVecBastion;
		public KTargetList[] mVecVision;
		public KTargetList[] mVecSprint;

		public KLockTargetLogic() {
			mVecNormal = new KTargetList[] {
				mListHero, 
				mListSummon,
				mListUnlockable,
				mListBoss,
				mListBastion
			};
			mVecBoss = new KTargetList[] {
				mListBoss,
				mListBastion,
				mListHero, 
				mListSummon,
				mListUnlockable
			};
			// Bastions are tried before bosses, then the remaining categories.
			mVecBastion = new KTargetList[] {
				mListBastion,
				mListBoss,
				mListHero, 
				mListSummon,
				mListUnlockable,
				mListBastion
			};
			// mListV comes last, so an in-vision player is chosen only when nothing at all lies
			// inside attack range.
			mVecVision = new KTargetList[] {
				mListHero, 
				mListSummon,
				mListUnlockable,
				mListBoss,
				mListBastion,
				mListV
			};
			mVecSprint = new KTargetList[] {
				mListHero
			};
		}

		/// <summary>
		/// Takes the lock mode (distance or HP first) from the entity's own LockTargetInfo.
		/// </summary>
		private KTargetResult FindImpl(KernalEntity self, LFixed maxAttackDistance, LFixed maxVisionDistance, KTargetList[] vec, int skillTargetType, bool antiHide = false) {
			int lockInfo = self.Model.LockTargetInfo.LockType;
			KTargetResult ret = FindImpl(self, maxAttackDistance, maxVisionDistance, vec, skillTargetType, lockInfo, antiHide);
			return ret;
		}

		/// <summary>
		/// Derives the target type from the skill record combined with the entity's assist-aim
		/// type, and takes the lock mode from the record instead of the entity.
		/// </summary>
		private KTargetResult FindImpl(KernalEntity self, LFixed maxAttackDistance, LFixed maxVisionDistance, KTargetList[] vec, TBL.X_Skill.Data.Values record, bool antiHide = false) {
			int skillTargetType = SkillUtil.GetSkillTargetType(record, self.Model.LockTargetInfo.AssistAimType);
			int lockInfo = record.target_filtrate;

			KTargetResult ret = FindImpl(self, maxAttackDistance, maxVisionDistance, vec, skillTargetType, lockInfo, antiHide);
			return ret;
		}

		private KTargetResult FindImpl(KernalEntity self, LFixed maxAttackDistance, LFixed maxVisionDistance, KTargetList[] vec, int skillTargetType, int lockInfo, bool antiHide = false) {
			KTargetResult ret;
			ret = new KTargetResult ();
			// A targetID of -1 is the "no target" result that every early return below hands back.
			ret.targetID = -1;//未找到

			// 烟雾弹状态下不选取目标
			if (self.Model.EntityStateInfo.SmokeShellState) {
				return ret;
			}

			// Target types 0 and 3 never scan. Type 1 is enemies with an explicit lock first. Type
			// 4 is enemies except type 3. Type 6 is lockable enemies except types 7, 3 and 2. Type
			// 7 is other type-20 entities of any team. Every other value means the same team, with
			// type 5 also excluding self.
			if (skillTargetType == 0) {
				// 无目标，直接退出
				return ret;
			}

			if (skillTargetType == 3) {
				// 自身是目标
				return ret;
			}

			// 优先判定主动锁定逻辑
			if (skillTargetType == 1) {
				Int32 tgtID = self.Model.LockTargetInfo.LockTargetID;

				// When a lock ID is set, the result is that entity or nothing. There is no fall
				// back to the scan if it is gone, hidden, or farther than the larger of the two
				// distances. This check uses centre-to-centre distance, unlike the scan, which
				// subtracts the hit radius.
				if (tgtID != -1) {
					KernalEntity other = KernalCache.Instance.EntitiesManager.FindEntityByID (tgtID);
					if (other != null
						&& self.Model.HideInfo.CanSee (other)
					) {
						Vec3 othPos = other.Transform.position;
						Vec3 selfPos = self.Transform.position;
						LFixed maxDis = LFixed.Max (maxAttackDistance, maxVisionDistance);
						if (Vec3.Distance (othPos, selfPos) <= maxDis) {
							SetTargetResultData (other,self,ref ret );
						}
					}
					return ret;
				}
			}

			List<KernalEntity> list = KernalCache.Instance.EntitiesManager.GetAliveEntities();
			int self_teamID = self.Model.TeamID;
			Vec3 selfPos_1 = self.Transform.position;

			// Only the buckets in the chosen array are emptied before refilling.
			for (int i = 0, m = vec.Length; i < m; i++) {
				KTargetList arr = vec[i];
				arr.Clear ();
			}

			KHideInfo hideInfo = self.Model.HideInfo;
			for (int i = 0, max = list.Count; i < max; i++) {
				KernalEntity ke = list[i];
				if (ke.Model == null) {
					continue;
				}
				// Entities with no model, no HP data or HP at or below zero are skipped, even
				// though the list is of alive entities.
				if (ke.Model.HP == null) {
					continue;
				}
				if (ke.Model.HP.Current <= 0) {
					continue;
				}

				// 阵营筛选
				if (skillTargetType == 1) {
					// 敌
					if (ke.Model.TeamID == self_teamID) {
						continue;
					}
				}
				else if (skillTargetType == 4) {
					if (ke.Model.TeamID == self_teamID) {
						continue;
					}
					if (ke.EntityType == 3) {//始终不可攻击的堡垒
						continue;
					}
				}
				else if (skillTargetType == 6) {
					// 敌未武装
					if (!ke.Model.EntityStateInfo.Lockable) {
						continue;
					}
					if (ke.Model.TeamID == self_teamID) {
						continue;
					}
					if (ke.EntityType == 7) {//不可攻击的机器堡垒
						continue;
					}
					if (ke.EntityType == 3) {//始终不可攻击的堡垒
						continue;
					}
					if (ke.EntityType == 2) {//始终不可攻击的Boss
						continue;
					}
				}
				else if (skillTargetType == 7) {
					// 其他玩家
					if (ke.EntityType != 20) {
						continue;
					}
					// 需要排除自己
					if (ke.Model.ID == self.Model.ID) {
						continue;
					}
				}
				else {
					// 友
					if (ke.Model.TeamID != self_teamID) {
						continue;
					}
					if (skillTargetType == 5) {
						// 排除自己
						if(ke.Model.ID == self.Model.ID) {
							continue;
						}
					}

					if (ke.EntityType == 7) {//不可攻击的机器堡垒
						continue;
					}
					if (ke.EntityType == 3) {//始终不可攻击的堡垒
						continue;
					}
					if (ke.EntityType == 2) {//始终不可攻击的Boss
						continue;
					}
				}

				// 优先队列
				switch (ke.EntityType) {
				case 2://Boss扔这里，锁目标的时候为了不锁到Boss扔的堡垒
				case 3://堡垒
				case 5://召唤物
				case 7:// 机器堡垒
				case 20://玩家
					break;
				default:
					continue;
				}

				Vec3 pos = ke.Transform.position;
				LFixed dis = LFixed.zero;

				// Distance is measured to the edge of the hit circle. A centre 10 away with radius
				// 1.5 gives 8.5, so large bodies come into range sooner, and the value can go
				// negative when self stands inside the circle.
				KCircleInfo hitCircleInfo = ke.Model.TriggerInfo.mHitCircleInfo;
				if (hitCircleInfo != null) {
					dis = ( pos - selfPos_1 ).fastMagnitude - hitCircleInfo.radius;
				}
				else {
					dis = ( pos - selfPos_1 ).fastMagnitude;
				}
				KEntityStateInfo kstateInfo = ke.Model.EntityStateInfo;
				// The attack-range test comes first, so an entity inside attack range never lands
				// in mListV.
				if (dis <= maxAttackDistance) {
					//在攻击距离内
					if( !antiHide && !hideInfo.CanSee( ke ) ) {
						// 无法实施攻击
						continue;
					}

                    switch (ke.EntityType)
                    {
                        case 20:
                            if (kstateInfo.Lockable)
                            {
                                mListHero.Append(ke, dis, ke.Model.HP.Current);
                            }
                            else
                            {
                                mListUnlockable.Append(ke, dis, ke.Model.HP.Current);
							}
							break;
						case 5:
							mListSummon.Append (ke, dis, ke.Model.HP.Current);
							break;
						case 2:
							mListBoss.Append (ke, dis, ke.Model.HP.Current);
							break;
						case 3:
						case 7:
							mListBastion.Append(ke, dis, ke.Model.HP.Current);
							break;
					}
                }
                else if (dis <= maxVisionDistance && ke.EntityType == 20 && kstateInfo.Lockable)
                {
					//在视野距离内, 只挑玩家, 可锁定的玩家
					mListV.Append (ke, dis, ke.Model.HP.Current);
				}
			}

			KernalEntity ge = null;
			// Stops at the first non-empty bucket. Within it, DIS_FIRST takes the nearest entity
			// and HP_FIRST the one with the lowest current HP.
			for (int i = 0, m = vec.Length; i < m; i++) {
				KTargetList arr = vec[i];
				if (arr.HasResult) {
					switch (lockInfo) {
						case DIS_FIRST:
							ge = arr.GetMinDis ();
							break;
						case HP_FIRST:
							ge = arr.GetMinHp ();
							break;
					}
					break;
				}
			}
			SetTargetResultData (ge, self, ref ret);
			return ret;
		}

		/// <summary>
		/// A null entity yields targetID -1. Otherwise the ID, model and position are copied into
		/// the result. A self target gets zero distance and self's own facing. Any other target
		/// gets the centre-to-centre distance and the angle of the x/z offset, narrowed to short.
		/// </summary>
		private void SetTargetResultData(KernalEntity ge,KernalEntity self,ref KTargetResult ret) {
			if (ge != null) {
				ret.targetID = ge.Model.ID;
				ret.GM = ge.Model;
				ret.targetPos = ge.Transform.position;
				if (ge.Model.ID == self.Model.ID) {
					ret.Distance = LFixed.zero;
					ret.angle = self.Transform.Angle;
				} else {
					Vec3 vecP = ret.targetPos - self.Transform.position;
					ret.Distance = vecP.fastMagnitude;
					ret.angle = (short)Tr.Angle(vecP.x, vecP.z);
				}
			} else {
				ret.targetID = -1;
			}
		}

		/// <summary>
		/// With attackVisionDir, vision range comes from the base vision stat and the vision
		/// priority array is used. Otherwise vision distance is zero and the normal array is used.
		/// </summary>
		public KTargetResult Find(KernalEntity self, LFixed maxDistance, bool attackVisionDir, int skillTargetType, bool antiHide = false) {
			if (attackVisionDir) {
				LFixed visionDistance = Fix.ToFix(self.Model.Vision.BaseVisionRange);
				return FindImpl(self, maxDistance, visionDistance, mVecVision, skillTargetType, antiHide);
			}
			
			return FindImpl(self, maxDistance, LFixed.zero, mVecNormal, skillTargetType, antiHide);
		}

		public KTargetResult Find(KernalEntity self, LFixed maxDistance, bool attackVisionDir, TBL.X_Skill.Data.Values record, bool antiHide = false) {
			if (attackVisionDir) {
				LFixed visionDistance = Fix.ToFix(self.Model.Vision.BaseVisionRange);
				return FindImpl(self, maxDistance, visionDistance, mVecVision, record, antiHide);
			}
			
			return FindImpl(self, maxDistance, LFixed.zero, mVecNormal, record, antiHide);
		}

		/// <summary>
		/// Bastion and boss searches use the enemy filter (type 1) with antiHide on. They go
		/// through the overload that reads the lock mode from self, so an explicit lock ID on self
		/// still takes precedence.
		/// </summary>
		public KTargetResult BossFindBastion(KernalEntity self, LFixed maxDistance) {
			return FindImpl(self, maxDistance, LFixed.zero, mVecBastion, 1
				, true			// 对低位和隐身 的敌人无视
				);
		}

		public KTargetResult BastionFindBastion(KernalEntity self, LFixed maxDistance) {
			return FindImpl(self, maxDistance, LFixed.zero, mVecBastion, 1
				, true			// 对低位和隐身 的敌人无视
			);
		}

		/// <summary>
		/// Bosses are preferred here, then bastions, then the other categories.
		/// </summary>
		public KTargetResult BastionFindBoss(KernalEntity self, LFixed maxDistance) {
			return FindImpl(self, maxDistance, LFixed.zero, mVecBoss, 1,
				true // 对低位和隐身 的敌人无视
				);
		}
	}
}

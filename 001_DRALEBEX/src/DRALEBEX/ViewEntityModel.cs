/*
 * Holds the serializable display-side state of one entity and the helpers for choosing attack
 * targets. The state covers ids, transform, team, resource paths, visibility flags, optional
 * pooled sub-records, a kill list and motion. Encode and Decode walk the fields in one fixed
 * order. Optional records carry a presence flag, and a tail of fields is chosen by EntityType, so
 * both sides must keep the same order. Optional records are taken from and returned to a data pool
 * chosen by KernalOrDisplay. Models come from the nested Pool through GetNode and go back through
 * Release, which resets them first. VTargetResult carries a chosen target, and VTargetList picks
 * the nearest or weakest candidate from parallel lists.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
	public class ViewEntityModel : IEncodable, IResetable, IReleaseable
	{
		/// <summary>
		/// True selects KernalCache's data pool and false selects VMCache's; Pool.GetNode stamps it
		/// from Pool.Kernal. Every Decode helper reads it on each call, but the DataPool property
		/// caches its first answer, so Release keeps using that pool even if this flag changes
		/// later.
		/// </summary>
		public bool KernalOrDisplay { get; private set; }
		public void SetKernalOrDisplay(bool val) { KernalOrDisplay = val; }

		public int Uid;											//实体的ID
		public int ParentId;									//目标或技能的ID
		public int DirectParentId;								//目标或技能的ID，跳转特效的主体，就是由谁执行的飞行到指定对象
		public byte EntityType;									//UnitType
		public int SummonCasterId;								//召唤者的ID
		public void SetUid(int id) { Uid = id; }
		public void SetParentId(int id) { ParentId = id; }
		public void SetDirectParentId(int id) { DirectParentId = id; }
		public void SetEntityType(byte type) { EntityType = type; }
		public void SetSummonCasterId(int id) { SummonCasterId = id; }

		private Vector3 mPos;									//位置 
		public Vector3 Position { get { return mPos; } }
		public bool IsFightStatus;								//实体此时是否处于战斗状态
		public void SetIsFightStatus(bool fightStatus) { IsFightStatus = fightStatus; }
		public void SetPos(float x, float y, float z) { mPos.x = x; mPos.y = y; mPos.z = z; }

		private Vector3 mScale;									//缩放 
		public Vector3 Scale { get { return mScale; } }
		public void SetScale(Vector3 scale) { mScale = scale; }

		public bool Angle3D;									//真3d朝向
		public float AngleY;									//Y角度朝向
		public float StopOperateTime;							//停止操作时间
		public void SetAngle3D(bool a) { Angle3D = a; }
		public void SetAngleY(float a) { AngleY = a; }
		public void SetStopOperateTime(float a) { StopOperateTime = a; }

		public byte TeamId;										//队伍ID
		public short ResPath;									//资源路径:Player默认的皮肤资源，Monster同阵营的资源（序列化为短整数记录）
		public short ResPath2;									//资源路径:Player非正常的皮肤资源，Monster非同阵营的资源（序列化为短整数记录）
		/// <summary>
		/// The int is narrowed to a byte, so in an unchecked context 257 is stored as 1; Encode and
		/// Decode then carry the single byte.
		/// </summary>
		public void SetTeamId(int teamId) { TeamId = (byte)teamId; }
		public void SetResPath2(short resPath) { ResPath2 = resPath; }

		public int SkinId;										//皮肤ID（可不为0)
		public void SetSkinId(int id) { SkinId = id; }
		public void SetResPath(short resPath) { ResPath = resPath; }
		/// <summary>
		/// Same team always resolves ResPath. Otherwise ResPath2 is converted first and used only
		/// when StringExt.Filled accepts the result, else it falls back to ResPath, so a zero or
		/// unset ResPath2 leaves the default resource in use.
		/// </summary>
		public string GetTruePath(bool SameTeam)
		{
			if(SameTeam)
			{
				return StringExt.IntToPath(ResPath);
			}
			else
            {
				string path = StringExt.IntToPath(ResPath2);
				if(StringExt.Filled(path))
				{
					return path;
				}
				return StringExt.IntToPath(ResPath);
			}
        }

		public bool EffectTeamCantSee { get; private set; }			//特效是否为队伍不可见
		public bool EffectSelfCantSee { get; private set; }			//特效是否为自己不可见
		public bool EffectEnemyCantSee { get; private set; }			//特效是否为敌人不可见
		public bool EffectOnlySelfCanSee { get; private set; }			//特效是否为自己可见
		public void SetEffectTeamCantSee(bool cantSee) { EffectTeamCantSee = cantSee; }
		public void SetEffectSelfCantSee(bool cantSee) { EffectSelfCantSee = cantSee; }
		public void SetEffectEnemyCantSee(bool cantSee) { EffectEnemyCantSee = cantSee; }
		public void SetEffectOnlySelfCanSee(bool canSee) { EffectOnlySelfCanSee = canSee; }

		public float A2BEffectDelayTime { get; private set; }		//A到B特效的效果延迟时间 
		public void SetA2BEffectDelayTime(float time) { A2BEffectDelayTime = time; }
		public int MaterialID;										//人物效果
		public Serializable_Color MaterialColor;
		public void SetMaterialID(int id) { MaterialID = id; }
		public void SetMaterialColor(Serializable_Color color) { MaterialColor = color; }
		public int DynamicShowStatus;
		public int DynamicShowStatusMask;
		public void SetDynamicShow(int status, int mask)
		{
			DynamicShowStatus = status;
			DynamicShowStatusMask = mask;
		}
		public float CarSpeed;										//车辆的速度
		public AttachInfo AttachData;								//DisplayEntity的配置，可动态改变，不存在为null
		public bool ActiveStatus;									//激活状态（包括本身激活与否，父实体激活与否）
		public byte ParticleSize;									//粒子大小
		public bool EditParticleSize;								//是否编辑了游戏中特效粒子大小：如果编辑了则实体的粒子大小无效，使用特效信息中的粒子大小
		public AttachInfo AttachData2;								//DisplayEntity2的配置，可动态改变，不存在为null
		public int AttachParentID;									//绑连父节点ID（不存在为-1）
		public List<int> ChildrenList;								//绑连子节点ID列表（不存在为null）
		public KVHideInfo HideInfo;									//更改此实体的隐藏状态
		public KVAngleInfo AngleInfo;								//更改此实体的显示方向
		public HeroInfoRecord HeroinfoRecord;						//更改此实体的Hero信息
		public HeroUiInfo UiInfo;									//更改此实体的UI显示
		public KVFoWRevealerInfo foWRevealerInfo;					//迷雾相关设置
		public KVBossInfo BossInfo;									//Boss设置
		public KVBastionInfo BastionInfo;							//炮塔设置
		public float RedCircleRange;									//红圈半径 //如为0则不显示红圈范围
		public float BlueCircleRange;									//蓝圈半径 //如为0则不显示蓝圈范围
		public float RectWidth;										//矩形区域宽度 //如为0则不显示矩形区域
		public byte ShowLifeBarArrow;								//是否显示头顶血条箭头
		public bool ShowLifeBar;									//头顶血条显示
		public bool ShowSkillLifeBar;								//技能血条选中
		/// <summary>
		/// Written only by SetSkillLifeBarPos and Decode, and zeroed by Reset.
		/// </summary>
		private Vector3 mSkillLifeBarPos;							//技能血条选中位置
		public Vector3 SkillLifeBarPos { get { return mSkillLifeBarPos; } }
		public bool SkillParam_Bool;								//技能桩布尔参数
		public void SetRedCircleRange(float val) { RedCircleRange = val; }
		public void SetBlueCircleRange(float val) { BlueCircleRange = val; }
		public void SetRectWidth(float width) { RectWidth = width; }
		public void SetShowLifeBarArrow(byte b) { ShowLifeBarArrow = b; }
		public void SetShowLifeBar(bool b) { ShowLifeBar = b; }
		public void SetSkillParam_Bool(bool val) { SkillParam_Bool = val; }
		public void SetSkillLifeBarActive(bool showLifeBar) { ShowSkillLifeBar = showLifeBar; }
		/// <summary>
		/// Each Vec3 component is cast to float before being stored.
		/// </summary>
		public void SetSkillLifeBarPos(Vec3 cur)
		{
			mSkillLifeBarPos.x = (float)cur.x;
			mSkillLifeBarPos.y = (float)cur.y;
			mSkillLifeBarPos.z = (float)cur.z;
		}
		/// <summary>
		/// A model without UiInfo counts as dead; for example a freshly pooled model, or a SKILL
		/// model, which never decodes UiInfo, reports true until UiInfo is set.
		/// </summary>
		public bool IsDead { get { return UiInfo == null || UiInfo.CurHp <= 0; } }
		/// <summary>
		/// Compares TeamId with the current player's model; returns false when there is no player
		/// or it has no model, and returns true for the player itself.
		/// </summary>
		public bool IsMyTeamate()
		{
			ViewEntity player = VMCache.Instance.GetPlayer();
			return player != null && player.Model != null && player.Model.TeamId == TeamId;
		}
		/// <summary>
		/// Matches by Uid against the current player's model, with the same null guards as
		/// IsMyTeamate.
		/// </summary>
		public bool IsPlayer()
		{
			ViewEntity player = VMCache.Instance.GetPlayer();
			return player != null && player.Model != null && player.Model.Uid == Uid;
		}
		public bool IsPullUpCamera; 						//拉升
		public float PullUpCameraTotalHeight;				//拉升总高度
		public void SetPullUpCamera(bool b) { IsPullUpCamera = b; }
		public void SetPullUpCameraTotalHeight( float b) { PullUpCameraTotalHeight = b; }


		/// <summary>
		/// Appends each record's mEntityId in list order without clearing OffensiveIds first, so a
		/// second call adds the ids again; LastAttacker is always overwritten with the info's last
		/// attacker.
		/// </summary>
		public void SetOffensiveIds(KOffensiveInfo offensiveInfo)
		{
			XList<KOffensiveInfo.OrderedSet.Record> list = offensiveInfo.mItems.mList;
			for (int i = 0; i < list.Count; ++i)
			{
				KOffensiveInfo.OrderedSet.Record item = list[i];
				OffensiveIds.Add(item.mEntityId);
			}
			LastAttacker = offensiveInfo.GetLastAttacker();
		}
		/// <summary>
		/// OffensiveIds and allCounts are parallel: the first index holding the player's Uid that
		/// is also inside allCounts picks the count. For example, ids [7,12,9], counts [1,3] and
		/// player 12 give 3, while player 9 gives 0 because index 2 is past the counts. The player
		/// chain is dereferenced without null checks, so a player must exist.
		/// </summary>
		public int GetPlayerMultiKillCount(List<int> allCounts)
		{
			int playerId = VMCache.Instance.ViewData.Player.Model.Uid;
			int cnt = OffensiveIds.Count;
			for (int i = 0; i < cnt; ++i)
			{
				if (playerId == OffensiveIds[i])
				{
					if (i < allCounts.Count)
					{
						return allCounts[i];
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Order matters because GetPlayerMultiKillCount indexes a parallel count list; it is
		/// encoded as a count followed by that many ids.
		/// </summary>
		public List<int> OffensiveIds = new List<int>();				//此实体击杀列表（不存在则无）
		public int LastAttacker = -1;									//此实体的最后攻击者实体ID（不存在则未得到过）

		/// <summary>
		/// Holds one of the SHADOW_STATE constants below and is sent as a single byte.
		/// </summary>
		public byte ShadowState;
		public const byte SHADOW_STATE_NONE = 0;						//没有设置
		public const byte SHADOW_STATE_ON = 1;							//以设置为有
		public const byte SHADOW_STATE_OFF = 2;							//已设置为无
		public void SetShadowState(byte val) { ShadowState = val; }

		#region 运动相关
		//运动（目前车辆使用速度控制）

		//停止=true/运动=false
		public bool Stopped;
		//速度
		public float SpeedX;
		/// <summary>
		/// SpeedX and SpeedZ are serialized only while Stopped is false.
		/// </summary>
		public float SpeedZ;
		/// <summary>
		/// A constructed model is active, stopped and tinted opaque white, but its scale stays
		/// (0,0,0) and its ids stay 0. Reset instead sets scale to 1 and the parent ids to -1.
		/// </summary>
		public ViewEntityModel()
		{
			ActiveStatus = true;
			ParticleSize = 0;
			EditParticleSize = false;
			Stopped = true;
			SpeedX = SpeedZ = 0;
			MaterialColor = new Serializable_Color(1, 1, 1, 1);
		}

		/// <summary>
		/// Clears both speeds along with the flag, so a later Encode writes no speed values.
		/// </summary>
		public void SetStop()
		{
			Stopped = true;
			SpeedX = SpeedZ = 0;
		}

		/// <summary>
		/// Marks the model as moving even for (0,0), so Encode still writes both speed floats.
		/// </summary>
		public void SetSpeed(float x, float z)
		{
			SpeedX = x;
			SpeedZ = z;
			Stopped = false;
		}
		#endregion

		#region Helpers
		public void SetCarSpeed(float f) { CarSpeed = f; }
		public void SetActiveStatus(bool val) { ActiveStatus = val; }
		#endregion

		#region AttachInfo
		/// <summary>
		/// The model owns AttachData: any record already held is released to its pool before the
		/// new one is stored.
		/// </summary>
		public void SetAttachInfo(AttachInfo attachInfo)
		{
			if (AttachData != null) AttachData.Release();
			AttachData = attachInfo;
		}
		/// <summary>
		/// Wire form is a bool presence flag, followed by the record only when it is present.
		/// </summary>
		private void EncodeAttachData(BinaryWriter Out)
		{
			if (AttachData != null)
			{
				Out.Write(true);
				AttachData.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		/// <summary>
		/// Reuses the held record and decodes into it in place, taking a new node from the pool
		/// only when none is held. When the stream says the record is absent, the held record is
		/// released and the field nulled.
		/// </summary>
		private void DecodeAttachData(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (AttachData == null)
				{
					AttachData = dataPool.AttachPool.GetNode();
				}
				AttachData.Decode(In);
			}
			else if (AttachData != null)
			{
				AttachData.Release();
				AttachData = null;
			}
		}
		#endregion
		#region AttachInfo2
		public void SetAttachInfo2(AttachInfo attachInfo)
		{
			AttachData2 = attachInfo;
		}
		/// <summary>
		/// Same presence-flag layout as AttachData.
		/// </summary>
		private void EncodeAttachData2(BinaryWriter Out)
		{
			if (AttachData2 != null)
			{
				Out.Write(true);
				AttachData2.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		/// <summary>
		/// Mirrors DecodeAttachData, drawing from the same AttachPool.
		/// </summary>
		private void DecodeAttachData2(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (AttachData2 == null)
				{
					AttachData2 = dataPool.AttachPool.GetNode();
				}
				AttachData2.Decode(In);
			}
			else if (AttachData2 != null)
			{
				AttachData2.Release();
				AttachData2 = null;
			}
		}
		#endregion
		#region AttachParent and children
		/// <summary>
		/// Copies link ids from a KernalEntity. The parent id is -1 when there is no parent or the
		/// parent has no Model. Child ids are copied as they stand into a ChildrenList that is
		/// reused rather than reallocated.
		/// </summary>
		public void SetAttachParentAndChildren(KernalEntity entity)
		{
			if (entity.AttachParent == null)
			{
				AttachParentID = -1;
			}
			else
			{
				// Only reached with a non-null parent, so the -1 branch here means the parent
				// exists but has no Model.
				if(entity.AttachParent != null && entity.AttachParent.Model != null)
                {
					AttachParentID = entity.AttachParent.Model.ID;
				}
                else
                {
					AttachParentID = -1;
				}
			}

			// Clearing first stops ids from an earlier call from lingering; a null list stays null
			// when there are no children.
			if (ChildrenList != null)
			{
				ChildrenList.Clear();
			}

			var attachChildren = entity.Children;
			if (attachChildren != null && attachChildren.Count > 0)
			{
				if (ChildrenList == null)
				{
					ChildrenList = new List<int>();
				}

				for (int i = 0, max = attachChildren.Count; i < max; ++i)
				{
					ChildrenList.Add(attachChildren[i]);
				}
			}
		}
		/// <summary>
		/// Layout is the parent id, a child count and then each child id, all Int32; a null
		/// ChildrenList is written as a count of 0.
		/// </summary>
		private void EncodeAttachParentAndChildren(BinaryWriter Out)
		{
			Out.Write(AttachParentID);
			int count = 0;
			if (ChildrenList != null)
			{
				count = ChildrenList.Count;
			}
			Out.Write(count);
			if (count > 0)
			{
				for (int i = 0; i < count; ++i)
				{
					int childId = ChildrenList[i];
					Out.Write(childId);
				}
			}
		}
		/// <summary>
		/// Mirror of the encoder: a count of zero or less leaves the list empty, or null if it was
		/// never created.
		/// </summary>
		private void DecodeAttachParentAndChildren(BinaryReader In)
		{
			AttachParentID = In.ReadInt32();
			if (ChildrenList != null)
			{
				ChildrenList.Clear();
			}
			int childCount = In.ReadInt32();
			if (childCount > 0)
			{
				if (ChildrenList == null)
				{
					ChildrenList = new List<int>();
				}

				for (int i = 0; i < childCount; ++i)
				{
					int childId = In.ReadInt32();
					ChildrenList.Add(childId);
				}
			}
		}
		#endregion
		#region HideInfo
		/// <summary>
		/// Previous HideInfo is released to its pool before being replaced.
		/// </summary>
		public void SetHideInfo(KVHideInfo hideInfo)
		{
			if (HideInfo != null) HideInfo.Release();
			HideInfo = hideInfo;
		}
		private void EncodeHideInfo(BinaryWriter Out)
		{
			if (HideInfo != null)
			{
				Out.Write(true);
				HideInfo.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		/// <summary>
		/// Same reuse-or-release pattern as DecodeAttachData, using HidePool.
		/// </summary>
		private void DecodeHideInfo(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (HideInfo == null)
				{
					HideInfo = dataPool.HidePool.GetNode();
				}
				HideInfo.Decode(In);
			}
			else if (HideInfo != null)
			{
				HideInfo.Release();
				HideInfo = null;
			}
		}
		#endregion
		#region AngleInfo
		/// <summary>
		/// Previous AngleInfo is released before being replaced.
		/// </summary>
		public void SetAngleInfo(KVAngleInfo angleInfo)
		{
			if (AngleInfo != null) AngleInfo.Release();
			AngleInfo = angleInfo;
		}
		private void EncodeAngleInfo(BinaryWriter Out)
		{
			if (AngleInfo != null)
			{
				Out.Write(true);
				AngleInfo.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		/// <summary>
		/// Same decode pattern, using AngleInfoPool; called only for non-SKILL entities.
		/// </summary>
		private void DecodeAngleInfo(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (AngleInfo == null)
				{
					AngleInfo = dataPool.AngleInfoPool.GetNode();
				}
				AngleInfo.Decode(In);
			}
			else if (AngleInfo != null)
			{
				AngleInfo.Release();
				AngleInfo = null;
			}
		}
		#endregion
		#region HeroInfo
		/// <summary>
		/// Previous record is released before the new one is stored.
		/// </summary>
		public void SetHeroInfoRecord( HeroInfoRecord heroInfo )
		{
			if ( HeroinfoRecord != null )
				HeroinfoRecord.Release();
			HeroinfoRecord = heroInfo;
		}
		private void EncodeHeroInfoRecord(BinaryWriter Out)
		{
			if ( HeroinfoRecord != null )
			{
				Out.Write( true );
				HeroinfoRecord.Encode(Out);
			}
			else
			{
				Out.Write( false );
			}
		}
		/// <summary>
		/// Same decode pattern, using HeroInfoRecordPool.
		/// </summary>
		private void DecodeHeroInfoRecord(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;
			
			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (HeroinfoRecord == null)
				{
					HeroinfoRecord = dataPool.HeroInfoRecordPool.GetNode();
				}
				
				HeroinfoRecord.Decode(In);
			}
			else if (HeroinfoRecord != null)
			{
				HeroinfoRecord.Release();
				HeroinfoRecord = null;
			}
		}
		#endregion
		#region HeroUiInfo
		/// <summary>
		/// Previous UiInfo is released first; IsDead reads this field.
		/// </summary>
		public void SetUiInfo(HeroUiInfo uiInfo)
		{
			if (UiInfo != null) UiInfo.Release();
			UiInfo = uiInfo;
		}
		private void EncodeUiInfo(BinaryWriter Out)
		{
			if (UiInfo != null)
			{
				Out.Write(true);
				UiInfo.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		/// <summary>
		/// Same decode pattern, using HeroUIPool; called only for non-SKILL entities, matching
		/// Encode.
		/// </summary>
		private void DecodeUiInfo(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (UiInfo == null)
				{
					UiInfo = dataPool.HeroUIPool.GetNode();
				}
				UiInfo.Decode(In);
			}
			else if (UiInfo != null)
			{
				UiInfo.Release();
				UiInfo = null;
			}
		}
		#endregion
		#region FoWRevealerInfo
		public void SetFoWRevealerInfo(KVFoWRevealerInfo info)
		{
			if (foWRevealerInfo != null) foWRevealerInfo.Release();
			foWRevealerInfo = info;
		}
		private void EncodeFowRevealerInfo(BinaryWriter Out)
		{
			if (foWRevealerInfo != null)
			{
				Out.Write(true);
				foWRevealerInfo.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		private void DecodeFowRevealerInfo(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (foWRevealerInfo == null)
				{
					foWRevealerInfo = dataPool.KVFoWRevealerInfoPool.GetNode();
				}
				foWRevealerInfo.Decode(In);
			}
			else if (foWRevealerInfo != null)
			{
				foWRevealerInfo.Release();
				foWRevealerInfo = null;
			}
		}
		#endregion
		#region BossInfo
		public void SetBossInfo(KVBossInfo bossInfo)
		{
			BossInfo = bossInfo;
		}
		/// <summary>
		/// Written only in the PAWN branch of Encode.
		/// </summary>
		private void EncodeBossInfo(BinaryWriter Out)
		{
			if (BossInfo != null)
			{
				Out.Write(true);
				BossInfo.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		/// <summary>
		/// Read only in the PAWN branch of Decode; uses BossInfoPool.
		/// </summary>
		private void DecodeBossInfo(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (BossInfo == null)
				{
					BossInfo = dataPool.BossInfoPool.GetNode();
				}
				BossInfo.Decode(In);
			}
			else if (BossInfo != null)
			{
				BossInfo.Release();
				BossInfo = null;
			}
		}
		#endregion
		#region BastionInfo
		public void SetBastionInfo(KVBastionInfo bastionInfo)
		{
			BastionInfo = bastionInfo;
		}
		/// <summary>
		/// Written only in the BASTION branch of Encode.
		/// </summary>
		private void EncodeBastionInfo(BinaryWriter Out)
		{
			if (BastionInfo != null)
			{
				Out.Write(true);
				BastionInfo.Encode(Out);
			}
			else
			{
				Out.Write(false);
			}
		}
		/// <summary>
		/// Read only in the BASTION branch of Decode; uses BastionInfoPool.
		/// </summary>
		private void DecodeBastionInfo(BinaryReader In)
		{
			KVDataPool dataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;

			bool hasData = In.ReadBoolean();
			if (hasData)
			{
				if (BastionInfo == null)
				{
					BastionInfo = dataPool.BastionInfoPool.GetNode();
				}
				BastionInfo.Decode(In);
			}
			else if (BastionInfo != null)
			{
				BastionInfo.Release();
				BastionInfo = null;
			}
		}
		#endregion
		#region 删除
		private bool mDisposed = false;
		public void Dispose()
		{
			if (!mDisposed)
			{
				mDisposed = true;
			}
		}

		#endregion
		#region 序列化实现(包括ViewEntity的序列化)
		/// <summary>
		/// Field order here must match Decode exactly. EntityType is written fourth because Decode
		/// needs it before the SKILL check and the type switch. Primitive widths are fixed: TeamId
		/// and ShadowState take one byte, ResPath two bytes, ints and floats four.
		/// </summary>
		public void Encode(BinaryWriter Out)
		{
			Out.Write(Uid);
			Out.Write(ParentId);
			Out.Write(DirectParentId);
			Out.Write(EntityType);
			Out.Write(SummonCasterId);
			Out.Write(mPos.x);
			Out.Write(mPos.y);
			Out.Write(mPos.z);
			Out.Write(Angle3D);
			Out.Write(AngleY);
			Out.Write(mScale.x);
			Out.Write(mScale.y);
			Out.Write(mScale.z);
			Out.Write(TeamId);
			Out.Write(ResPath);
			Out.Write(ResPath2);
			Out.Write(SkinId);
			Out.Write(EffectTeamCantSee);
			Out.Write(EffectSelfCantSee);
			Out.Write(EffectEnemyCantSee);
			Out.Write(EffectOnlySelfCanSee);
			Out.Write(StopOperateTime);
			Out.Write(MaterialID);
			// The colour travels as four floats in r, g, b, a order and is rebuilt as a new
			// Serializable_Color on decode.
			Out.Write(MaterialColor.r);
			Out.Write(MaterialColor.g);
			Out.Write(MaterialColor.b);
			Out.Write(MaterialColor.a);
			Out.Write(DynamicShowStatus);
			Out.Write(DynamicShowStatusMask);
			Out.Write(ShowLifeBar);
			Out.Write(CarSpeed);
			Out.Write(IsPullUpCamera);
			Out.Write(PullUpCameraTotalHeight);
			Out.Write(IsFightStatus);
			//技能血条显示
			Out.Write(ShowSkillLifeBar);
			Out.Write(mSkillLifeBarPos.x);
			Out.Write(mSkillLifeBarPos.y);
			Out.Write(mSkillLifeBarPos.z);

			EncodeAttachData(Out);	// DisplayEntity配置
			EncodeAttachData2(Out);	// DisplayEntity2 配置

			EncodeAttachParentAndChildren(Out);

			// The kill list is written as a count followed by ids, and LastAttacker always
			// follows, so -1 is sent when there is none.
			int count = OffensiveIds.Count;
			Out.Write(count);
			for (int i = 0; i < count; ++i)
			{
				Out.Write(OffensiveIds[i]);
			}
			Out.Write(LastAttacker);

			// For SKILL the two records are omitted entirely, presence flags included, so Decode
			// must apply the same test to stay aligned.
			if (EntityType != E_KernalEntityType.SKILL)	// these information won't be updated for particle, I'm cutting some time here
			{
				EncodeUiInfo(Out);		// hero UI配置
				EncodeAngleInfo(Out);	// hero ANGLE配置
			}

			EncodeHideInfo(Out);
			EncodeFowRevealerInfo(Out);
			EncodeHeroInfoRecord(Out);

			// Type-dependent tail: BUFF writes one byte; SKILL writes three floats, a bool, a byte
			// and a float; PAWN and BASTION write a presence-flagged record; any other type writes
			// nothing here.
			switch (EntityType)
			{
			case E_KernalEntityType.BUFF:
				{
					Out.Write(ShowLifeBarArrow);
				}
				break;
			case E_KernalEntityType.SKILL:
				{
					Out.Write(RedCircleRange);
					Out.Write(BlueCircleRange);
					Out.Write(RectWidth);
					Out.Write(EditParticleSize);
					Out.Write(ParticleSize);
					Out.Write(A2BEffectDelayTime);
				}
				break;
			case E_KernalEntityType.PAWN:
				{
					// monster 
					EncodeBossInfo(Out);
				}
				break;
			case E_KernalEntityType.BASTION:
				{
					EncodeBastionInfo(Out);
				}
				break;
			}

			Out.Write(ActiveStatus);
			Out.Write(SkillParam_Bool);
			Out.Write(ShadowState);
			// A stopped entity costs one byte here; a moving one adds eight more for the two speed
			// floats.
			Out.Write(Stopped);
			if (!Stopped)
			{
				Out.Write(SpeedX);
				Out.Write(SpeedZ);
			}
		}

		/// <summary>
		/// Overwrites this model in place. EntityType is read early so the later branches follow
		/// the sender's type, and pooled sub-records come from the pool picked by KernalOrDisplay.
		/// </summary>
		public void Decode(BinaryReader In)
		{
			Uid = In.ReadInt32();
			ParentId = In.ReadInt32();
			DirectParentId = In.ReadInt32();
			EntityType = In.ReadByte();
			SummonCasterId = In.ReadInt32();
			mPos.x = In.ReadSingle();
			mPos.y = In.ReadSingle();
			mPos.z = In.ReadSingle();
			Angle3D = In.ReadBoolean();
			AngleY = In.ReadSingle();
			mScale.x = In.ReadSingle();
			mScale.y = In.ReadSingle();
			mScale.z = In.ReadSingle();
			TeamId = In.ReadByte();
			ResPath = In.ReadInt16();
			ResPath2 = In.ReadInt16();
			SkinId = In.ReadInt32();
			EffectTeamCantSee = In.ReadBoolean();
			EffectSelfCantSee = In.ReadBoolean();
			EffectEnemyCantSee = In.ReadBoolean();
			EffectOnlySelfCanSee = In.ReadBoolean();
			StopOperateTime = In.ReadSingle();
			MaterialID = In.ReadInt32();
			float r, g, b, a;
			r = In.ReadSingle();
			g = In.ReadSingle();
			b = In.ReadSingle();
			a = In.ReadSingle();
			// r, g, b and a are read into locals first and then combined into one colour value.
			MaterialColor = new Serializable_Color(r, g, b, a);
			DynamicShowStatus = In.ReadInt32();
			DynamicShowStatusMask = In.ReadInt32();
			ShowLifeBar = In.ReadBoolean();
			CarSpeed = In.ReadSingle();
			IsPullUpCamera = In.ReadBoolean();
			PullUpCameraTotalHeight = In.ReadSingle();
			IsFightStatus = In.ReadBoolean();
			//技能血条显示
			ShowSkillLifeBar = In.ReadBoolean();
			mSkillLifeBarPos.x = In.ReadSingle();
			mSkillLifeBarPos.y = In.ReadSingle();
			mSkillLifeBarPos.z = In.ReadSingle();

			DecodeAttachData(In);
			DecodeAttachData2(In);
			DecodeAttachParentAndChildren(In);


			// OffensiveIds is cleared before reading, so the list mirrors the sender on every
			// decode.
			OffensiveIds.Clear();
			int count = In.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				OffensiveIds.Add(In.ReadInt32());
			}
			LastAttacker = In.ReadInt32();

			// For SKILL, UiInfo and AngleInfo are neither read nor cleared, so they keep any
			// earlier values.
			if (EntityType != E_KernalEntityType.SKILL)	// these information won't be updated for particle, I'm cutting some time here
			{
				DecodeUiInfo(In);		// hero UI配置
				DecodeAngleInfo(In);	// hero ANGLE配置
			}

			DecodeHideInfo(In);
			DecodeFowRevealerInfo(In);
			DecodeHeroInfoRecord(In);

			// Fields belonging to branches not taken keep their previous values.
			switch (EntityType)
			{
			case E_KernalEntityType.BUFF:
				{
					ShowLifeBarArrow = In.ReadByte();
				}
				break;
			case E_KernalEntityType.SKILL:
				{
					RedCircleRange = In.ReadSingle();
					BlueCircleRange = In.ReadSingle();
					RectWidth = In.ReadSingle();
					EditParticleSize = In.ReadBoolean();
					ParticleSize = In.ReadByte();
					A2BEffectDelayTime = In.ReadSingle();
				}
				break;
			case E_KernalEntityType.PAWN:
				{
					DecodeBossInfo(In);
				}
				break;
			case E_KernalEntityType.BASTION:
				{
					DecodeBastionInfo(In);
				}
				break;
			}

			ActiveStatus = In.ReadBoolean();
			SkillParam_Bool = In.ReadBoolean();
			ShadowState = In.ReadByte();
			Stopped = In.ReadBoolean();
			// When Stopped is true, SpeedX and SpeedZ are not read and keep whatever they held
			// before.
			if (!Stopped)
			{
				SpeedX = In.ReadSingle();
				SpeedZ = In.ReadSingle();
			}
		}

		/// <summary>
		/// Returns the model to pooled defaults: parent ids and LastAttacker become -1, scale
		/// becomes 1, and owned sub-records are released and nulled. ChildrenList is kept but
		/// emptied so it can be reused.
		/// </summary>
		public void Reset()
		{
			Uid = 0;
			ParentId = -1;
			DirectParentId = -1;
			EntityType = 0;
			SummonCasterId = -1;
			mPos.x = mPos.y = mPos.z = 0;

			mScale.x = mScale.y = mScale.z = 1;

			AngleY = 0;

			TeamId = 0;
			ResPath = 0;
			ResPath2 = 0;
			SkinId = 0;
			EffectTeamCantSee = false;
			EffectSelfCantSee = false;
			EffectEnemyCantSee = false;
			EffectOnlySelfCanSee = false;
			A2BEffectDelayTime = 0;
			MaterialID = 0;
			DynamicShowStatus = 0;
			CarSpeed = 0;
			IsPullUpCamera = false;
			PullUpCameraTotalHeight = 0f;		

			if (AttachData != null)
			{
				AttachData.Release();
				AttachData = null;
			}
			if (AttachData2 != null)
			{
				AttachData2.Release();
				AttachData2 = null;
			}
			AttachParentID = -1;

			if (ChildrenList != null)
			{
				ChildrenList.Clear();
			}
			if (UiInfo != null)
			{
				UiInfo.Release();
				UiInfo = null;
			}
			if (AngleInfo != null)
			{
				AngleInfo.Release();
				AngleInfo = null;
			}
			if (BossInfo != null)
			{
				BossInfo.Release();
				BossInfo = null;
			}
			if (BastionInfo != null)
			{
				BastionInfo.Release();
				BastionInfo = null;
			}
			if (HideInfo != null)
			{
				HideInfo.Release();
				HideInfo = null;
			}
			if (foWRevealerInfo != null)
			{
				foWRevealerInfo.Release();
				foWRevealerInfo = null;
			}
			OffensiveIds.Clear();
			LastAttacker = -1;
			ActiveStatus = true;
			ShowLifeBar = false;
			ShowLifeBarArrow = 0;
			ShowSkillLifeBar = false;
			mSkillLifeBarPos.x = mSkillLifeBarPos.y = mSkillLifeBarPos.z = 0;
			RedCircleRange = 0;
			BlueCircleRange = 0;
			RectWidth = 0;
			StopOperateTime = 0;
			ParticleSize = 0;
			EditParticleSize = false;
			ShadowState = 0;
			Angle3D = false;

			Stopped = true;
			SpeedX = SpeedZ = 0;
		}
		#endregion
		#region Pooling
		/// <summary>
		/// mInPool makes a second Release a no-op until GetNode hands the model out again. Reset
		/// runs before Put, so the pool only holds cleaned models; the target pool is ViewPool of
		/// the cached DataPool.
		/// </summary>
		public void Release()
		{
			if (mInPool) return;
			mInPool = true;

			Pool pool = DataPool.ViewPool;
			Reset();
			pool.Put(this);
		}

		bool mInPool;
		/// <summary>
		/// Kernal is stamped on every node this pool hands out and decides which cache's sub-record
		/// pools that node uses.
		/// </summary>
		public class Pool : XPool<ViewEntityModel>
		{
			public bool Kernal;
			public Pool(bool kernal)
			{
				Kernal = kernal;
			}

			/// <summary>
			/// Hides the base Get with a no-op so callers must use GetNode, which sets the in-pool
			/// and origin flags.
			/// </summary>
			[System.Obsolete("Use GetNode instead")]
			public new void Get() { }
			public ViewEntityModel GetFromPool()
			{
				return base.Get();
			}

			/// <summary>
			/// Goes through the static Get to clear mInPool, then sets KernalOrDisplay from this
			/// pool.
			/// </summary>
			public ViewEntityModel GetNode()
			{
				ViewEntityModel node = ViewEntityModel.Get(this);
				node.KernalOrDisplay = Kernal;
				return node;
			}
		}
		/// <summary>
		/// Filled lazily on first use of DataPool and never cleared by Reset.
		/// </summary>
		KVDataPool mDataPool;
		KVDataPool DataPool
		{
			get
			{
				if (mDataPool == null)
				{
					mDataPool = KernalOrDisplay ? KernalCache.Instance.DataPool : VMCache.Instance.DataPool;
				}
				return mDataPool;
			}
		}
		/// <summary>
		/// Clearing mInPool re-arms Release for this handout.
		/// </summary>
		static ViewEntityModel Get(Pool pool)
		{
			ViewEntityModel node = pool.GetFromPool();
			node.mInPool = false;
			return node;
		}
		#endregion
	}

	// 服务器最终决定的锁定目标结果
	public struct VTargetResult : System.IEquatable<VTargetResult>
	{
		public short angle;				// 此目标应该播放的动画角度
		public Vector3 direction;		// 方向( 仅锁定类型有效 )
		public int targetID;			// 目标实体ID( 如果没有锁定到目标则为0 )
		public Vector3 targetPos;		// 目标位置( 有时此字段也可能为0或者启发值 )
		public int TypeScore;			// 目标类型影响选取的评分
		public float Distance;			// 目标距离

		/// <summary>
		/// Lets a result be tested as a bool: any non-zero targetID counts as locked, so a result
		/// holding only a position with id 0 is false.
		/// </summary>
		public static implicit operator bool(VTargetResult r)
		{
			return r.targetID != 0;
		}

		public bool Equals(VTargetResult other)
		{
			return false;
		}

		/// <summary>
		/// Zeroes all six fields, which leaves the result false under the bool conversion.
		/// </summary>
		public void ResetParam()
		{
			angle = 0;
			direction = Vector3.zero;
			targetID = 0;
			targetPos = Vector3.zero;
			TypeScore = 0;
			Distance = 0.0f;
		}
	}

	// 用于客户端计算的锁定列表
	public class VTargetList
	{
		/// <summary>
		/// mList, mDis and mHps are parallel; Append keeps index i describing the same candidate in
		/// all three.
		/// </summary>
		public List<ViewEntity> mList = new List<ViewEntity>();
		public List<float> mDis = new List<float>();
		public List<float> mHps = new List<float>();

		/// <summary>
		/// Scratch list for GetMinHp ties, emptied at the end of every call.
		/// </summary>
		private List<int> mCachedSameIndex = new List<int>();	

		public VTargetList() { }

		/// <summary>
		/// Linear scan over the candidates; strict less-than keeps the earliest one on equal
		/// distances, and an empty list returns null.
		/// </summary>
		public ViewEntity GetMinDis()
		{
			if (mList.Count == 0) return null;

			// 遍历查找最小值
			float minimum = mDis[0];
			ViewEntity retval = mList[0];
			for (int i = 1; i < mList.Count; ++i)
			{
				if (mDis[i] < minimum)
				{
					minimum = mDis[i];
					retval = mList[i];
				}
			}
			return retval;
		}

		/// <summary>
		/// First finds the lowest HP and its first index, then gathers other indices with exactly
		/// equal HP and picks the nearest among them and the original. For example, HP
		/// [50,30,30,80] and distance [4,9,2,1] give minIndex 1 and tie [2]; after appending 1 the
		/// order is [2,1], so index 2 at distance 2 wins. Equal distances favour the earliest tied
		/// index, because minIndex is checked last.
		/// </summary>
		public ViewEntity GetMinHp()
		{
			if (mList.Count == 0) return null;

			// 遍历查找最小值
			float minimum = mHps[0];
			ViewEntity retval = mList[0];
			int minIndex = 0;
			for (int i = 1; i < mList.Count; ++i)
			{
				if (mHps[i] < minimum)
				{
					minimum = mHps[i];
					retval = mList[i];
					minIndex = i;
				}
			}
			// 从所有同血量的单位里找距离最近的
			for (int i = 0; i < mHps.Count; ++i)
			{
				if (i == minIndex) continue;
				if (mHps[i] == minimum)
				{
					mCachedSameIndex.Add(i);
				}
			}
			if (mCachedSameIndex.Count > 0)
			{
				int index = mCachedSameIndex[0];
				float distance = mDis[index];
				retval = mList[index];
				// 包含原始minIndex
				mCachedSameIndex.Add(minIndex);
				// Starts at 1 because the first tied index already seeded distance and retval.
				for (int i = 1; i < mCachedSameIndex.Count; ++i)
				{
					int otherIndex = mCachedSameIndex[i];
					float otherDistance = mDis[otherIndex];
					if (otherDistance < distance)
					{
						distance = otherDistance;
						retval = mList[otherIndex];
					}
				}
			}
			// Cleared here so the next call starts with an empty tie list.
			mCachedSameIndex.Clear();

			return retval;
		}

		/// <summary>
		/// Leaves mCachedSameIndex untouched, since GetMinHp already empties it after each call.
		/// </summary>
		public void Clear()
		{
			mList.Clear();
			mDis.Clear();
			mHps.Clear();
		}

		public bool HasResult { get { return mList.Count > 0; } }

		/// <summary>
		/// Adds to all three lists together so their indices stay aligned.
		/// </summary>
		public void Append(ViewEntity ge, float dis, float hp)
		{
			mList.Add(ge);
			mDis.Add(dis);
			mHps.Add(hp);
		}
	}
}

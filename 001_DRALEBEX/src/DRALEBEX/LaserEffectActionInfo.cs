/*
 * Holds the settings of a laser: start position and direction strings, an attach index, a live
 * update flag, an effect name, a detection radius, a maximum length and the range field it is
 * taken from, a start offset and four hit flags. The constructor sets the defaults, and
 * opportunityExplain lists nothing. OnSave registers the laser effect as a skill resource through
 * AddRes.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
    [System.Serializable]
    public class LaserEffectActionInfo : EditorInfoNew
    {
        public LaserEffectActionInfo()
        {
            mId = 1011;

            LaserEffect = string.Empty;

			// By default the laser hits enemies, walls and low walls but not friends, and IsUpdate
			// starts true.
			hitFriend = false;
			hitEnemy = true;
			hitWall = true;
                IsUpdate = true;
			hitSunfence = true;

			BulletRadius = LFixed.zero;

			// BindIndex starts at -1 and BulletRadius at zero. StartPos and Direction are not set
			// here, so they start null.
			BindIndex = -1;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] strs = new string[]
                {
                };
                return strs;
            }
        }

        public override void OnSave()
        {
            base.OnSave();

			// LaserEffect is the only resource this action registers.
			AddRes(LaserEffect);
        }

        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("发射位置（Desc）", "coder", "StartPos", E_EditType.INPUT)]
        public string StartPos
        {
            get;
            set;
        }

        [Action("发射方向（V2）", "coder", "Direction", E_EditType.INPUT)]
        public string Direction
        {
            get;
            set;
        }

		[Action("绑点索引", "artist", "BindIndex", E_EditType.INPUT)]
		public int BindIndex
		{
			get;
			set;
		}

        [Action("是否实时更新", "designer", "IsUpdate", E_EditType.INPUT)]
			public bool IsUpdate
        {
            get;
            set;
        }

        [Action("激光特效", "artist", "LaserEffect", E_EditType.EFFECT)]
        public string LaserEffect
        {
            get;
            set;
        }

        [Action("检测半径", "designer", "BulletRadius", E_EditType.INPUT)]
        public LFixed BulletRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Chooses which E_Skill_Range field supplies the farthest distance. MaxLength below holds
        /// a length of its own.
        /// </summary>
        [Action("最远距离 取值类型", "designer", "DestroyDistanceType", E_EditType.ENUM)]
        public E_Skill_Range DestroyDistanceType
        {
            get;
            set;
        }
        [Action("最大长度", "designer", "MaxLength", E_EditType.INPUT)]
        public LFixed MaxLength
        {
            get;
            set;
        }

        [Action("射出位置相对偏移", "designer", "StartDelta", E_EditType.INPUT)]
        public Serializable_Vector3 StartDelta { get; set; }
        /// <summary>
        /// Reads StartDelta through Get on every access, producing a Vec3 from the serialized
        /// vector.
        /// </summary>
        public Vec3 StartDelta_V3
        {
            get
            {
                return StartDelta.Get();
            }
        }

		[Action("能否击中友方", "designer", "hitFriend", E_EditType.INPUT)]
			public bool hitFriend
		{
			get;
			set;
		}
		
		[Action("能否击中敌方", "designer", "hitEnemy", E_EditType.INPUT)]
			public bool hitEnemy
		{
			get;
			set;
		}
		
		[Action("能否击中墙壁", "designer", "hitWall", E_EditType.INPUT)]
			public bool hitWall
		{
			get;
			set;
		}
		
		[Action("能否击中矮墙", "designer", "hitSunfence", E_EditType.INPUT)]
			public bool hitSunfence
		{
			get;
			set;
		}
	}
}

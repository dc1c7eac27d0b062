/*
 * Holds the settings of a bullet that flies along a curved path: effect and trail names, attach
 * points, flight time, start and target positions, a follow target, an offset and two sway factors
 * for the curve. The constructor sets the defaults, and opportunityExplain documents one timing
 * and two parameters. OnSave registers the bullet effect and the trail effect as skill resources
 * through AddRes.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
    [System.Serializable]
    public class KRandomBulletInfo : EditorInfoNew {
		public KRandomBulletInfo()
		{
			mId = 3041;
            explain = "曲线路径子弹";
            StartPos = string.Empty;
			TargetPos = string.Empty;
            FlyTime = string.Empty;
			BullectEffect = string.Empty;
			// BulletAttachPoint starts at 1, and every string set here starts empty rather than
			// null.
			BulletAttachPoint = 1;
			TailEffect = string.Empty;
			// Both sway factors start at LFixed.two: curveYOffset is labelled for the Y axis and
			// curveXZOffset for the X axis.
			curveYOffset = LFixed.two;
            curveXZOffset = LFixed.two;
        }

		public override string[] opportunityExplain
		{
			get
			{
				string[] strs = new string[]
				{
					"时机id:",
                    "   id = 1 : 弹道结束时",
					string.Empty,
					"参数id:",
					"   id = 1 : 目标的位置(vec3)",
                    "   id = 2 :子弹实体(KernalEntity)",
                };
				return strs;
			}
		}

		[Action("弹道特效", "artist", "BullectEffect", E_EditType.EFFECT)]
		public string BullectEffect
		{
			get;
			set;
		}

		/// <summary>
		/// Pairs with the int BulletAttachPoint below, whose value starts at 1.
		/// </summary>
		[Action("使用弹道特效挂点", "coder", "UseBulletAttachPoint", E_EditType.INPUT)]
		public bool UseBulletAttachPoint
		{
			get;
			set;
		}

		//绑点
		[Action("弹道特效挂点", "coder", "BulletAttachPoint", E_EditType.INPUT)]
		public int BulletAttachPoint
		{
			get;
			set;
		}

		//检测草丛
		[Action("弹道特效是否检测草丛隐藏", "coder", "BullectCheckGrass", E_EditType.INPUT)]
		public bool BullectCheckGrass
		{
			get;
			set;
		}

		[Action("拖尾特效", "artist", "TailEffect", E_EditType.EFFECT)]
		public string TailEffect
		{
			get;
			set;
		}

        [Action("是否使用拖尾特效第二绑点", "designer", "IsUseTailEffectAttachPoint2", E_EditType.INPUT)]
        public bool IsUseTailEffectAttachPoint2
        {
            get;
            set;
        }

        /// <summary>
        /// Per its label, this attach point matters only when IsUseTailEffectAttachPoint2 is set.
        /// </summary>
        [Action("拖尾特效第二绑点", "artist", "TailEffectAttachPoint2", E_EditType.ENUM)]
        public E_AttachPoint TailEffectAttachPoint2
        {
            get;
            set;
        }

        /// <summary>
        /// The flight time is kept as a string labelled as a double, not as an LFixed like the sway
        /// factors.
        /// </summary>
        [Action("飞行时间[double]", "designer", "FlyTime", E_EditType.INPUT)]
		public string FlyTime
		{
			get;
			set;
		}

		//开始位置
		[Action("开始位置", "coder", "StartPos", E_EditType.INPUT)]
		public string StartPos {
			get;set;
		}

		//目标位置
		[Action("目标位置", "coder", "TargetPos", E_EditType.INPUT)]
		public string TargetPos
		{
			get;
			set;
		}

        [Action("跟随目标", "designer", "TargetEntity", E_EditType.INPUT)]
        public string TargetEntity
        {
            get;
            set;
        }

        [Action("子弹初始位置不挂到角色身上", "designer", "BulletNotAttach", E_EditType.INPUT)]
        public bool BulletNotAttach
        {
            get;
            set;
        }

        [Action("子弹相对偏移", "artist", "BulletDelta", E_EditType.INPUT)]
        public Serializable_Vector3 BulletDelta { get; set; }
        /// <summary>
        /// Converts the serialized BulletDelta to a Vec3 through Get on every read.
        /// </summary>
        public Vec3 BulletDelta_V3 { get { return BulletDelta.Get(); } }

        [Action("特效是否立即清除", "coder", "DestroyImmediate", E_EditType.INPUT)]
        public bool DestroyImmediate
        {
            get;
            set;
        }

		[Action("Y轴摆动系数", "designer", "curveYOffset", E_EditType.INPUT)]
		public LFixed curveYOffset
		{
			get;
			set;
		}

		[Action("X轴摆动系数", "designer", "curveXZOffset", E_EditType.INPUT)]
        public LFixed curveXZOffset
		{
            get;
            set;
		}

        /// <summary>
        /// Runs the base save first, then offers the bullet effect and the trail effect names, in
        /// that order.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            AddRes(BullectEffect);
            AddRes(TailEffect);
        }

        /// <summary>
        /// Names for which Filled() is false, such as the empty defaults, are added neither to
        /// mSkillRes nor to the effect config.
        /// </summary>
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
	}
}

/*
 * Holds settings for a sector-shaped hit check. These cover the center and direction parameters,
 * excluded targets, an effect with its height type and offset, the radius and half angle, a
 * detection delay, and flags for which sides and shields count. opportunityExplain lists five
 * timings and four parameters, and T_NOT_HIT_ENEMY is the constant for the fifth timing. On save,
 * the single Effect resource is registered through AddRes.
 */
using System.Collections.Generic;
namespace DRALEBEX 
{
    [System.Serializable]
    public class SectorRangeActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SectorRangeActionInfo()
        {
            mId = 1033;
            SectorCenter = string.Empty;
            Except = string.Empty;
            _ExceptList = null;
            Effect = string.Empty;
            // Defaults: radius 5, no detection delay, enemy heroes are hit and friendly heroes are
            // not, and the check is not limited to towers.
            SectorRadius = Fix.ToFix(5);
            DetectionDelay = LFixed.zero;
            HitFriendHero = false;
            HitEnemyHero = true;
            OnlyHitBastion = false;
        }

        /// <summary>
        /// Timing id 5, matching the "no enemy detected" entry in opportunityExplain.
        /// </summary>
        public const int T_NOT_HIT_ENEMY = 5;           //未检测到敌方英雄

        public override string[] opportunityExplain
        {
            get
            {
                // 参数（扇形中心）（取V2Fix数据）
                // 半径
                // 扇形角度的一半
                // 检测延时
                // 是否会击中友方英雄
                // 是否会击中敌方英雄
                string[] explain = new string[]
                {
                    "时机id:" ,
                    "   id = 1 : 检测到友方英雄时",
                    "   id = 2 : 检测到敌方英雄时",
                    "   id = 3 : 检测完毕时",
                    "   id = 4 : 检测到自己时",
                    "   id = 5 : 未检测到敌人时",
                    "" ,
                    "参数id:",
                    "   id = 1 : 开始位置(V3 逻辑)",
                    "   id = 2 : 最近检测到的目标(DescInfo 逻辑)",
                    "   id = 3 : 检测到的所有目标(List<DescInfo> 逻辑)",
                    "   id = 4 : 最近检测到的目标位置(Vec3)",
                };
                return explain;
            }
        }

        [Action("圆心(V2 逻辑)", "coder", "SectorCenter", E_EditType.INPUT)]
        public string SectorCenter { get; set; }

        [Action("扇形方向(Rot 逻辑)", "coder", "SectorRot", E_EditType.INPUT)]
        public string SectorRot { get; set; }

        //排除的目标
        [Action("排除目标(Array[Desc 逻辑], '|'分割)", "coder", "Except", E_EditType.INPUT)]
        public string Except { get; set; }

        /// <summary>
        /// Cache for ExceptList. The constructor resets it to null, so the first read splits
        /// Except.
        /// </summary>
        private string[] _ExceptList = null;
        public string[] ExceptList
        {
            get
            {
                // Splits once and reuses the array afterwards, so a later change to Except is not
                // seen unless _ExceptList is reset. Empty entries are kept: "a||b" yields three
                // entries, and an empty Except yields one empty string.
                if (null == _ExceptList)
                {
                    _ExceptList = Except.Split('|');
                }
                return _ExceptList;
            }
        }


        [Action("特效显示", "designer", "Effect", E_EditType.EFFECT)]
        public string Effect { get; set; }

        [Action("特效高度类型", "coder", "EffectHightType", E_EditType.ENUM)]
        public E_SectorRange_HightType EffectHightType { get; set; }


        [Action("特效相对偏移值", "artist", "EffectOffset", E_EditType.INPUT)]
        public Serializable_Vector3 EffectOffset { get; set; }
        /// <summary>
        /// Converts EffectOffset through Get on every read; nothing is cached.
        /// </summary>
        public Vec3 EffectOffset_V3
        {
            get { return EffectOffset.Get(); }
        }

        [Action("圆形半径", "designer", "SectorRadius", E_EditType.INPUT)]
        public LFixed SectorRadius { get; set; }

        /// <summary>
        /// Half of the sector's angle, so 45 covers 45 on each side of the direction, 90 in total.
        /// It has no constructor default and starts at 0.
        /// </summary>
        [Action("扇形角度的一半", "designer", "SectorAngleHalf", E_EditType.INPUT)]
        public int SectorAngleHalf { get; set; }

        [Action("检测延时", "designer", "DetectionDelay", E_EditType.INPUT)]
        public LFixed DetectionDelay { get; set; }

        [Action("是否会击中友方英雄", "designer", "HitFriendHero", E_EditType.INPUT)]
        public bool HitFriendHero { get; set; }

        [Action("是否会击中敌方英雄", "designer", "HitEnemyHero", E_EditType.INPUT)]
        public bool HitEnemyHero { get; set; }

        [Action("是否只对炮塔起效", "designer", "OnlyHitBastion", E_EditType.INPUT)]
        public bool OnlyHitBastion { get; set; }
        #endregion

        /// <summary>
        /// 会被盾牌拦截的，都设置为True（相当于不会看到盾牌背后的人）
        /// </summary>
        [Action("是否穿盾", "designer", "PierceSheld", E_EditType.INPUT)]
        public bool PierceSheld { get; set; }


        [Action("是否会检测到盾牌", "designer", "CheckSheld", E_EditType.INPUT)]
        public bool CheckSheld { get; set; }

        /// <summary>
        /// Runs the base save, then registers Effect if it is filled.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            AddRes(Effect);
        }

        /// <summary>
        /// Filled names go into mSkillRes and to AddSkillEffectConfig.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}

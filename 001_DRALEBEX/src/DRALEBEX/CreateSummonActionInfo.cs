/*
 * Configures summon creation. It holds the summon id, start direction, position and rotation
 * sources, y-position mode, offset, AI type and behavior tree, maximum count with card and talent
 * modifiers, and flags for life bar, movement, hit immunity and start skill. The public constants
 * name the after-create trigger and the three parameter ids (new summon's desc info, its entity,
 * its position) that opportunityExplain documents. OnSave rebuilds SummonMaxCountCEIDList from its
 * text and registers SummonEffect1 and SummonEffect2 as skill resources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    [System.Serializable]
    public class CreateSummonActionInfo : EditorInfoNew
    {
        /// <summary>
        /// T_AfterCreateSummon is a trigger id and the ID_ constants are parameter ids, so
        /// ID_SummonCreated sharing the value 1 with it is no clash.
        /// </summary>
        public const int T_AfterCreateSummon = 1;

        public const int ID_SummonCreated = 1;
        public const int ID_SummonEntity = 2;
        public const int ID_SummonEntityPos = 3;

        public CreateSummonActionInfo()
        {
            mId = 2020;
            SummonAIType = E_SummonAIType.None;
            YPosType = E_SummonYPosType.Default;
            ShowLifeBar = false;
            // RotInfo starts null rather than empty; its label marks the int source as optional.
            RotInfo = null;
            SummonMaxCount = 0;
            SummonMaxCountCardEffect = string.Empty;
            SummonMaxCountCEIDList = new List<int>();
            HasMove = false;
            IsStartSkill = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "子节点时机:",
                        "   1:创建召唤物时T_AfterCreateSummon",
                    "参数:",
                        "   1:ID_SummonCreated(DescInfo)刚创建的召唤物 ",
                        "   2:ID_SummonEntity(GameEntity)刚创建的召唤物",
                        "   3:ID_SummonEntityPos(Vec3)召唤物的位置"
                };
                return arr;
            }
        }

        /// <summary>
        /// The list is rebuilt first, then the two summon resources are registered.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
            if (SummonMaxCountCEIDList == null)
            {
                SummonMaxCountCEIDList = new List<int>();
            }
            else
            {
                // After clearing, a blank SummonMaxCountCardEffect leaves the list empty.
                SummonMaxCountCEIDList.Clear();
            }
            if (SummonMaxCountCardEffect.Filled())
            {
                // Unlike the shield and parent-param lists, no separator is passed here, so
                // SplitToIntList's own default applies.
                SummonMaxCountCEIDList = SummonMaxCountCardEffect.SplitToIntList();
            }

            // Each name is added only if it is filled; the two fields share one label, so up to
            // two resources can be declared.
            AddRes(SummonEffect1);
            AddRes(SummonEffect2);
        }

        private void AddRes(string resName)
        {
            if (resName.Filled() == true)
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

		//召唤物朝向
		[Action("召唤物开始朝向", EditorInfo.EditIndex.coder)]
		public string StartDir
		{
			get;
            set;
        }
		
        //召唤物出生的位置
		[Action("召唤物开始位置(V3 逻辑)", EditorInfo.EditIndex.coder)]
		public string StartPos
		{
            get;
            set;
        }
		
        [Action("Get获取旋转信息(int可缺省)", EditorInfo.EditIndex.coder)]
        public string RotInfo
        {
            get;
            set;
        }
		
		[Action("开始位置y坐标选取方式", EditorInfo.EditIndex.coder, mEditType = E_EditType.ENUM)]
		public E_SummonYPosType YPosType
		{
            get;
            set;
        }
		
		[Action("召唤物ID", EditorInfo.EditIndex.coder)]
		public int SummonID
		{
            get;
            set;
        }
		
		[Action("召唤物AI类型", EditorInfo.EditIndex.designer, mEditType = E_EditType.ENUM)]
		public E_SummonAIType SummonAIType
		{
            get;
            set;
        }
		
		[Action("AI行为树名称", EditorInfo.EditIndex.designer)]
		public string TreeName
		{
            get;
            set;
        }
		
		[Action("位置相对偏移", EditorInfo.EditIndex.designer)]
		public Serializable_Vector3 PosDelta
		{
            get;
            set;
        }

		/// <summary>
		/// Reads the edited offset through PosDelta.Get() as a Vec3 on each access.
		/// </summary>
		public Vec3 PosDelta_V3
		{
            get { return PosDelta.Get(); }
        }
		
		[Action("召唤物最大数量", EditorInfo.EditIndex.designer)]
		public int SummonMaxCount
		{
            get;
            set;
        }

        [Action("召唤物最大数量卡牌效果", EditorInfo.EditIndex.designer)]
        public string SummonMaxCountCardEffect
        {
            get;
            set;
        }

        /// <summary>
        /// A single int, unlike the card-effect setting, which holds an id list as text.
        /// </summary>
        [Action("召唤物最大数量天赋效果", EditorInfo.EditIndex.designer)]
        public int SummonMaxCountTalentEffect
        {
            get;
            set;
        }
		
        /// <summary>
        /// Derived from SummonMaxCountCardEffect in OnSave and not an Action field; the constructor
        /// starts it empty.
        /// </summary>
        public List<int> SummonMaxCountCEIDList
        {
            get;
            set;
        }
		
		[Action("召唤物创建时触发的技能ID", EditorInfo.EditIndex.coder)]
		public int SummonCreateSkillID
		{
			get;
            set;
        }

        [Action("是否显示血条", EditorInfo.EditIndex.coder)]
        public bool ShowLifeBar
        {
            get;
            set;
        }

		[Action("是否需要动作和移动组件", EditorInfo.EditIndex.coder)]
		public bool HasMove
        {
            get;
            set;
        }
		
		[Action("召唤物是否不会被打到", EditorInfo.EditIndex.coder)]
		public bool Ignored_Summon
		{
			get;
            set;
        }
		
        [Action("召唤物需要的资源", EditorInfo.EditIndex.coder, mEditType = E_EditType.EFFECT)]
        public string SummonEffect1
        {
            get;
            set;
        }

        [Action("召唤物需要的资源", EditorInfo.EditIndex.coder, mEditType = E_EditType.EFFECT)]
        public string SummonEffect2
        {
            get;
            set;
        }

		[Action("召唤物是否开启初始技能", EditorInfo.EditIndex.coder)]
		public bool IsStartSkill
		{
			get;
			set;
		}
    }
}

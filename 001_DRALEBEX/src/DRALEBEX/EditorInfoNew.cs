/*
 * Abstract editor record for skill atoms that adds designer-facing fields and a childrenDesc
 * string, which OnSave parses into mChildrenDescData after the base save logic runs. It also holds
 * a parameter cache that is not serialized and is created on demand, and a reader that
 * deserializes one length-prefixed block as this type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRALEBEX{
    [Serializable]
    public abstract class EditorInfoNew : EditorInfo
    {

        /// <summary>
        /// 该列表的XX项对应第XX个参数的说明
        /// </summary>
        public abstract string[] opportunityExplain { get; }
        /// <summary>
        /// key：字段
        /// value：是否适用此技能项
        /// </summary>
        public readonly Dictionary<string, string> mSuitableMap = new Dictionary<string, string>();

        
        /// <summary>
        /// 策划同学看到的技能说明，具体功能看注释
        /// </summary>
        [Action("原子说明", "designer", "explain", E_EditType.INPUT)]
        public string explain { set; get; }
        /// <summary>
        /// 一个原子ID，用来区分原子类型，系统需要
        /// </summary>
        [Action("原子ID", "designer", "ActionID", E_EditType.INPUT)]
        public int ActionID { get; set; }

        /// <summary>
        /// 父原子ID
        /// </summary>
        [Action("父原子ID", "designer", "ParentActionID", E_EditType.INPUT)]
        public int ParentActionID { get; set; }

        /// <summary>
        /// 原子开始的时机ID
        /// </summary>
        [Action("原子开始时机", "designer", "StartEventID", E_EditType.INPUT)]
        public int StartEventID { get; set; }

        /// <summary>
        /// 镜头抖动
        /// </summary>
        [Action("开始时的镜头抖动", "designer", "CameraShake", E_EditType.INPUT)]
        public int CameraShake { get; set; }

        /// <summary>
        /// 是否暴露给策划
        /// </summary>
        [Action("是否暴露给策划", "coder", "IsDESIGNER", E_EditType.INPUT)]
        public bool IsDESIGNER { get; set; }

        /// <summary>
        /// 子原子树生成的条件
        /// 时间:1,2,3|时间:1,3,5
        /// </summary>
        [Action("子原子树序列", "coder", "childrenDesc", E_EditType.INPUT)]
        public string childrenDesc { set; get; }
        /// <summary>
        /// Rebuilt by OnSave; null when childrenDesc is not filled.
        /// </summary>
        public ChildrenDescInfo mChildrenDescData;

        protected EditorInfoNew() : base() { }
        #region write and read
        public static EditorInfoNew ReadFromStream(StreamTool stream)
        {
            // Reads the layout EditorInfo.Write produces; because of the as cast, a deserialized
            // object of another type yields null.
            System.Int32 _l = stream.In.ReadInt32();//读入4个字节，读取整型长度
            byte[] _bytes = stream.In.ReadBytes(_l);

            var _memoryStream = new MemoryStream(_bytes);
            return SerializeTool.sFormatter.Deserialize(_memoryStream) as EditorInfoNew;
        }
        #endregion

        /// <summary>
        /// Marked NonSerialized, so it is null after deserialization and GetParamMap recreates it
        /// with capacity 10.
        /// </summary>
        [System.NonSerialized]
        private Dictionary<string, ParamCache> mParamMap;

		public Dictionary<string, ParamCache> GetParamMap()
		{
			if (this.mParamMap == null)
			{
				this.mParamMap = new Dictionary<string, ParamCache>(10);
			}
			return this.mParamMap;
		}

		public override void OnSave()
		{
            // The base runs first to rebuild buff lists and resources; childrenDesc is then parsed
            // into a fresh ChildrenDescInfo, e.g. "10:1,2|20:3" gives records at times 10 and 20.
            base.OnSave();

            if (StringExt.Filled(childrenDesc))
            {
                mChildrenDescData = new ChildrenDescInfo().Parse(childrenDesc);
            }
            else
            {
                mChildrenDescData = null;
            }
        }
    }
}

/*
 * Attributes that describe how a skill action's properties and enum fields appear in the editor.
 * ActionAttribute goes on a property and records a panel label, a description, the name of the
 * property it edits, an edit-box type and an optional context object. Its shorter constructors all
 * chain into the full one with a null field name. SetProperty attaches the reflected property and
 * returns the same attribute, so it can be chained. EnumAttribute labels individual enum fields.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 技能动作参数VO
    /// </summary>
    [System.AttributeUsage(AttributeTargets.Property)]
    public class ActionAttribute : System.Attribute
    {
        /// <summary>
        /// Set only through SetProperty; it stays null until then.
        /// </summary>
        public PropertyInfo mPropertyInfo;
        /// <summary>
        /// Each attribute instance owns its own enum editing state, so two properties never share a
        /// selection.
        /// </summary>
        public EnumEditorVO EnumEDVO = new EnumEditorVO();
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="label">标签（显示在面板的文字）</param>
        /// <param name="desc">描述</param>
        /// <param name="fieldName">属性名称（该功能代码赋值用）</param>
        /// <param name="editType">编辑器类型</param>
        /// <param name="context">附加参数（枚举类型则赋值对应类，Clip参数则赋值assetbundle结尾的路径）</param>
        public ActionAttribute(string label, string desc, string fieldName, E_EditType EditType = E_EditType.INPUT,
           object context = null)
        {
            this.Label = label;
            this.Desc = desc;
            this.FieldName = fieldName;
            this.EditType = EditType;
            // The context is kept as a plain object. Its meaning depends on the edit type, for
            // example an enum type or an AssetBundle path.
            this.VO = context;
        }

        /// <summary>
        /// Leaves FieldName null and the edit type at INPUT.
        /// </summary>
        public ActionAttribute(string label, string desc)
            : this(label, desc, null)
        {
        }

        /// <summary>
        /// Leaves FieldName null but sets the edit type.
        /// </summary>
        public ActionAttribute(string label, string desc, E_EditType editType)
            : this(label, desc, null, editType)
        {
        }

        /// <param name="index">编辑分类（设计/程序/美术），作为描述</param>
        public ActionAttribute(string label, EditorInfo.EditIndex index)
            : this(label, index.ToString(), null)
        {
        }

        /// <summary>
        /// 显示到面板的标签
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// 编辑框类型
        /// </summary>
        public E_EditType EditType { get; set; }

        /// <summary>
        /// 编辑框类型（同EditType）
        /// </summary>
        public E_EditType mEditType
        {
            // Reads and writes the same EditType value, so setting either name changes both.
            get { return EditType; }
            set { EditType = value; }
        }
        /// <summary>
        /// 关联参数，该参数用来判断，特例情况（例如编辑器选择枚举类型，那么该字段就是对应的枚举类型）
        /// 再例如当编辑框是CLIP类型，那么就把AssetBundle的路径存入该参数
        /// </summary>
        public object VO { get; set; }

        /// <summary>
        /// 关联编辑的属性
        /// </summary>
        public ActionAttribute SetProperty(PropertyInfo p)
        {
            // Returns this so a caller can create the attribute and attach its property in one
            // expression.
            mPropertyInfo = p;
            return this;
        }
    }

    /// <summary>
    /// Holds the editor's state for one enum property: the selected index, the reflected fields and
    /// their display strings.
    /// </summary>
    public class EnumEditorVO
    {
        /// <summary>
        /// Starts at the first entry (0) until the editor changes it.
        /// </summary>
        public int CurSelectedIndex = 0;
        public System.Reflection.FieldInfo[] FieldInfoList { get; set; }
        public string[] EnumStringArray { get; set; }
    }

    /// <summary>
    /// 编辑器使用的枚举注解
    /// </summary>
    [System.AttributeUsage(AttributeTargets.Field)]
    public class EnumAttribute : System.Attribute
    {
        /// <summary>
        /// 构造EnumAttribute实例 
        /// </summary>
        /// <param name="label">标签（显示到编辑器上的文字）</param>
        /// <param name="fieldName">枚举属性名称</param>
        public EnumAttribute(string label, string fieldName)
        {
            // Stores the display label and the field name exactly as given.
            Label = label;
            FieldName = fieldName;
        }
        /// <summary>
        /// 显示到编辑器的描述文字
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName { get; set; }
    }
}

/*
 * Holds the editor settings for a cache-operation step with ID 2099: an operation kind, a storage
 * target, and thirteen slots. Each slot pairs a property name with a value written as text. The
 * slots come in type groups of three ints, three LFixed, three Vec3, three desc and one bool, in
 * that order. The opportunityExplain text lists parameter ids 1 to 13 in the same order, so slot
 * N, property name N and parameter id N all describe one entry. The constructor gives every field
 * a non-null default, and OnSave only runs the base save.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    [Serializable]
    public class SetStatusCommonActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Going by its label, an empty target means the Context is used as the storage target. The
        /// constructor sets it to empty, so the Context is what a new instance uses.
        /// </summary>
        [ActionAttribute("存储目标/空为Context（desc）", "coder", "target", DRALEBEX.E_EditType.INPUT)]
        public string target { get; set; }

        /// <summary>
        /// This is the only field edited through an ENUM picker rather than free text. The
        /// constructor sets its default to READ.
        /// </summary>
        [ActionAttribute("操作类型", "designer", "setStatusOperation", DRALEBEX.E_EditType.ENUM)]
        public E_SetStatusOperation setStatusOperation { get; set; }

        /// <summary>
        /// Property names 1 to 13 line up with the value fields by position, not by name. For
        /// example, propertyName4 (LFixed) pairs with FixedValue1, whose label reads value 4.
        /// Likewise propertyName10 (desc) pairs with DescValue1.
        /// </summary>
        [ActionAttribute("Get设置的动态遍历名1(int)", "coder", "propertyName1", DRALEBEX.E_EditType.INPUT)]
        public string propertyName1 { get; set; }

        [ActionAttribute("Get设置的动态遍历名2(int)", "coder", "propertyName2", DRALEBEX.E_EditType.INPUT)]
        public string propertyName2 { get; set; }

        [ActionAttribute("Get设置的动态遍历名3(int)", "coder", "propertyName3", DRALEBEX.E_EditType.INPUT)]
        public string propertyName3 { get; set; }

        [ActionAttribute("Get设置的动态遍历名4(LFixed)", "coder", "propertyName4", DRALEBEX.E_EditType.INPUT)]
        public string propertyName4 { get; set; }

        [ActionAttribute("Get设置的动态遍历名5(LFixed)", "coder", "propertyName5", DRALEBEX.E_EditType.INPUT)]
        public string propertyName5 { get; set; }

        [ActionAttribute("Get设置的动态遍历名6(LFixed)", "coder", "propertyName6", DRALEBEX.E_EditType.INPUT)]
        public string propertyName6 { get; set; }

        [ActionAttribute("Get设置的动态遍历名7(Vec3)", "coder", "propertyName7", DRALEBEX.E_EditType.INPUT)]
        public string propertyName7 { get; set; }

        [ActionAttribute("Get设置的动态遍历名8(Vec3)", "coder", "propertyName8", DRALEBEX.E_EditType.INPUT)]
        public string propertyName8 { get; set; }

        [ActionAttribute("Get设置的动态遍历名9(Vec3)", "coder", "propertyName9", DRALEBEX.E_EditType.INPUT)]
        public string propertyName9 { get; set; }

        [ActionAttribute("Get设置的动态遍历名10(desc)", "coder", "propertyName10", DRALEBEX.E_EditType.INPUT)]
        public string propertyName10 { get; set; }

        [ActionAttribute("Get设置的动态遍历名11(desc)", "coder", "propertyName11", DRALEBEX.E_EditType.INPUT)]
        public string propertyName11 { get; set; }

        [ActionAttribute("Get设置的动态遍历名12(desc)", "coder", "propertyName12", DRALEBEX.E_EditType.INPUT)]
        public string propertyName12 { get; set; }

        [ActionAttribute("Get设置的动态遍历名13(bool)", "coder", "propertyName13", DRALEBEX.E_EditType.INPUT)]
        public string propertyName13 { get; set; }

        /// <summary>
        /// Every value is stored as a string whatever type its label gives. This class does no
        /// parsing, so an int, LFixed, Vec3, desc or bool value is kept exactly as it was typed.
        /// </summary>
        [ActionAttribute("设置的值1(int)", "coder", "intValue1", DRALEBEX.E_EditType.INPUT)]
        public string intValue1 { get; set; }

        [ActionAttribute("设置的值2(int)", "coder", "intValue2", DRALEBEX.E_EditType.INPUT)]
        public string intValue2 { get; set; }

        [ActionAttribute("设置的值3(int)", "coder", "intValue3", DRALEBEX.E_EditType.INPUT)]
        public string intValue3 { get; set; }

        [ActionAttribute("设置的值4(LFixed)", "coder", "FixedValue1", DRALEBEX.E_EditType.INPUT)]
        public string FixedValue1 { get; set; }

        [ActionAttribute("设置的值5(LFixed)", "coder", "FixedValue2", DRALEBEX.E_EditType.INPUT)]
        public string FixedValue2 { get; set; }

        [ActionAttribute("设置的值6(LFixed)", "coder", "FixedValue3", DRALEBEX.E_EditType.INPUT)]
        public string FixedValue3 { get; set; }

        [ActionAttribute("设置的值7(Vec3)", "coder", "Vec3Value1", DRALEBEX.E_EditType.INPUT)]
        public string Vec3Value1 { get; set; }

        [ActionAttribute("设置的值8(Vec3)", "coder", "Vec3Value2", DRALEBEX.E_EditType.INPUT)]
        public string Vec3Value2 { get; set; }

        [ActionAttribute("设置的值9(Vec3)", "coder", "Vec3Value3", DRALEBEX.E_EditType.INPUT)]
        public string Vec3Value3 { get; set; }

        [ActionAttribute("设置的值10(Desc)", "coder", "DescValue1", DRALEBEX.E_EditType.INPUT)]
        public string DescValue1 { get; set; }

        [ActionAttribute("设置的值11(Desc)", "coder", "DescValue2", DRALEBEX.E_EditType.INPUT)]
        public string DescValue2 { get; set; }

        [ActionAttribute("设置的值12(Desc)", "coder", "DescValue3", DRALEBEX.E_EditType.INPUT)]
        public string DescValue3 { get; set; }

        [ActionAttribute("设置的值13(bool)", "coder", "BoolValue1", DRALEBEX.E_EditType.INPUT)]
        public string BoolValue1 { get; set; }

        /// <summary>
        /// Builds a default instance with no null strings, so code that reads these properties
        /// right after construction gets empty text rather than null.
        /// </summary>
        public SetStatusCommonActionInfo()
        {
            mId = 2099;
            explain = "操作缓存";
            // StartEventID starts at -1 here, and the other files set no such value.
            StartEventID = -1;
            // READ is the operation a new instance starts with until the editor changes it.
            setStatusOperation = E_SetStatusOperation.READ;
            target = string.Empty;
            propertyName1 = string.Empty;
            propertyName2 = string.Empty;
            propertyName3 = string.Empty;
            propertyName4 = string.Empty;
            propertyName5 = string.Empty;
            propertyName6 = string.Empty;
            propertyName7 = string.Empty;
            propertyName8 = string.Empty;
            propertyName9 = string.Empty;
            propertyName10 = string.Empty;
            propertyName11 = string.Empty;
            propertyName12 = string.Empty;
            propertyName13 = string.Empty;
            intValue1 = string.Empty;
            intValue2 = string.Empty;
            intValue3 = string.Empty;
            FixedValue1 = string.Empty;
            FixedValue2 = string.Empty;
            FixedValue3 = string.Empty;
            Vec3Value1 = string.Empty;
            Vec3Value2 = string.Empty;
            Vec3Value3 = string.Empty;
            DescValue1 = string.Empty;
            DescValue2 = string.Empty;
            DescValue3 = string.Empty;
            BoolValue1 = string.Empty;
        }

        /// <summary>
        /// Builds a new array on every get, so callers can change the result without affecting
        /// later reads.
        /// </summary>
        public override string[] opportunityExplain
        {
            get
            {
                // The single trigger id 1 marks the moment after the operation is done. Parameter
                // ids 1 to 13 follow the type grouping of the slot fields above.
                string[] s = new string[]{"时机id：",
                "    id = 1 : 操作完",
                "参数id：",
                "    id = 1 : 值1(int)",
                "    id = 2 : 值2(int)",
                "    id = 3 : 值3(int)",
                "    id = 4 : 值4(LFixed)",
                "    id = 5 : 值5(LFixed)",
                "    id = 6 : 值6(LFixed)",
                "    id = 7 : 值7(vec3)",
                "    id = 8 : 值8(vec3)",
                "    id = 9 : 值9(vec3)",
                "    id = 10 : 值10(desc)",
                "    id = 11 : 值11(desc)",
                "    id = 12 : 值12(desc)",
                "    id = 13 : 值13(bool)",
                };
                return s;
            }
        }

        /// <summary>
        /// This class adds nothing to the save, so only the base class's OnSave logic runs.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}

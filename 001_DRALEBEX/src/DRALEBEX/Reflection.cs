/*
 * Builds a tree of the objects reachable from a root through public fields, then searches that
 * tree for a node of one exact type and reports the path to it. Search seeds the static mMap and
 * mGen, runs the recursive DoSearch, and clears them again. mMap records each visited object, so
 * an object that is shared or part of a cycle is expanded only once, at its first occurrence in
 * the walk.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DRALEBEX
{
    public static class Reflection
    {
        /// <summary>
        /// One node per visited object: mObj is the object, mType its runtime type, and mFiledName
        /// the field it was reached through.
        /// </summary>
        public class RefferenceInfo
        {
            public object mObj;
            public string mTypeName = string.Empty;
            public string mFiledName = string.Empty;
            public List<RefferenceInfo> mChildren = new List<RefferenceInfo>();
            public RefferenceInfo mParent;
            public int mOrder;
            public Type mType;

            public override string ToString()
            {
                return mTypeName;
            }
        }

        public static RefferenceInfo Search(object obj)
        {
            // These are created fresh on each call, so objects seen in an earlier search are
            // visited again; DoSearch depends on them being set and must only run inside Search.
            Reflection.mMap = new Dictionary<object, int>();
            Reflection.mGen = new OrderGenerator();
            RefferenceInfo RI = new RefferenceInfo();
            RI.mObj = obj;
            RI.mParent = null;
            RI.mFiledName = string.Empty;
            RI.mType = obj.GetType();
            RI.mTypeName = RI.mType.FullName;            
            // DoSearch adds the node for obj as the first child of the placeholder RI. That child
            // is taken out below and detached from the placeholder, and it becomes the returned
            // root, with a null field name.
            DoSearch(obj, RI);
            if (RI != null)
            {
                RI = RI.mChildren[0];
                RI.mParent = null;
            }
            mMap = null;
            mGen = null;
            return RI;
        }

        /// <summary>
        /// Returns the path from the first match up to the root, with the match first. Returns null
        /// when reff is null or when no node has the type.
        /// </summary>
        public static List<RefferenceInfo> Find(RefferenceInfo reff, System.Type type)
        {
            List<RefferenceInfo> res = null;
            if (reff != null)
            {
                RefferenceInfo RI = FindInChildren(reff, type);
                if (RI != null)
                {
                    res = new List<RefferenceInfo>();
                    for (RefferenceInfo node = RI; node != null; node = node.mParent)
                    {
                        res.Add(node);
                    }
                }
            }
            return res;
        }

        public static string ReffInfo(RefferenceInfo reff, System.Type type)
        {
            string res = string.Empty;
            var list = Find(reff, type);
            if (list!=null)
            {
                res = string.Empty;
                // Walks the path root first. Example: a root of type A whose field b holds a B,
                // searched for B, gives "[A.]-[B.b]-", because the root prints an empty field
                // name; no match gives an empty string.
                for (int i = list.Count - 1; i >= 0; --i)
                {
                    var info = list[i];
                    res += string.Format("[{0}.{1}]-", info.mTypeName, info.mFiledName);
                }
            }
            return res;
        }

        /// <summary>
        /// Searches depth-first, testing a node before its children, and the first match wins.
        /// Types are compared exactly, so a subclass or an implementing class does not match.
        /// </summary>
        public static RefferenceInfo FindInChildren(RefferenceInfo RI, System.Type type)
        {
            if (RI.mType == type)
            {
                return RI;
            }
            var list = RI.mChildren;
            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                var child = RI.mChildren[i];
                var found = FindInChildren(child, type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void DoSearch(object obj, RefferenceInfo parent, string filedName = null)
        {
            if (obj == null)
            {
                return;
            }

            // The visited check stops cycles; an object reached again through another field gets
            // no second node, so the tree shows only its first path.
            if (mMap.ContainsKey(obj))
            {
                return;
            }

            mMap.Add(obj, mGen.Next);

            RefferenceInfo child = new RefferenceInfo();

            if (parent != null)
            {
                parent.mChildren.Add(child);
            }
            child.mObj = obj;
            child.mParent = parent;
            Type pType = obj.GetType();
            FieldInfo[] fields = pType.GetFields();
            child.mTypeName = pType.FullName;
            child.mType = pType;
            child.mFiledName = filedName;

            for (int i = 0, imax = fields.Length; i < imax; i++)
            {
                FieldInfo fieldInfo = fields[i];
                object valObj = fieldInfo.GetValue(obj);

                if (valObj == null)
                {
                    continue;
                }
                Type aType = fieldInfo.FieldType;
                // Only fields declared with a reference type are followed, and the node for the
                // value takes the value's runtime type.
                if (!aType.IsValueType)
                {
                    RefferenceInfo ccc = new RefferenceInfo();
                    ccc.mObj = valObj;
                    ccc.mTypeName = aType.FullName;
                    ccc.mParent = child;
                    ccc.mType = aType;
                    int order = -1;
                    if (mMap.TryGetValue(valObj, out order))
                    {
                        ccc.mOrder = order;
                    }

                    DoSearch(valObj, child, fieldInfo.Name);
                }
            }
        }

        public static Dictionary<object, int> mMap;
        public static OrderGenerator mGen;
    }
}

/*
 * Reflection helpers for serializable classes. Three Print methods walk a type's public fields and
 * log C# source text for reset, Decode and Encode bodies; that text refers to In, Out and pool,
 * which the code it is pasted into must supply. The decode and encode generators skip the same
 * fields (static and NonSerialized) and treat the same kinds the same way: TypeSet values, IList
 * fields and IEncodable fields. So the emitted reads mirror the emitted writes, including the
 * count before list elements and the bool presence flag before single IEncodable fields. The
 * remaining methods build randomly filled test objects and compare two objects field by field,
 * recursing through lists and nested classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace DRALEBEX
{
    public static partial class CoreLib
    {
        /// <summary>
        /// Value types that are read or written with a single stream call. The Decode template
        /// table in PrintDecodeImplement has an entry for each of these twelve types, so a lookup
        /// by a member of this set always finds a template. CheckMemberwiseEquals compares members
        /// of this set with Equals instead of recursing into them.
        /// </summary>
        private static HashSet<Type> TypeSet = new HashSet<Type>
        {
            typeof(int),
            typeof(uint),
            typeof(short),
            typeof(ushort),
            typeof(byte),
            typeof(sbyte),
            typeof(long),
            typeof(double),
            typeof(ulong),
            typeof(float),
            typeof(Vector3),
            typeof(bool)
        };

        /// <summary>
        /// Logs one reset statement per public field of obj's runtime type, static fields included.
        /// Only the listed types match, so float, double, byte, sbyte and Vector3 fields produce no
        /// line, while every class-typed field, string included, gets "= null". A Vec3 field named
        /// pos yields "pos.x.L = pos.y.L =pos.z.L = 0L;".
        /// </summary>
        public static void PrintResetImplement<T>(this T obj)
            where T : class, new()
        {
            var sb = new System.Text.StringBuilder();

            var fs = obj.GetType().GetFields();
            for (int i = 0, imax = fs.Length; i < imax; ++i)
            {
                var f = fs[i];
                var ft = f.FieldType;
                if (ft == typeof(int))
                {
                    var str = string.Format("{0} = 0;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(uint))
                {
                    var str = string.Format("{0} = 0;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(short))
                {
                    var str = string.Format("{0} = 0;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(ushort))
                {
                    var str = string.Format("{0} = 0;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(long))
                {
                    var str = string.Format("{0} = 0L;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(ulong))
                {
                    var str = string.Format("{0} = 0L;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(LFixed))
                {
                    var str = string.Format("{0}.L = 0L;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(Vec3))
                {
                    var str = string.Format("{0}.x.L = {0}.y.L ={0}.z.L = 0L;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(bool))
                {
                    var str = string.Format("{0} = false;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft == typeof(Rot))
                {
                    var str = string.Format("{0} = Rot.identity;", f.Name);
                    sb.AppendLine(str);
                }

                if (ft.IsClass)
                {
                    var str = string.Format("{0} = null;", f.Name);
                    sb.AppendLine(str);
                }
            }

            Debug.Log(sb.ToString());
        }

        /// <summary>
        /// Logs a Decode body for T. Each TypeSet field becomes one read from In; an int field hp,
        /// for example, gives " hp = In.ReadInt32();". Class fields are handled only when they are
        /// lists or IEncodable. Other class fields, and value types outside TypeSet, produce
        /// nothing.
        /// </summary>
        public static void PrintDecodeImplement<T>()
            where T : class, new()
        {
            // Templates keyed by field type. {0} is replaced by the target expression: a field
            // name, or a local declaration for list elements.
            var tlv = new System.Collections.Generic.Dictionary<Type, string>();
            tlv.Add(typeof(int), " {0} = In.ReadInt32();");

            tlv.Add(typeof(uint), " {0} = In.ReadUInt32();");

            tlv.Add(typeof(bool), " {0} = In.ReadBoolean();");

            tlv.Add(typeof(short), " {0} = In.ReadInt16();");


            tlv.Add(typeof(ushort), " {0} = In.ReadUInt16();");


            tlv.Add(typeof(byte), " {0} = In.ReadByte();");


            tlv.Add(typeof(sbyte), " {0} = In.ReadSByte();");


            tlv.Add(typeof(long), " {0} = In.ReadInt64();");

            tlv.Add(typeof(ulong), " {0} = In.ReadUInt64();");

            tlv.Add(typeof(float), " {0} = In.ReadSingle();");


            tlv.Add(typeof(double), " {0} = In.ReadDouble();");

            tlv.Add(typeof(Vector3), "In.ReadVector3(ref {0});");

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The instance is used only for its runtime type, which for
            // Activator.CreateInstance<T> is T itself.
            T obj = System.Activator.CreateInstance<T>();
            var fs = obj.GetType().GetFields();
            for (int i = 0, imax = fs.Length; i < imax; ++i)
            {
                var f = fs[i];
                // PrintEncodeImplement skips exactly the same fields, so both generated bodies
                // agree on which fields are in the stream.
                if (f.IsStatic)
                    continue;
                if (f.IsNotSerialized)
                    continue;
                if (CoreLib.TypeSet.Contains(f.FieldType))
                {
                    var str = string.Format(tlv[f.FieldType], f.Name);
                    sb.AppendLine(str);
                }
                else if (f.FieldType.IsClass)
                {
                    // For a list field, the generated code clears the list, reads an Int32 count
                    // and adds that many elements, matching the Count that the generated Encode
                    // writes before the elements.
                    if (typeof(IList).IsAssignableFrom(f.FieldType))
                    {
                        var str = string.Format("{0}.Clear();", f.Name);
                        sb.AppendLine(str);

                        str = string.Format("for(int i=0,n=In.ReadInt32();i<n;++i)", f.Name);
                        sb.AppendLine(str);
                        sb.AppendLine("{");
                        // ListT is null when the field type implements no IList<T>. Null is
                        // neither a class nor in TypeSet, so the loop body then stays empty, as it
                        // does for any element type that neither branch accepts.
                        Type ListT = CoreLib.GetListType(f.FieldType);
                        if (ListT != null && ListT.IsClass)
                        {
                            if (typeof(IEncodable).IsAssignableFrom(ListT))
                            {
                                // Class elements come from pool.GetNode(), are appended, and are
                                // then decoded in place through the index i.
                                str = string.Format("   var it = pool.GetNode();", f.Name);
                                sb.AppendLine(str);
                                str = string.Format("   {0}.Add(it);", f.Name);
                                sb.AppendLine(str);
                                str = string.Format("   {0}[i].Decode(In);", f.Name);
                                sb.AppendLine(str);
                            }
                        }
                        else if (CoreLib.TypeSet.Contains(ListT))
                        {
                            if (ListT == typeof(Vector3))
                            {
                                str = string.Format("   var v3 = Vector3.zero;", f.Name);
                                sb.AppendLine(str);
                                str = string.Format("   In.ReadVector3(ref v3);", f.Name);
                                sb.AppendLine(str);   
                                str = string.Format("   {0}.Add(v3);", f.Name);
                                sb.AppendLine(str);
                            }
                            else
                            {
                                // The template receives "   var v" as its target, so an int
                                // element produces "    var v = In.ReadInt32();", followed by the
                                // Add.
                                str = string.Format(tlv[ListT], "   var v");
                                sb.AppendLine(str);
                                str = string.Format("   {0}.Add(v);", f.Name);
                                sb.AppendLine(str);
                            }
                        }

                        sb.AppendLine("}");
                    }
                    else if (typeof(IEncodable).IsAssignableFrom(f.FieldType))
                    {
                        // A single IEncodable field is preceded by a bool saying whether a value
                        // follows. On true, the field is taken from pool only if it is null, and
                        // is then decoded. On false, an existing instance is released and the
                        // field is set to null, so the object ends up with the same null state the
                        // encoder saw.
                        var str = string.Empty;
                        str = string.Format("if(In.ReadBoolean())", f.Name);
                        sb.AppendLine(str);
                        sb.AppendLine("{");
                        str = string.Format("if(null == {0})", f.Name);
                        sb.AppendLine(str).AppendLine("{");
                        str = string.Format("{0} = pool.GetNode();", f.Name);
                        sb.AppendLine(str);
                        sb.AppendLine("}");

                        str = string.Format("   {0}.Decode(In);", f.Name);
                        sb.AppendLine(str);

                        sb.AppendLine("}");
                        sb.AppendLine("else{");
                        str = string.Format("if({0}!=null)", f.Name);
                        sb.AppendLine(str).AppendLine("{");
                        str = string.Format("{0}.Release();", f.Name);
                        sb.AppendLine(str);
                        str = string.Format("{0} = null;", f.Name);
                        sb.AppendLine(str);
                        sb.AppendLine("}");
                        sb.AppendLine("}");
                    }
                }
            }

            Debug.Log(sb.ToString());
        }

        /// <summary>
        /// Logs an Encode body that mirrors PrintDecodeImplement field for field. Vector3 values go
        /// through WriteVector3 by ref and other TypeSet values through Out.Write. Lists are
        /// written as Count followed by each element, and IEncodable fields are written behind a
        /// true/false presence flag.
        /// </summary>
        public static void PrintEncodeImplement<T>()
            where T : class, new()
        {
            var sb = new System.Text.StringBuilder();
            T obj = System.Activator.CreateInstance<T>();
            var fs = obj.GetType().GetFields();
            for (int i = 0, imax = fs.Length; i < imax; ++i)
            {
                var f = fs[i];
                if (f.IsStatic)
                    continue;
                if (f.IsNotSerialized)
                    continue;
                if (CoreLib.TypeSet.Contains(f.FieldType))
                {
                    if (f.FieldType == typeof(Vector3))
                    {
                        var str = string.Format("Out.WriteVector3(ref {0});", f.Name);
                        sb.AppendLine(str);
                    }
                    else
                    {
                        var str = string.Format("Out.Write({0});", f.Name);
                        sb.AppendLine(str);
                    } 
                }
                else if (f.FieldType.IsClass)
                {
                    if (typeof(IList).IsAssignableFrom(f.FieldType))
                    {
                        // Count is an int, which the generated Decode reads back with In.ReadInt32
                        // before its loop.
                        var str = string.Format("Out.Write({0}.Count);", f.Name);
                        sb.AppendLine(str);

                        str = string.Format("for(int i=0,n={0}.Count;i<n;++i)", f.Name);
                        sb.AppendLine(str);
                        sb.AppendLine("{");
                        Type ListT = CoreLib.GetListType(f.FieldType);
                        if (ListT != null && ListT.IsClass)
                        {
                            if (typeof(IEncodable).IsAssignableFrom(ListT))
                            {
                                str = string.Format("   {0}[i].Encode(Out);", f.Name);
                                sb.AppendLine(str);
                            }
                        }
                        else if (CoreLib.TypeSet.Contains(ListT))
                        {
                            if (ListT == typeof(Vector3))
                            {
                                str = string.Format("   Out.WriteVector3(ref {0}[i]);", f.Name);
                                sb.AppendLine(str); 
                            }
                            else
                            {
                                str = string.Format("   Out.Write({0}[i]);", f.Name);
                                sb.AppendLine(str); 
                            }
                        }

                        sb.AppendLine("}");
                    }
                    else if (typeof(IEncodable).IsAssignableFrom(f.FieldType))
                    {
                        var str = string.Empty;
                        // Presence flag: true followed by the payload, or false alone when the
                        // field is null. The generated Decode reads this bool first.
                        str = string.Format("if(null != {0})", f.Name);
                        sb.AppendLine(str).AppendLine("{");
                        sb.AppendLine("Out.Write(true);");
                        str = string.Format("{0}.Encode(Out);", f.Name);
                        sb.AppendLine(str);
                        sb.AppendLine("}");
                        sb.AppendLine("else").AppendLine("{");
                        sb.AppendLine("Out.Write(false);");
                        sb.AppendLine("}");
                    }
                }
            }

            Debug.Log(sb.ToString());
        }
        
        /// <summary>
        /// Creates a T through its parameterless constructor (Activator.CreateInstance throws if T
        /// has none) and fills its public fields with test data through FillObject.
        /// </summary>
        public static T MakeInstanceWithRandomData<T>(this object a)
            where T : class
        {
            var obj = System.Activator.CreateInstance<T>();
            FillObject(obj);
            return obj;
        }
        /// <summary>
        /// Value-type fields go to FillValue. List fields are replaced by a new list of 2 elements,
        /// or an empty one when the element type is unknown. Strings get an empty string. Other
        /// class fields with a parameterless constructor get a fresh, recursively filled instance.
        /// </summary>
        private static void FillObject(object t)
        {
            var fs = t.GetType().GetFields();

            for (int i = 0, imax = fs.Length; i < imax; ++i)
            {
                var f = fs[i];
                var ft = f.FieldType;
                // Value types, including structs such as Vector3, go to FillValue. FillValue skips
                // static, NonSerialized and readonly fields and leaves any type it does not list
                // unchanged.
                if (ft.IsClass == false)
                {
                    FillValue(f, ft, t);
                }
                else if (typeof(IList).IsAssignableFrom(ft))
                {
                    Type T = GetListType(ft);

                    // The list is created from the field's declared type, so that type needs a
                    // public parameterless constructor. The list is stored on the field before it
                    // is filled.
                    IList il = System.Activator.CreateInstance(ft) as IList;
                    f.SetValue(t, il);
                    il.Clear();
                    // Adds two elements, or none when GetListType returned null. Class elements
                    // are filled recursively. For value elements the default instance is replaced
                    // by GetDataValue, which returns null for types it does not list.
                    for (int j = 0, jmax = T == null ? 0 : 2; j < jmax; ++j)
                    {
                        var val = System.Activator.CreateInstance(T);
                        if (val.GetType().IsClass)
                        {
                            FillObject(val);
                        }
                        else
                        {
                            val = GetDataValue(T);
                        }

                        il.Add(val);
                    }
                }
                else if (ft == typeof(string))
                {
                    f.SetValue(t, string.Empty);
                }
                else if (ft.GetConstructor(Type.EmptyTypes) != null)
                {
                    var val = System.Activator.CreateInstance(ft);
                    FillObject(val);
                    f.SetValue(t, val);
                }
            }
        }

        /// <summary>
        /// Returns null when the type implements no generic IList interface. The caller must
        /// handle that null.
        /// </summary>
        public static Type GetListType(Type T)
        {
            var arrType = T.GetInterfaces();
            Type RetV = null;
            for (int i = 0; i < arrType.Length; ++i)
            {
                // Only the first IList<> interface in GetInterfaces order counts; for List<int> or
                // int[] this yields int.
                if (arrType[i].IsGenericType && arrType[i].GetGenericTypeDefinition() == typeof(IList<>))
                {
                    RetV = arrType[i].GetGenericArguments()[0];
                    break;
                }
            }

            return RetV;
        }

        /// <summary>
        /// Random value for a list element of type ft, using the same ranges as FillValue. Integer
        /// types draw from 0..65535 before the cast, so a short can come out negative: 40000
        /// becomes -25536. Bytes draw from 0..254, and bool is the parity of a draw. Float and
        /// double are fixed at 3.14 and Vector3 is Vector3.one. Any other type gives null.
        /// </summary>
        private static object GetDataValue(Type ft)
        {
            System.Random r = new System.Random();
            if (ft == typeof(int))
                return r.Next(0, 1024 * 64);
            if (ft == typeof(uint))
                return (uint) r.Next(0, 1024 * 64);
            if (ft == typeof(short))
                return (short) r.Next(0, 1024 * 64);
            if (ft == typeof(ushort))
                return (ushort) r.Next(0, 1024 * 64);
            if (ft == typeof(byte))
                return (byte) r.Next(0, 255);
            if (ft == typeof(long))
                return (long) r.Next(0, 1024 * 64);
            if (ft == typeof(ulong))
                return (ulong) r.Next(0, 1024 * 64);
            if (ft == typeof(float))
                return 3.14f;
            if (ft == typeof(double))
                return 3.14;
            if (ft == typeof(Vector3))
                return Vector3.one;
            if (ft == typeof(bool))
                return r.Next(0, 1024 * 64 - 1) % 2 == 0;
            return null;
        }
        /// <summary>
        /// Writes a random value into field f of object t, using the same types and ranges as
        /// GetDataValue. Static, NonSerialized and readonly fields are left alone, and so is any
        /// value type not listed, such as sbyte or an enum.
        /// </summary>
        private static void FillValue(FieldInfo f, Type ft, object t)
        {
            System.Random r = new System.Random();
            if (f.IsStatic)
                return;
            if (f.IsNotSerialized)
                return;
            if (f.IsInitOnly)
                return;

            if (ft == typeof(int))
                f.SetValue(t, r.Next(0, 1024 * 64));
            else if (ft == typeof(uint))
                f.SetValue(t, (uint) r.Next(0, 1024 * 64));
            else if (ft == typeof(short))
                f.SetValue(t, (short) r.Next(0, 1024 * 64));
            else if (ft == typeof(ushort))
                f.SetValue(t, (ushort) r.Next(0, 1024 * 64));
            else if (ft == typeof(byte))
                f.SetValue(t, (byte) r.Next(0, 255));
            else if (ft == typeof(long))
                f.SetValue(t, (long) r.Next(0, 1024 * 64));
            else if (ft == typeof(ulong))
                f.SetValue(t, (ulong) r.Next(0, 1024 * 64));
            else if (ft == typeof(float))
                f.SetValue(t, 3.14f);
            else if (ft == typeof(double))
                f.SetValue(t, 3.14);
            else if (ft == typeof(bool))
                f.SetValue(t, r.Next(0, 1024 * 64 - 1) % 2 == 0);
            else if (ft == typeof(Vector3))
                f.SetValue(t, Vector3.one);
        }

        /// <summary>
        /// Replaces the stream contents with 262144 random bytes and rewinds. _Buffer256K returns a
        /// new array on each read, so bit is a private scratch buffer. Each byte is r.Next() % 255,
        /// so its value is in 0..254. The final Position reset lets st.In read from the first byte.
        /// </summary>
        private static void MakeRandomData(StreamTool st)
        {
            System.Random r = new System.Random();
            st.Clear();
            var bit = _Buffer256K;
            for (int i = 0, j = bit.Length; i < j; ++i)
            {
                bit[i] = (byte) (r.Next() % 255);
            }

            st.Position = 0;
            st.Out.Write(bit, 0, bit.Length);
            st.Position = 0;
        }

        /// <summary>
        /// Decodes obj from a stream of random bytes, so each field that Decode reads gets whatever
        /// those bytes form. The using block disposes the stream once Decode returns.
        /// </summary>
        public static void FillWithRandomData(this IEncodable obj)
        {
            using (var st = new StreamTool(1024))
            {
                MakeRandomData(st);
                obj.Decode(st.In);
            }
        }
        /// <summary>
        /// b is expected to have the same runtime type as a. A list must match b's count and is
        /// compared element-wise, then the list object's own public fields are compared too.
        /// </summary>
        public static bool CheckMemberwiseEquals(this object c, object a, object b)
        {
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;

            // Boxed values compare with Equals, so an int 3 and a long 3 count as unequal.
            if (CoreLib.TypeSet.Contains(a.GetType()))
                return a.Equals(b);

            if (a is IList)
            {
                var alist = a as IList;
                var blist = b as IList;
                if (blist == null || alist.Count != blist.Count)
                    return false;
                for (int i = 0, imax = alist.Count; i < imax; ++i)
                {
                    if (!CheckMemberwiseEquals(c, alist[i], blist[i]))
                        return false;
                }
            }

            // Only public fields are compared; static and NonSerialized ones are skipped, matching
            // the generators. A value-type field outside TypeSet matches none of the branches
            // below and is not compared.
            var fs = a.GetType().GetFields();
            for (int i = 0, imax = fs.Length; i < imax; ++i)
            {
                var f = fs[i];
                if (f.IsStatic)
                    continue;
                if (f.IsNotSerialized)
                    continue;
                var va = f.GetValue(a);
                var vb = f.GetValue(b);
                // For TypeSet types va is a boxed value and cannot be null here.
                if (CoreLib.TypeSet.Contains(f.FieldType))
                {
                    var name = f.Name;
                    if (!va.Equals(vb))
                    {
                        return false;
                    }
                }
                else if (va is IList)
                {
                    var alist = va as IList;
                    var blist = vb as IList;
                    if (blist == null || alist.Count != blist.Count)
                        return false;
                    for (int j = 0, jmax = alist.Count; j < jmax; ++j)
                    {
                        if (!CheckMemberwiseEquals(c, alist[j], blist[j]))
                            return false;
                    }
                }
                else if (f.FieldType.IsClass)
                {
                    // Two nulls match and a single null does not. Otherwise the nested objects are
                    // compared recursively, with null passed as c.
                    if (va == null && vb == null)
                    {
                        continue;
                    }

                    if ((va == null) != (vb == null))
                        return false;

                    if (!CheckMemberwiseEquals(null, va, vb))
                        return false;
                }
            }

            return true;
        }
    }
}

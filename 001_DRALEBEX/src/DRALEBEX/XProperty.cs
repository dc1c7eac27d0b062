using System;
using System.Reflection;

namespace DRALEBEX
{
    /// <summary>
    /// Reflection helper for run time property.
    /// </summary>
    public static class XProperty
    {
        /// <summary>
        /// Get the appoint filed value of an object.
        /// </summary>
        /// <typeparam name="T">The value type you will get.</typeparam>
        /// <param name="t">The object who's filed you will get.</param>
        /// <param name="field">The defined field of the object.</param>
        /// <returns>A value of type T.</returns>
        public static T Get<T>(object t, string field)
        {
            Type type = t.GetType();    // Get the Type.

            PropertyInfo info = type.GetProperty(field);
            if (info == null)
            {
                return default(T);
            }

            object o = info.GetValue(t, null);

            if (o != null && o.GetType() == typeof(T))   // judge the type.
            {
                return (T)o;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Get the appoint filed value of an object.
        /// </summary>
        /// <param name="t">The object who's filed you will get.</param>
        /// <param name="field">The defined field of the object.</param>
        /// <returns>An object.</returns>
        public static object Get(object t, string field)
        {
            Type type = t.GetType();    // Get the Type.

            PropertyInfo info = type.GetProperty(field);
            if (info == null)
            {
                return null;
            }

            object o = info.GetValue(t, null);

            return o;
        }

        /// <summary>
        /// Set the appoint field value of an object.
        /// </summary>
        /// <param name="t">The object who's filed you will set.</param>
        /// <param name="field">The defined field of the object.</param>
        /// <param name="value">The value you will set.</param>
        public static void Set(object t, string field, object value)
        {
            Type type = t.GetType();    // Get the Type.

            PropertyInfo info = type.GetProperty(field);
            if (info == null)
            {
                return;
            }

            info.SetValue(t, value, null);
        }

        /// <summary>
        /// Get the value typeof property value.
        /// </summary>
        /// <param name="t">The object which will been seached.</param>
        /// <param name="field">The property name.</param>
        /// <returns>The Type of what you passed in.</returns>
        public static Type GetType(object t, string field)
        {
            Type type = t.GetType();    // Get the Type.

            PropertyInfo info = type.GetProperty(field);
            if (info == null)
            {
                return null;
            }
            return info.PropertyType;
        }
    }
}

/*
 * Assigns a new value through a ref only when it differs, returning true only when the stored
 * value was replaced.
 */
using System;

internal static class SetPropertyUtilityExt
{
    public static bool SetColor (ref UnityEngine.Color currentValue, UnityEngine.Color newValue)
    {
        // Channels are compared exactly, so any float difference counts as a change.
        if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
            return false;

        currentValue = newValue;
        return true;
    }
    public static bool SetStruct<T> (ref T currentValue, T newValue) where T : struct
    {
        if (currentValue.Equals (newValue))
            return false;

        currentValue = newValue;
        return true;
    }

    public static bool SetClass<T> (ref T currentValue, T newValue) where T : class
    {
        // Two nulls count as equal; null to non-null is a change, and an overridden Equals decides
        // the rest.
        if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals (newValue)))
            return false;

        currentValue = newValue;
        return true;
    }
}

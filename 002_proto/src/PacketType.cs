/*
 * Resolves a type by name through reflection and instantiates it, returning 0, -1 or -2.
 */
using System;

[System.Serializable]
public class PacketType
{
    //方式2，反射
    public static int GetTypeObject(string typeName, ref System.Type classType, ref object obj)
    {
		classType = System.Type.GetType(typeName);
        if (null == classType) return -1;

        obj = System.Activator.CreateInstance(classType);
        if (obj == null) return -2;

        return 0;
    }
}

// Stand-in for tolua's NoToLuaAttribute: marks a member that is not exposed to Lua.
using System;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
public class NoToLuaAttribute : Attribute
{
}

/// <summary>
/// Exposes a Lua library table named "DelegateFactory" whose entries turn a Lua function into a
/// typed .NET delegate by forwarding to the static methods of DelegateFactory. Register has to run
/// on a Lua state before scripts can call any entry. Each converter binding checks that it got one
/// argument, reads the Lua function from stack slot 1, calls the factory method of the same name
/// and pushes the delegate back as its only result. Clear forwards with no arguments and returns
/// nothing. New raises a Lua error, and GetClassType pushes the DelegateFactory type held in a
/// static field.
/// </summary>
public class DelegateFactoryWrap
{
    public DelegateFactoryWrap()
    {
    }
    /// <summary>
    /// Binds every callback under the name scripts will index on the library table, so renaming a
    /// string changes the Lua-facing API even when the C# method keeps its name.
    /// </summary>
    public static void Register(System.IntPtr L)
    {
        // Supporting a new delegate type takes both a binding method below and an entry here; a
        // method with no entry is unreachable from Lua.
        LuaMethod[] methods = new LuaMethod[]{new LuaMethod("Action_GameObject", (LuaInterface.LuaCSFunction)Action_GameObject), new LuaMethod("Action", (LuaInterface.LuaCSFunction)Action), new LuaMethod("UnityEngine_Events_UnityAction", (LuaInterface.LuaCSFunction)UnityEngine_Events_UnityAction), new LuaMethod("System_Reflection_MemberFilter", (LuaInterface.LuaCSFunction)System_Reflection_MemberFilter), new LuaMethod("System_Reflection_TypeFilter", (LuaInterface.LuaCSFunction)System_Reflection_TypeFilter), new LuaMethod("RectTransform_ReapplyDrivenProperties", (LuaInterface.LuaCSFunction)RectTransform_ReapplyDrivenProperties), new LuaMethod("DRALEBEX_MsgPipe_MsgPipeHandler", (LuaInterface.LuaCSFunction)DRALEBEX_MsgPipe_MsgPipeHandler), new LuaMethod("Func_bool", (LuaInterface.LuaCSFunction)Func_bool), new LuaMethod("Action_Text", (LuaInterface.LuaCSFunction)Action_Text), new LuaMethod("Action_int_int", (LuaInterface.LuaCSFunction)Action_int_int), new LuaMethod("UIMultiScrollIndex_int", (LuaInterface.LuaCSFunction)UIMultiScrollIndex_int), new LuaMethod("Clear", (LuaInterface.LuaCSFunction)Clear), new LuaMethod("New", (LuaInterface.LuaCSFunction)_CreateDelegateFactory), new LuaMethod("GetClassType", (LuaInterface.LuaCSFunction)GetClassType)};
        LuaScriptMgr.RegisterLib(L, "DelegateFactory", methods);
    }
    /// <summary>
    /// Bound as "New" so that a script trying to construct a DelegateFactory gets a Lua error
    /// instead of an instance.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateDelegateFactory(System.IntPtr L)
    {
        LuaInterface.LuaDLL.luaL_error(L, "DelegateFactory class does not have a constructor function");
        // Gives no results to Lua; the error raised above is what the caller sees.
        return 0;
    }
    /// <summary>
    /// Lets scripts obtain the DelegateFactory type object, which is read from the static field at
    /// the bottom of the class.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetClassType(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        // One value, the type, was pushed, so Lua receives one result.
        return 1;
    }
    /// <summary>
    /// Template for all the converter bindings that follow: only the factory method called differs
    /// between them.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Action_GameObject(System.IntPtr L)
    {
        // A call with any other number of arguments is rejected before the stack is read, so slot
        // 1 is known to exist below.
        LuaScriptMgr.CheckArgsCount(L, 1);
        // Slot 1 must hold a Lua function; the wrapper it yields is handed to the factory, which
        // builds a delegate around it.
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.Action_GameObject(func);
        LuaScriptMgr.Push(L, result);
        // The delegate was the only value pushed, so the script receives exactly one return value.
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Action(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.Action(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int UnityEngine_Events_UnityAction(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.UnityEngine_Events_UnityAction(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int System_Reflection_MemberFilter(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.System_Reflection_MemberFilter(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int System_Reflection_TypeFilter(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.System_Reflection_TypeFilter(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int RectTransform_ReapplyDrivenProperties(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.RectTransform_ReapplyDrivenProperties(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    /// <summary>
    /// Same pattern, producing a delegate of the message pipe handler type so Lua code can be
    /// registered as a handler.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int DRALEBEX_MsgPipe_MsgPipeHandler(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.DRALEBEX_MsgPipe_MsgPipeHandler(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Func_bool(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.Func_bool(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Action_Text(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.Action_Text(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    /// <summary>
    /// Same pattern, producing a two-int action; the Lua function receives both integers when the
    /// delegate is invoked.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Action_int_int(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.Action_int_int(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int UIMultiScrollIndex_int(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
        System.Delegate result = DelegateFactory.UIMultiScrollIndex_int(func);
        LuaScriptMgr.Push(L, result);
        return 1;
    }
    /// <summary>
    /// Unlike the converters, this binding takes no arguments and leaves nothing on the stack.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Clear(System.IntPtr L)
    {
        // A count of 0 means any argument passed from Lua causes the call to be rejected.
        LuaScriptMgr.CheckArgsCount(L, 0);
        DelegateFactory.Clear();
        // Returns zero results because Clear produces no value for the script.
        return 0;
    }
    /// <summary>
    /// Set once during type initialisation, so GetClassType always pushes the same Type object.
    /// </summary>
    static System.Type classType = typeof(DelegateFactory);
}

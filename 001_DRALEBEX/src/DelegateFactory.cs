/// <summary>
/// Wraps Lua functions in typed .NET delegates so C# code can invoke Lua callbacks. Register fills
/// a static table that maps each supported delegate type to a builder method, and CreateDelegate
/// looks up the requested type and hands the Lua function to that builder. Each builder returns a
/// closure that pushes its arguments onto the function's Lua state, runs a protected call, and for
/// the two filters and Func&lt;bool&gt; reads the first result as a bool. Register must run before
/// CreateDelegate can succeed, and Clear empties the table so Register can run again.
/// </summary>
public static class DelegateFactory {
    /// <summary>
    /// Builder shape: takes the Lua function to wrap and returns a delegate of the type it was
    /// registered under.
    /// </summary>
    private delegate System.Delegate DelegateValue(LuaInterface.LuaFunction func);

    /// <summary>
    /// Keyed by exact Type equality, so Action&lt;GameObject&gt; and Action&lt;Text&gt; are
    /// separate entries, and a type missing here can never be built.
    /// </summary>
    private static System.Collections.Generic.Dictionary<System.Type, DelegateFactory.DelegateValue> dict = new System.Collections.Generic.Dictionary<System.Type, DelegateFactory.DelegateValue>();
    
    [NoToLuaAttribute]
    public static void Register(System.IntPtr L) {
        // Dictionary.Add throws on an existing key, so calling Register twice without Clear in
        // between fails at this first entry.
        dict.Add(typeof(System.Action<UnityEngine.GameObject>), new DelegateFactory.DelegateValue(Action_GameObject));
        dict.Add(typeof(System.Action), new DelegateFactory.DelegateValue(Action));
        dict.Add(typeof(UnityEngine.Events.UnityAction), new DelegateFactory.DelegateValue(UnityEngine_Events_UnityAction));
        dict.Add(typeof(System.Reflection.MemberFilter), new DelegateFactory.DelegateValue(System_Reflection_MemberFilter));
        dict.Add(typeof(System.Reflection.TypeFilter), new DelegateFactory.DelegateValue(System_Reflection_TypeFilter));
        dict.Add(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), new DelegateFactory.DelegateValue(RectTransform_ReapplyDrivenProperties));
        dict.Add(typeof(DRALEBEX.MsgPipe.MsgPipeHandler), new DelegateFactory.DelegateValue(DRALEBEX_MsgPipe_MsgPipeHandler));
        dict.Add(typeof(System.Func<bool>), new DelegateFactory.DelegateValue(Func_bool));
        dict.Add(typeof(System.Action<UnityEngine.UI.Text>), new DelegateFactory.DelegateValue(Action_Text));
        dict.Add(typeof(System.Action<System.Int32, System.Int32>), new DelegateFactory.DelegateValue(Action_int_int));
        dict.Add(typeof(System.Action<DRALEBEX.UIMultiScrollIndex, System.Int32>), new DelegateFactory.DelegateValue(UIMultiScrollIndex_int));
    }
    
    [NoToLuaAttribute]
    public static System.Delegate CreateDelegate(System.Type t, LuaInterface.LuaFunction func) {
        DelegateFactory.DelegateValue fn = null;
        // An unregistered type is logged by full name and answered with null instead of an
        // exception, so callers must check for null.
        if (!dict.TryGetValue(t, out fn)) {
            Debugger.LogError("Delegate {0} not register", t.FullName);
            return null;
        }
        // Each call builds a fresh closure that captures func, so two requests for the same type
        // and function yield two distinct delegates.
        return fn(func);
    }
    
    public static System.Delegate Action_GameObject(LuaInterface.LuaFunction func) {
        System.Action<UnityEngine.GameObject> fn = (param0) => {
            // BeginPCall returns the stack top, which PCall and EndPCall need so the stack can be
            // restored after the call; the 1 passed to PCall is the argument count.
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        return fn;
    }

    public static System.Delegate Action(LuaInterface.LuaFunction func) {
        System.Action fn = () => {
            // No arguments to push, so the simpler Call is used and any Lua return values are
            // discarded.
            func.Call();
        };
        return fn;
    }

    public static System.Delegate UnityEngine_Events_UnityAction(LuaInterface.LuaFunction func) {
        UnityEngine.Events.UnityAction fn = () => {
            // Same body as Action, but UnityAction is a separate delegate type and cannot be cast
            // from System.Action, so it needs its own builder.
            func.Call();
        };
        return fn;
    }

    public static System.Delegate System_Reflection_MemberFilter(LuaInterface.LuaFunction func) {
        System.Reflection.MemberFilter fn = (param0, param1) => {
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            // The member goes through PushObject and the criteria, typed object, through
            // PushVarObject, matching the order the Lua function receives them.
            LuaScriptMgr.PushObject(L, param0);
            LuaScriptMgr.PushVarObject(L, param1);
            func.PCall(top, 2);
            // Results are read while still on the stack, before EndPCall resets it to top.
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            // Only the first result counts; if Lua returns nothing or a non-boolean, indexing or
            // unboxing throws here.
            return (System.Boolean)objs[0];
        };
        return fn;
    }

    public static System.Delegate System_Reflection_TypeFilter(LuaInterface.LuaFunction func) {
        System.Reflection.TypeFilter fn = (param0, param1) => {
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, param0);
            LuaScriptMgr.PushVarObject(L, param1);
            func.PCall(top, 2);
            object[] objs = func.PopValues(top);
            func.EndPCall(top);
            return (System.Boolean)objs[0];
        };
        return fn;
    }

    public static System.Delegate RectTransform_ReapplyDrivenProperties(LuaInterface.LuaFunction func) {
        UnityEngine.RectTransform.ReapplyDrivenProperties fn = (param0) => {
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        return fn;
    }

    public static System.Delegate DRALEBEX_MsgPipe_MsgPipeHandler(LuaInterface.LuaFunction func) {
        DRALEBEX.MsgPipe.MsgPipeHandler fn = (param0, param1, param2) => {
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            // Three arguments pushed in delegate order, so PCall is told 3; nothing is read back.
            LuaScriptMgr.PushObject(L, param0);
            LuaScriptMgr.Push(L, param1);
            LuaScriptMgr.PushVarObject(L, param2);
            func.PCall(top, 3);
            func.EndPCall(top);
        };
        return fn;
    }

    public static System.Delegate Func_bool(LuaInterface.LuaFunction func) {
        System.Func<System.Boolean> fn = () => {
            // Call returns every Lua result as an array; a Lua function returning true yields
            // objs[0] == true.
            object[] objs = func.Call();
            return (System.Boolean)objs[0];
        };
        return fn;
    }

    public static System.Delegate Action_Text(LuaInterface.LuaFunction func) {
        System.Action<UnityEngine.UI.Text> fn = (param0) => {
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, param0);
            func.PCall(top, 1);
            func.EndPCall(top);
        };
        return fn;
    }

    public static System.Delegate Action_int_int(LuaInterface.LuaFunction func) {
        System.Action<System.Int32, System.Int32> fn = (param0, param1) => {
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, param0);
            LuaScriptMgr.Push(L, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        return fn;
    }

    public static System.Delegate UIMultiScrollIndex_int(LuaInterface.LuaFunction func) {
        System.Action<DRALEBEX.UIMultiScrollIndex, System.Int32> fn = (param0, param1) => {
            int top = func.BeginPCall();
            System.IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, param0);
            LuaScriptMgr.Push(L, param1);
            func.PCall(top, 2);
            func.EndPCall(top);
        };
        return fn;
    }

    public static void Clear() {
        // After this, CreateDelegate logs an error and returns null for every type until Register
        // runs again.
        dict.Clear();
    }
}

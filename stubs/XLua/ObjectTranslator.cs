// Stands in for xLua's ObjectTranslator: moves values between Lua and C# for one LuaEnv, keeps the
// C# objects that Lua holds, and builds each C# type's Lua side (the object metatable and the
// class table under CS), through a generated wrapper when one is registered, by reflection otherwise.
//
// Errors: a C# function registered to Lua never raises a Lua error itself (on Mono a longjmp must
// not cross C# frames). It returns an error marker and the message instead (PushError), and the
// Lua trampoline made by the bootstrap's wrap() around every registered function raises it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        const string Bootstrap = @"
local MARK, findtype, typeof_ = ...
local select, error, rawset, setmetatable, type, tostring = select, error, rawset, setmetatable, type, tostring
local function check(...)
    if ... == MARK then error(select(2, ...), 2) end
    return ...
end
local function wrap(cf)
    return function(...) return check(cf(...)) end
end
findtype = wrap(findtype)
typeof = wrap(typeof_)
local function ns(path)
    return setmetatable({}, {__index = function(t, k)
        if type(k) ~= 'string' then return nil end
        local full = path and (path .. '.' .. k) or k
        local v = findtype(full)
        if v == true then v = ns(full) end
        if v ~= nil then rawset(t, k, v) end
        return v
    end})
end
CS = ns(nil)
local H = {wrap = wrap}
function H.objindex(methods, getters, fallback)
    return function(o, k)
        local m = methods[k]
        if m ~= nil then return m end
        local g = getters[k]
        if g ~= nil then return g(o) end
        return fallback(o, k)
    end
end
function H.objnewindex(setters, fallback)
    return function(o, k, v)
        local s = setters[k]
        if s ~= nil then return s(o, v) end
        return fallback(o, k, v)
    end
end
function H.clsindex(getters, fallback, tok)
    return function(t, k)
        local g = getters[k]
        if g ~= nil then return g() end
        return fallback(tok, k, t)
    end
end
function H.clsnewindex(setters, fallback, tok)
    return function(t, k, v)
        local s = setters[k]
        if s ~= nil then return s(v) end
        return fallback(tok, k, v)
    end
end
function H.bind(f, tok)
    return function(...) return f(tok, ...) end
end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.traceback(m)
    if type(m) ~= 'string' then return m end
    return debug.traceback(m, 2)
end
return H
";

        // Every delegate whose function pointer native code holds stays here for the process.
        static readonly List<Delegate> s_KeepAlive = new List<Delegate>();
        static readonly Dictionary<LuaDLL.lua_CSFunction, KeraLua.LuaFunction> s_Natives = new Dictionary<LuaDLL.lua_CSFunction, KeraLua.LuaFunction>();

        static readonly LuaDLL.lua_CSFunction s_ObjIndex = ObjIndex;
        static readonly LuaDLL.lua_CSFunction s_ObjNewIndex = ObjNewIndex;
        static readonly LuaDLL.lua_CSFunction s_ClsIndex = ClsIndex;
        static readonly LuaDLL.lua_CSFunction s_ClsNewIndex = ClsNewIndex;
        static readonly LuaDLL.lua_CSFunction s_Invoke = Invoke;
        static readonly LuaDLL.lua_CSFunction s_ToString = ObjToString;
        static readonly LuaDLL.lua_CSFunction s_Eq = ObjEq;
        static readonly LuaDLL.lua_CSFunction s_Len = ObjLen;
        static readonly LuaDLL.lua_CSFunction s_FindType = FindTypeFn;
        static readonly LuaDLL.lua_CSFunction s_TypeOf = TypeOfFn;
        static readonly LuaDLL.lua_CSFunction s_Gc = ObjGc;

        internal readonly LuaEnv luaEnv;
        internal readonly IntPtr L;
        internal readonly Lua lua;

        readonly List<object> m_Objects = new List<object>();
        readonly Stack<int> m_FreeIds = new Stack<int>();
        readonly Dictionary<object, int> m_RefIds = new Dictionary<object, int>(RefComparer.Instance);
        readonly Dictionary<object, int> m_EnumIds = new Dictionary<object, int>();

        readonly Dictionary<Type, int> m_MetaRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> m_ClassRefs = new Dictionary<Type, int>();
        readonly Dictionary<IntPtr, Type> m_ClassTypes = new Dictionary<IntPtr, Type>();
        readonly HashSet<IntPtr> m_MetaPtrs = new HashSet<IntPtr>();
        readonly Dictionary<Type, Action<IntPtr>> m_Loaders = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<(Type, string, MethodGroup.Kind), int> m_MethodRefs = new Dictionary<(Type, string, MethodGroup.Kind), int>();
        readonly Dictionary<(Type, string, bool), MemberInfo> m_Members = new Dictionary<(Type, string, bool), MemberInfo>();

        int m_ErrMark, m_Cache, m_Wrap, m_ObjIndexFn, m_ObjNewIndexFn, m_ClsIndexFn, m_ClsNewIndexFn, m_Bind;
        internal int m_GetFn, m_SetFn, m_Traceback;

        internal ObjectTranslator(LuaEnv env, Lua state)
        {
            luaEnv = env;
            lua = state;
            L = state.Handle;
        }

        internal void Init()
        {
            lua.NewTable();
            m_ErrMark = lua.Ref(LuaRegistry.Index);
            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            m_Cache = lua.Ref(LuaRegistry.Index);

            if (lua.LoadString(Bootstrap, "=xlua_bootstrap") != LuaStatus.OK)
            {
                throw new LuaException(lua.ToString(-1, false));
            }
            lua.RawGetInteger(LuaRegistry.Index, m_ErrMark);
            PushNative(s_FindType);
            PushNative(s_TypeOf);
            if (lua.PCall(3, 1, 0) != LuaStatus.OK)
            {
                throw new LuaException(lua.ToString(-1, false));
            }
            m_Wrap = RefField("wrap");
            m_ObjIndexFn = RefField("objindex");
            m_ObjNewIndexFn = RefField("objnewindex");
            m_ClsIndexFn = RefField("clsindex");
            m_ClsNewIndexFn = RefField("clsnewindex");
            m_Bind = RefField("bind");
            m_GetFn = RefField("get");
            m_SetFn = RefField("set");
            m_Traceback = RefField("traceback");
            lua.Pop(1);
        }

        int RefField(string name)
        {
            lua.GetField(-1, name);
            return lua.Ref(LuaRegistry.Index);
        }

        internal void PushRef(IntPtr state, int reference)
        {
            LuaDLL.Lua.S(state).RawGetInteger(LuaRegistry.Index, reference);
        }

        /// <summary>Registers the generated wrapper that builds type's Lua side on first use.</summary>
        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            m_Loaders[type] = loader;
        }

        // ---------------------------------------------------------------- functions to Lua

        static KeraLua.LuaFunction Native(LuaDLL.lua_CSFunction f)
        {
            lock (s_KeepAlive)
            {
                KeraLua.LuaFunction native;
                if (!s_Natives.TryGetValue(f, out native))
                {
                    LuaDLL.lua_CSFunction cs = (LuaDLL.lua_CSFunction)f;
                    native = state =>
                    {
                        // No exception may unwind through Lua's C frames either.
                        try
                        {
                            return cs(state);
                        }
                        catch (Exception e)
                        {
                            return PushError(state, "c# exception:" + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
                        }
                    };
                    s_KeepAlive.Add(f);
                    s_KeepAlive.Add(native);
                    s_Natives[f] = native;
                }
                return native;
            }
        }

        void PushNative(LuaDLL.lua_CSFunction f)
        {
            lua.PushCFunction(Native(f));
        }

        /// <summary>Pushes f wrapped in the Lua trampoline that raises the errors f reports.</summary>
        public void PushCSFunction(IntPtr state, LuaDLL.lua_CSFunction f)
        {
            Lua s = LuaDLL.Lua.S(state);
            s.RawGetInteger(LuaRegistry.Index, m_Wrap);
            s.PushCFunction(Native(f));
            s.Call(1, 1);
        }

        /// <summary>What luaL_error does here: leaves the marker and the message as results.</summary>
        internal static int PushError(IntPtr state, string message)
        {
            Lua s = LuaDLL.Lua.S(state);
            ObjectTranslator t = ObjectTranslatorPool.Instance.Find(state);
            if (t == null)
            {
                s.PushNil();
            }
            else
            {
                s.RawGetInteger(LuaRegistry.Index, t.m_ErrMark);
            }
            s.PushString(message ?? "error");
            return 2;
        }

        /// <summary>Runs a callback's body; its exceptions are turned into Lua errors by Native.</summary>
        static int Guard(IntPtr state, Func<ObjectTranslator, Lua, int> body)
        {
            return body(ObjectTranslatorPool.Instance.Find(state), LuaDLL.Lua.S(state));
        }

        // ---------------------------------------------------------------- objects

        sealed class RefComparer : IEqualityComparer<object>
        {
            internal static readonly RefComparer Instance = new RefComparer();
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        int AddObject(object o)
        {
            if (m_FreeIds.Count > 0)
            {
                int id = m_FreeIds.Pop();
                m_Objects[id] = o;
                return id;
            }
            m_Objects.Add(o);
            return m_Objects.Count - 1;
        }

        static int ObjGc(IntPtr state)
        {
            ObjectTranslator t = ObjectTranslatorPool.Instance.Find(state);
            IntPtr block = LuaDLL.Lua.S(state).ToUserData(1);
            if (t != null && block != IntPtr.Zero)
            {
                t.Release(Marshal.ReadInt32(block));
            }
            return 0;
        }

        void Release(int id)
        {
            object o = m_Objects[id];
            if (o == null)
            {
                return;
            }
            m_Objects[id] = null;
            m_FreeIds.Push(id);
            Dictionary<object, int> ids = o.GetType().IsEnum ? m_EnumIds : m_RefIds;
            int current;
            if (ids.TryGetValue(o, out current) && current == id)
            {
                ids.Remove(o);
            }
        }

        /// <summary>Pushes a C# value: null as nil, numbers, strings and booleans as Lua values,
        /// Lua references as themselves, anything else as userdata (one per live object).</summary>
        public void Push(IntPtr state, object o)
        {
            Lua s = LuaDLL.Lua.S(state);
            if (o == null)
            {
                s.PushNil();
                return;
            }
            switch (o)
            {
                case string str: s.PushString(str); return;
                case bool b: s.PushBoolean(b); return;
                case int i: s.PushInteger(i); return;
                case long l: s.PushInteger(l); return;
                case float f: s.PushNumber(f); return;
                case double d: s.PushNumber(d); return;
                case short sh: s.PushInteger(sh); return;
                case byte by: s.PushInteger(by); return;
                case sbyte sb: s.PushInteger(sb); return;
                case ushort us: s.PushInteger(us); return;
                case uint ui: s.PushInteger(ui); return;
                case ulong ul: s.PushInteger((long)ul); return;
                case char c: s.PushInteger(c); return;
                case decimal m: s.PushNumber((double)m); return;
                case IntPtr p: s.PushLightUserData(p); return;
                case LuaBase lb: lb.Push(state); return;
                case LuaDLL.lua_CSFunction fn: PushCSFunction(state, fn); return;
            }
            PushUserData(s, o);
        }

        void PushUserData(Lua s, object o)
        {
            Type type = o.GetType();
            Dictionary<object, int> ids = type.IsEnum ? m_EnumIds : (type.IsValueType ? null : m_RefIds);
            int id;
            s.RawGetInteger(LuaRegistry.Index, m_Cache);
            if (ids != null && ids.TryGetValue(o, out id))
            {
                if (s.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    s.Remove(-2);
                    return;
                }
                s.Pop(1);
            }
            id = AddObject(o);
            Marshal.WriteInt32(s.NewUserData(4), id);
            PushMeta(s, type);
            s.SetMetaTable(-2);
            s.PushCopy(-1);
            s.RawSetInteger(-3, id);
            s.Remove(-2);
            if (ids != null)
            {
                ids[o] = id;
            }
        }

        /// <summary>The C# object behind the userdata at idx, or null when it holds none.</summary>
        public object FastGetCSObj(IntPtr state, int idx)
        {
            Lua s = LuaDLL.Lua.S(state);
            if (s.Type(idx) != LuaType.UserData || !s.GetMetaTable(idx))
            {
                return null;
            }
            bool ours = m_MetaPtrs.Contains(s.ToPointer(-1));
            s.Pop(1);
            if (!ours)
            {
                return null;
            }
            int id = Marshal.ReadInt32(s.ToUserData(idx));
            return id >= 0 && id < m_Objects.Count ? m_Objects[id] : null;
        }

        // ---------------------------------------------------------------- types

        void PushMeta(Lua s, Type type)
        {
            int r;
            if (!m_MetaRefs.TryGetValue(type, out r))
            {
                EnsureType(s, type);
                r = m_MetaRefs[type];
            }
            s.RawGetInteger(LuaRegistry.Index, r);
        }

        internal void PushClassTable(IntPtr state, Type type)
        {
            EnsureType(LuaDLL.Lua.S(state), type);
            PushRef(state, m_ClassRefs[type]);
        }

        /// <summary>Builds type's object metatable and class table: through its wrapper if one
        /// is registered, else by reflection alone.</summary>
        void EnsureType(Lua lua, Type type)
        {
            if (m_MetaRefs.ContainsKey(type) && m_ClassRefs.ContainsKey(type))
            {
                return;
            }
            int top = lua.GetTop();
            Action<IntPtr> loader;
            if (!m_Loaders.TryGetValue(type, out loader) && LuaEnv.FindGenRegister(luaEnv))
            {
                m_Loaders.TryGetValue(type, out loader);
            }
            if (loader != null)
            {
                m_Loaders.Remove(type);
                loader(lua.Handle);
            }
            if (!m_MetaRefs.ContainsKey(type))
            {
                BeginObjectRegister(lua, type);
                EndObjectRegister(lua, type);
            }
            if (!m_ClassRefs.ContainsKey(type))
            {
                BeginClassRegister(lua, type, null);
                EndClassRegister(lua, type);
            }
            lua.SetTop(top);
        }

        void SetFn(Lua lua, string name, LuaDLL.lua_CSFunction f)
        {
            PushCSFunction(lua.Handle, f);
            lua.SetField(-2, name);
        }

        void SetBound(Lua lua, string name, object token)
        {
            lua.RawGetInteger(LuaRegistry.Index, m_Bind);
            PushCSFunction(lua.Handle, s_Invoke);
            Push(lua.Handle, token);
            lua.Call(2, 1);
            lua.SetField(-2, name);
        }

        static readonly string[,] s_Operators =
        {
            { "__add", "op_Addition" }, { "__sub", "op_Subtraction" }, { "__mul", "op_Multiply" },
            { "__div", "op_Division" }, { "__unm", "op_UnaryNegation" }, { "__lt", "op_LessThan" },
            { "__le", "op_LessThanOrEqual" },
        };

        /// <summary>Leaves [object metatable, methods, getters, setters] on the stack.</summary>
        internal void BeginObjectRegister(Lua lua, Type type)
        {
            lua.NewTable();
            lua.PushString(type.FullName);
            lua.SetField(-2, "__name");
            lua.PushCFunction(Native(s_Gc));
            lua.SetField(-2, "__gc");
            SetFn(lua, "__tostring", s_ToString);
            SetFn(lua, "__eq", s_Eq);
            if (typeof(ICollection).IsAssignableFrom(type))
            {
                SetFn(lua, "__len", s_Len);
            }
            if (typeof(Delegate).IsAssignableFrom(type) && type != typeof(Delegate) && type != typeof(MulticastDelegate))
            {
                SetBound(lua, "__call", new MethodGroup(type, "Invoke", MethodGroup.Kind.Instance));
            }
            for (int i = 0; i < s_Operators.GetLength(0); i++)
            {
                if (type.GetMember(s_Operators[i, 1], BindingFlags.Public | BindingFlags.Static).Length > 0)
                {
                    SetBound(lua, s_Operators[i, 0], new MethodGroup(type, s_Operators[i, 1], MethodGroup.Kind.Static));
                }
            }
            m_MetaPtrs.Add(lua.ToPointer(-1));
            lua.PushCopy(-1);
            m_MetaRefs[type] = lua.Ref(LuaRegistry.Index);
            lua.NewTable();
            lua.NewTable();
            lua.NewTable();
        }

        internal void EndObjectRegister(Lua lua, Type type)
        {
            lua.RawGetInteger(LuaRegistry.Index, m_ObjIndexFn);
            lua.PushCopy(-4);
            lua.PushCopy(-4);
            PushCSFunction(lua.Handle, s_ObjIndex);
            lua.Call(3, 1);
            lua.SetField(-5, "__index");
            lua.RawGetInteger(LuaRegistry.Index, m_ObjNewIndexFn);
            lua.PushCopy(-2);
            PushCSFunction(lua.Handle, s_ObjNewIndex);
            lua.Call(2, 1);
            lua.SetField(-5, "__newindex");
            lua.Pop(4);
        }

        /// <summary>Leaves [class table, class metatable, static getters, static setters].</summary>
        internal void BeginClassRegister(Lua lua, Type type, LuaDLL.lua_CSFunction creator)
        {
            lua.NewTable();
            lua.NewTable();
            if (creator != null)
            {
                SetFn(lua, "__call", creator);
            }
            else if (!type.IsAbstract || !type.IsSealed)
            {
                SetBound(lua, "__call", new MethodGroup(type, ".ctor", MethodGroup.Kind.Constructor));
            }
            lua.NewTable();
            lua.NewTable();
        }

        internal void EndClassRegister(Lua lua, Type type)
        {
            lua.RawGetInteger(LuaRegistry.Index, m_ClsIndexFn);
            lua.PushCopy(-3);
            PushCSFunction(lua.Handle, s_ClsIndex);
            Push(lua.Handle, type);
            lua.Call(3, 1);
            lua.SetField(-4, "__index");
            lua.RawGetInteger(LuaRegistry.Index, m_ClsNewIndexFn);
            lua.PushCopy(-2);
            PushCSFunction(lua.Handle, s_ClsNewIndex);
            Push(lua.Handle, type);
            lua.Call(3, 1);
            lua.SetField(-4, "__newindex");
            lua.Pop(2);
            lua.SetMetaTable(-2);
            m_ClassTypes[lua.ToPointer(-1)] = type;
            m_ClassRefs[type] = lua.Ref(LuaRegistry.Index);
        }

        /// <summary>The C# type whose class table is at idx, or null.</summary>
        internal Type ClassTableType(Lua s, int idx)
        {
            Type t;
            return s.Type(idx) == LuaType.Table && m_ClassTypes.TryGetValue(s.ToPointer(idx), out t) ? t : null;
        }

        static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();
        static HashSet<string> s_Namespaces;
        static int s_NamespaceAsmCount;

        internal static Type FindType(string name)
        {
            lock (s_TypeCache)
            {
                Type t;
                if (s_TypeCache.TryGetValue(name, out t))
                {
                    return t;
                }
                LoadReferencedAssemblies();
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    t = asm.GetType(name, false);
                    if (t != null && (t.IsPublic || t.IsNestedPublic))
                    {
                        s_TypeCache[name] = t;
                        return t;
                    }
                }
                return null;
            }
        }

        static int s_ReferencesLoadedFor;

        /// <summary>Loads what the loaded assemblies reference, so CS.X finds types of assemblies
        /// that no C# code has touched yet.</summary>
        internal static void LoadReferencedAssemblies()
        {
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            while (asms.Length != s_ReferencesLoadedFor)
            {
                s_ReferencesLoadedFor = asms.Length;
                foreach (Assembly asm in asms)
                {
                    foreach (AssemblyName reference in asm.GetReferencedAssemblies())
                    {
                        try
                        {
                            Assembly.Load(reference);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                asms = AppDomain.CurrentDomain.GetAssemblies();
            }
        }

        static bool IsNamespace(string name)
        {
            LoadReferencedAssemblies();
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            if (s_Namespaces == null || s_NamespaceAsmCount != asms.Length)
            {
                HashSet<string> names = new HashSet<string>();
                foreach (Assembly asm in asms)
                {
                    Type[] types;
                    try
                    {
                        types = asm.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        string n = t == null ? null : t.Namespace;
                        while (!string.IsNullOrEmpty(n) && names.Add(n))
                        {
                            int dot = n.LastIndexOf('.');
                            n = dot < 0 ? null : n.Substring(0, dot);
                        }
                    }
                }
                s_Namespaces = names;
                s_NamespaceAsmCount = asms.Length;
            }
            return s_Namespaces.Contains(name);
        }

        static int FindTypeFn(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                string name = s.ToString(1, false);
                Type type = FindType(name);
                if (type != null)
                {
                    t.PushClassTable(state, type);
                }
                else if (IsNamespace(name))
                {
                    s.PushBoolean(true);
                }
                else
                {
                    s.PushNil();
                }
                return 1;
            });
        }

        static int TypeOfFn(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                Type type = t.ClassTableType(s, 1);
                t.Push(state, type);
                return 1;
            });
        }

        // ---------------------------------------------------------------- members by reflection

        const BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        MemberInfo FindMember(Type type, string name, bool isStatic)
        {
            var key = (type, name, isStatic);
            MemberInfo m;
            if (!m_Members.TryGetValue(key, out m))
            {
                BindingFlags flags = isStatic ? StaticFlags : InstanceFlags;
                foreach (MemberInfo mi in type.GetMember(name, MemberTypes.Field | MemberTypes.Property | MemberTypes.Method | MemberTypes.NestedType, flags))
                {
                    if (mi.Name != name)
                    {
                        continue;
                    }
                    PropertyInfo pi = mi as PropertyInfo;
                    if (pi != null && pi.GetIndexParameters().Length > 0)
                    {
                        continue;
                    }
                    if (m == null || mi is PropertyInfo || mi is FieldInfo)
                    {
                        m = mi;
                    }
                }
                if (m == null && isStatic)
                {
                    m = type.GetNestedType(name, BindingFlags.Public);
                }
                m_Members[key] = m;
            }
            return m;
        }

        void PushMethod(Lua lua, Type type, string name, MethodGroup.Kind kind)
        {
            var key = (type, name, kind);
            int r;
            if (!m_MethodRefs.TryGetValue(key, out r))
            {
                lua.RawGetInteger(LuaRegistry.Index, m_Bind);
                PushCSFunction(lua.Handle, s_Invoke);
                Push(lua.Handle, new MethodGroup(type, name, kind));
                lua.Call(2, 1);
                r = lua.Ref(LuaRegistry.Index);
                m_MethodRefs[key] = r;
            }
            lua.RawGetInteger(LuaRegistry.Index, r);
        }

        /// <summary>__index fallback for objects: (obj, key).</summary>
        static int ObjIndex(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                object o = t.FastGetCSObj(state, 1);
                if (o == null)
                {
                    s.PushNil();
                    return 1;
                }
                Type type = o.GetType();
                if (s.Type(2) == LuaType.String)
                {
                    MemberInfo m = t.FindMember(type, s.ToString(2, false), false);
                    if (m is MethodInfo)
                    {
                        t.PushMethod(s, type, m.Name, MethodGroup.Kind.Instance);
                        return 1;
                    }
                    if (m is FieldInfo)
                    {
                        t.Push(state, ((FieldInfo)m).GetValue(o));
                        return 1;
                    }
                    if (m is PropertyInfo && ((PropertyInfo)m).CanRead)
                    {
                        t.Push(state, ((PropertyInfo)m).GetValue(o, null));
                        return 1;
                    }
                }
                IList list = o as IList;
                if (list != null && s.Type(2) == LuaType.Number)
                {
                    long i = LuaDLL.Lua.lua_toint64(state, 2);
                    t.Push(state, i >= 0 && i < list.Count ? list[(int)i] : null);
                    return 1;
                }
                IDictionary dict = o as IDictionary;
                if (dict != null)
                {
                    object k = t.GetObject(state, 2, DictKeyType(type));
                    t.Push(state, k != null && dict.Contains(k) ? dict[k] : null);
                    return 1;
                }
                s.PushNil();
                return 1;
            });
        }

        static Type DictKeyType(Type type)
        {
            foreach (Type i in type.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                {
                    return i.GetGenericArguments()[0];
                }
            }
            return typeof(object);
        }

        static Type ElementType(Type type, Type generic, int arg)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            foreach (Type i in type.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == generic)
                {
                    return i.GetGenericArguments()[arg];
                }
            }
            return typeof(object);
        }

        /// <summary>__newindex fallback for objects: (obj, key, value).</summary>
        static int ObjNewIndex(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                object o = t.FastGetCSObj(state, 1);
                if (o == null)
                {
                    return PushError(state, "attempt to set a member on a released or foreign object");
                }
                Type type = o.GetType();
                if (s.Type(2) == LuaType.String)
                {
                    string name = s.ToString(2, false);
                    MemberInfo m = t.FindMember(type, name, false);
                    if (t.SetMember(state, m, o, 3))
                    {
                        return 0;
                    }
                }
                IList list = o as IList;
                if (list != null && s.Type(2) == LuaType.Number)
                {
                    list[(int)LuaDLL.Lua.lua_toint64(state, 2)] = t.GetObject(state, 3, ElementType(type, typeof(IList<>), 0));
                    return 0;
                }
                IDictionary dict = o as IDictionary;
                if (dict != null)
                {
                    dict[t.GetObject(state, 2, DictKeyType(type))] = t.GetObject(state, 3, ElementType(type, typeof(IDictionary<,>), 1));
                    return 0;
                }
                return PushError(state, type.FullName + " has no member " + s.ToString(2, false) + " to set");
            });
        }

        bool SetMember(IntPtr state, MemberInfo m, object target, int valueIdx)
        {
            FieldInfo f = m as FieldInfo;
            if (f != null && !f.IsLiteral && !f.IsInitOnly)
            {
                f.SetValue(target, GetObject(state, valueIdx, f.FieldType));
                return true;
            }
            PropertyInfo p = m as PropertyInfo;
            if (p != null && p.CanWrite)
            {
                p.SetValue(target, GetObject(state, valueIdx, p.PropertyType), null);
                return true;
            }
            return false;
        }

        /// <summary>__index fallback for class tables: (type, key, class table).</summary>
        static int ClsIndex(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                Type type = t.FastGetCSObj(state, 1) as Type;
                if (type == null || s.Type(2) != LuaType.String)
                {
                    s.PushNil();
                    return 1;
                }
                MemberInfo m = t.FindMember(type, s.ToString(2, false), true);
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                if (m is MethodInfo)
                {
                    t.PushMethod(s, type, m.Name, MethodGroup.Kind.Static);
                }
                else if (f != null)
                {
                    t.Push(state, f.GetValue(null));
                    if (!f.IsLiteral)
                    {
                        return 1;
                    }
                }
                else if (p != null && p.CanRead)
                {
                    t.Push(state, p.GetValue(null, null));
                    return 1;
                }
                else if (m is Type)
                {
                    t.PushClassTable(state, (Type)m);
                }
                else
                {
                    s.PushNil();
                    return 1;
                }
                s.PushCopy(2);
                s.PushCopy(-2);
                s.RawSet(3);
                return 1;
            });
        }

        /// <summary>__newindex fallback for class tables: (type, key, value).</summary>
        static int ClsNewIndex(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                Type type = t.FastGetCSObj(state, 1) as Type;
                string name = s.ToString(2, false);
                if (type != null && t.SetMember(state, t.FindMember(type, name, true), null, 3))
                {
                    return 0;
                }
                return PushError(state, (type == null ? "?" : type.FullName) + " has no static member " + name + " to set");
            });
        }

        static int Invoke(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                MethodGroup g = (MethodGroup)t.FastGetCSObj(state, 1);
                return g.Call(t, state, s);
            });
        }

        static int ObjToString(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                object o = t.FastGetCSObj(state, 1);
                s.PushString(o == null ? "null" : o.ToString() + ": " + s.ToPointer(1).ToInt64().ToString("x"));
                return 1;
            });
        }

        static int ObjEq(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                object a = t.FastGetCSObj(state, 1);
                object b = t.FastGetCSObj(state, 2);
                s.PushBoolean(a != null && a.Equals(b));
                return 1;
            });
        }

        static int ObjLen(IntPtr state)
        {
            return Guard(state, (t, s) =>
            {
                ICollection c = t.FastGetCSObj(state, 1) as ICollection;
                s.PushInteger(c == null ? 0 : c.Count);
                return 1;
            });
        }
    }
}

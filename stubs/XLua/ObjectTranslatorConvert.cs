// Part of the xLua stand-in's ObjectTranslator: Lua values to C# values of a wanted type, and the
// type tests the wrappers and the overload choice make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using KeraLua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        static bool IsInteger(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Char:
                    return !t.IsEnum;
            }
            return false;
        }

        static bool IsFloat(Type t)
        {
            return t == typeof(double) || t == typeof(float) || t == typeof(decimal);
        }

        /// <summary>How well the Lua value at idx fits type t: -1 not at all, higher is closer.</summary>
        internal int MatchScore(IntPtr L, int idx, Type t)
        {
            Lua s = LuaDLL.Lua.S(L);
            Type nullable = Nullable.GetUnderlyingType(t);
            switch (s.Type(idx))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !t.IsValueType || nullable != null ? 1 : -1;
                case LuaType.Boolean:
                    return t == typeof(bool) || nullable == typeof(bool) ? 3 : t == typeof(object) ? 1 : -1;
                case LuaType.Number:
                    t = nullable ?? t;
                    if (s.IsInteger(idx))
                    {
                        return IsInteger(t) ? 3 : IsFloat(t) || t.IsEnum ? 2 : t == typeof(object) ? 1 : -1;
                    }
                    return IsFloat(t) ? 3 : IsInteger(t) || t == typeof(object) ? 1 : -1;
                case LuaType.String:
                    return t == typeof(string) ? 3 : t == typeof(object) || t == typeof(byte[]) || t.IsEnum ? 1 : -1;
                case LuaType.Function:
                    return t == typeof(LuaFunction) ? 3 : typeof(Delegate).IsAssignableFrom(t) && t != typeof(Delegate) ? 2 : t == typeof(object) || t == typeof(LuaBase) ? 1 : -1;
                case LuaType.Table:
                    if (t == typeof(LuaTable))
                    {
                        return 3;
                    }
                    if (t == typeof(Type))
                    {
                        return ClassTableType(s, idx) != null ? 3 : -1;
                    }
                    if (t == typeof(object) || t == typeof(LuaBase))
                    {
                        return 1;
                    }
                    return t.IsArray || IsGenericOf(t, typeof(List<>)) || IsGenericOf(t, typeof(Dictionary<,>)) ? 2
                        : !t.IsAbstract && !t.IsPrimitive && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null) ? 1 : -1;
                case LuaType.UserData:
                    object o = FastGetCSObj(L, idx);
                    if (o == null)
                    {
                        return -1;
                    }
                    t = nullable ?? t;
                    return o.GetType() == t ? 3 : t.IsInstanceOfType(o) ? 2 : o is Enum && IsInteger(t) ? 1 : -1;
                case LuaType.LightUserData:
                    return t == typeof(IntPtr) ? 3 : t == typeof(object) ? 1 : -1;
            }
            return t == typeof(object) ? 1 : -1;
        }

        static bool IsGenericOf(Type t, Type generic)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == generic;
        }

        public bool Assignable<T>(IntPtr L, int idx)
        {
            return MatchScore(L, idx, typeof(T)) >= 0;
        }

        public bool Assignable(IntPtr L, int idx, Type type)
        {
            return MatchScore(L, idx, type) >= 0;
        }

        public T GetDelegate<T>(IntPtr L, int idx) where T : class
        {
            return GetObject(L, idx, typeof(T)) as T;
        }

        public void Get<T>(IntPtr L, int idx, out T value)
        {
            object o = GetObject(L, idx, typeof(T));
            value = o == null ? default(T) : (T)o;
        }

        /// <summary>The Lua values idx..top as a T[]; empty when there are none.</summary>
        public T[] GetParams<T>(IntPtr L, int idx)
        {
            int top = LuaDLL.Lua.S(L).GetTop();
            T[] result = new T[Math.Max(0, top - idx + 1)];
            for (int i = 0; i < result.Length; i++)
            {
                Get(L, idx + i, out result[i]);
            }
            return result;
        }

        static object Number(Lua s, int idx, Type t)
        {
            if (t == typeof(object))
            {
                return s.IsInteger(idx) ? (object)s.ToInteger(idx) : s.ToNumber(idx);
            }
            if (t.IsEnum)
            {
                return Enum.ToObject(t, LuaDLL.Lua.lua_toint64(s.Handle, idx));
            }
            if (IsInteger(t))
            {
                long v = LuaDLL.Lua.lua_toint64(s.Handle, idx);
                return t == typeof(ulong) ? (object)(ulong)v : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            }
            if (IsFloat(t))
            {
                return Convert.ChangeType(s.ToNumber(idx), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(string))
            {
                return s.IsInteger(idx) ? s.ToInteger(idx).ToString(CultureInfo.InvariantCulture) : s.ToNumber(idx).ToString("R", CultureInfo.InvariantCulture);
            }
            throw new InvalidCastException("a number cannot become " + t);
        }

        /// <summary>The Lua value at idx as a C# value of the given type (object: Lua integer ->
        /// long, float -> double, string, bool, table -> LuaTable, function -> LuaFunction,
        /// userdata -> its C# object).</summary>
        public object GetObject(IntPtr L, int idx, Type type)
        {
            Lua s = LuaDLL.Lua.S(L);
            if (type == null)
            {
                type = typeof(object);
            }
            if (type.IsByRef)
            {
                type = type.GetElementType();
            }
            LuaType lt = s.Type(idx);
            if (lt == LuaType.None || lt == LuaType.Nil)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            idx = s.AbsIndex(idx);
            switch (lt)
            {
                case LuaType.Boolean:
                    if (type == typeof(bool) || type == typeof(object))
                    {
                        return s.ToBoolean(idx);
                    }
                    break;
                case LuaType.Number:
                    return Number(s, idx, type);
                case LuaType.String:
                    if (type == typeof(byte[]))
                    {
                        return s.ToBuffer(idx, false);
                    }
                    string str = s.ToString(idx, false);
                    if (type == typeof(string) || type == typeof(object))
                    {
                        return str;
                    }
                    if (type.IsEnum)
                    {
                        return Enum.Parse(type, str);
                    }
                    if (type == typeof(char) && str.Length == 1)
                    {
                        return str[0];
                    }
                    break;
                case LuaType.Function:
                    if (typeof(Delegate).IsAssignableFrom(type) && type != typeof(Delegate) && type != typeof(MulticastDelegate))
                    {
                        return CreateDelegate(s, idx, type);
                    }
                    if (type.IsAssignableFrom(typeof(LuaFunction)))
                    {
                        s.PushCopy(idx);
                        return new LuaFunction(s.Ref(LuaRegistry.Index), luaEnv);
                    }
                    break;
                case LuaType.Table:
                    return TableTo(s, idx, type);
                case LuaType.UserData:
                    object o = FastGetCSObj(L, idx);
                    if (o == null || type.IsInstanceOfType(o))
                    {
                        return o;
                    }
                    if (o is Enum && (IsInteger(type) || type.IsEnum))
                    {
                        return type.IsEnum ? Enum.ToObject(type, Convert.ToInt64(o)) : Convert.ChangeType(o, type, CultureInfo.InvariantCulture);
                    }
                    break;
                case LuaType.LightUserData:
                    if (type == typeof(IntPtr) || type == typeof(object))
                    {
                        return s.ToUserData(idx);
                    }
                    break;
            }
            throw new InvalidCastException("Lua " + s.TypeName(lt) + " cannot become " + type);
        }

        object TableTo(Lua s, int idx, Type type)
        {
            if (type.IsAssignableFrom(typeof(LuaTable)))
            {
                s.PushCopy(idx);
                return new LuaTable(s.Ref(LuaRegistry.Index), luaEnv);
            }
            if (type == typeof(Type))
            {
                return ClassTableType(s, idx);
            }
            if (type.IsArray || IsGenericOf(type, typeof(List<>)))
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                int n = (int)s.RawLen(idx);
                IList list = type.IsArray ? (IList)Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(type);
                for (int i = 1; i <= n; i++)
                {
                    s.RawGetInteger(idx, i);
                    object v = GetObject(s.Handle, -1, et);
                    s.Pop(1);
                    if (type.IsArray)
                    {
                        list[i - 1] = v;
                    }
                    else
                    {
                        list.Add(v);
                    }
                }
                return list;
            }
            if (IsGenericOf(type, typeof(Dictionary<,>)))
            {
                Type[] kv = type.GetGenericArguments();
                IDictionary dict = (IDictionary)Activator.CreateInstance(type);
                s.PushNil();
                while (s.Next(idx))
                {
                    dict[GetObject(s.Handle, -2, kv[0])] = GetObject(s.Handle, -1, kv[1]);
                    s.Pop(1);
                }
                return dict;
            }
            if (!type.IsAbstract && !type.IsPrimitive && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type))
            {
                object o = Activator.CreateInstance(type);
                foreach (MemberInfo m in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!(m is FieldInfo) && !(m is PropertyInfo))
                    {
                        continue;
                    }
                    s.PushString(m.Name);
                    if (s.RawGet(idx) != LuaType.Nil)
                    {
                        SetMember(s.Handle, m, o, s.GetTop());
                    }
                    s.Pop(1);
                }
                return o;
            }
            throw new InvalidCastException("a Lua table cannot become " + type);
        }

        // ---------------------------------------------------------------- Lua functions as delegates

        static readonly Dictionary<Type, Func<LuaFunction, Delegate>> s_DelegateMakers = new Dictionary<Type, Func<LuaFunction, Delegate>>();
        readonly Dictionary<KeyValuePair<IntPtr, Type>, WeakReference> m_Delegates = new Dictionary<KeyValuePair<IntPtr, Type>, WeakReference>();
        int m_DelegatesSweepAt = 256;

        /// <summary>A delegate of the given type that calls the Lua function at idx; the same Lua
        /// function gives the same delegate while that delegate lives (so C# can remove it again).</summary>
        Delegate CreateDelegate(Lua s, int idx, Type type)
        {
            KeyValuePair<IntPtr, Type> key = new KeyValuePair<IntPtr, Type>(s.ToPointer(idx), type);
            WeakReference weak;
            Delegate d = m_Delegates.TryGetValue(key, out weak) ? weak.Target as Delegate : null;
            if (d != null)
            {
                return d;
            }
            Func<LuaFunction, Delegate> maker;
            lock (s_DelegateMakers)
            {
                if (!s_DelegateMakers.TryGetValue(type, out maker))
                {
                    maker = DelegateMaker(type);
                    s_DelegateMakers[type] = maker;
                }
            }
            s.PushCopy(idx);
            d = maker(new LuaFunction(s.Ref(LuaRegistry.Index), luaEnv));
            if (m_Delegates.Count >= m_DelegatesSweepAt)
            {
                List<KeyValuePair<IntPtr, Type>> dead = new List<KeyValuePair<IntPtr, Type>>();
                foreach (KeyValuePair<KeyValuePair<IntPtr, Type>, WeakReference> e in m_Delegates)
                {
                    if (!e.Value.IsAlive)
                    {
                        dead.Add(e.Key);
                    }
                }
                dead.ForEach(k => m_Delegates.Remove(k));
                m_DelegatesSweepAt = Math.Max(256, m_Delegates.Count * 2);
            }
            m_Delegates[key] = new WeakReference(d);
            return d;
        }

        static Func<LuaFunction, Delegate> DelegateMaker(Type type)
        {
            MethodInfo invoke = type.GetMethod("Invoke");
            ParameterExpression fn = Expression.Parameter(typeof(LuaFunction), "fn");
            ParameterInfo[] ps = invoke.GetParameters();
            ParameterExpression[] args = new ParameterExpression[ps.Length];
            Expression[] boxed = new Expression[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = Expression.Parameter(ps[i].ParameterType, ps[i].Name);
                boxed[i] = Expression.Convert(args[i], typeof(object));
            }
            MethodInfo call = typeof(LuaFunction).GetMethod("CallFor", BindingFlags.NonPublic | BindingFlags.Instance);
            Expression body = Expression.Call(fn, call, Expression.NewArrayInit(typeof(object), boxed), Expression.Constant(invoke.ReturnType, typeof(Type)));
            if (invoke.ReturnType != typeof(void))
            {
                body = Expression.Convert(body, invoke.ReturnType);
            }
            LambdaExpression inner = Expression.Lambda(type, body, args);
            return Expression.Lambda<Func<LuaFunction, Delegate>>(Expression.Convert(inner, typeof(Delegate)), fn).Compile();
        }
    }
}

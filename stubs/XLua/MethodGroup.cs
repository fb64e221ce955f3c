// Part of the xLua stand-in: the methods (or constructors) of one name on one C# type, called from
// Lua by reflection. The overload is chosen from the Lua arguments' count and types.
using System;
using System.Collections.Generic;
using System.Reflection;
using KeraLua;

namespace XLua
{
    internal class MethodGroup
    {
        internal enum Kind
        {
            Static,
            Instance,
            Constructor,
        }

        readonly Type m_Type;
        readonly string m_Name;
        readonly Kind m_Kind;
        readonly MethodBase[] m_Methods;

        internal MethodGroup(Type type, string name, Kind kind)
        {
            m_Type = type;
            m_Name = name;
            m_Kind = kind;
            List<MethodBase> found = new List<MethodBase>();
            if (kind == Kind.Constructor)
            {
                found.AddRange(type.GetConstructors(BindingFlags.Public | BindingFlags.Instance));
            }
            else
            {
                BindingFlags flags = BindingFlags.Public | (kind == Kind.Static ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
                foreach (MethodInfo m in type.GetMethods(flags))
                {
                    if (m.Name == name && !m.ContainsGenericParameters)
                    {
                        found.Add(m);
                    }
                }
            }
            m_Methods = found.ToArray();
        }

        /// <summary>Lua stack: [group, (target | class table), args...]. Pushes the result, then
        /// the out/ref values, and returns their count.</summary>
        internal int Call(ObjectTranslator t, IntPtr L, Lua s)
        {
            int first = m_Kind == Kind.Static ? 2 : 3;
            int top = s.GetTop();
            object target = null;
            if (m_Kind == Kind.Instance)
            {
                target = t.FastGetCSObj(L, 2);
                if (target == null || !m_Type.IsInstanceOfType(target))
                {
                    return LuaDLL.Lua.luaL_error(L, "invalid target for " + m_Type.Name + "." + m_Name + ": call it with ':'");
                }
            }
            MethodBase best = null;
            int bestScore = -1;
            foreach (MethodBase m in m_Methods)
            {
                int score = Score(t, L, m.GetParameters(), first, top);
                if (score > bestScore)
                {
                    best = m;
                    bestScore = score;
                }
            }
            if (best == null)
            {
                if (m_Kind == Kind.Constructor && m_Type.IsValueType && top < first)
                {
                    t.Push(L, Activator.CreateInstance(m_Type));
                    return 1;
                }
                return LuaDLL.Lua.luaL_error(L, "invalid arguments to " + m_Type.Name + "." + (m_Kind == Kind.Constructor ? "constructor" : m_Name));
            }
            ParameterInfo[] ps = best.GetParameters();
            object[] args = new object[ps.Length];
            int idx = first;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (p.IsOut && p.ParameterType.IsByRef)
                {
                    args[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                }
                else if (IsParams(p, i, ps.Length) && !(top == idx && t.MatchScore(L, idx, pt) > 1))
                {
                    Type et = pt.GetElementType();
                    Array rest = Array.CreateInstance(et, Math.Max(0, top - idx + 1));
                    for (int j = 0; idx <= top; j++, idx++)
                    {
                        rest.SetValue(t.GetObject(L, idx, et), j);
                    }
                    args[i] = rest;
                }
                else if (idx > top && p.IsOptional)
                {
                    args[i] = p.DefaultValue;
                    idx++;
                }
                else
                {
                    args[i] = t.GetObject(L, idx++, pt);
                }
            }
            object result;
            if (best is ConstructorInfo)
            {
                result = ((ConstructorInfo)best).Invoke(args);
            }
            else
            {
                result = best.Invoke(target, args);
            }
            int count = 0;
            if (!(best is MethodInfo) || ((MethodInfo)best).ReturnType != typeof(void))
            {
                t.Push(L, result);
                count++;
            }
            for (int i = 0; i < ps.Length; i++)
            {
                if (ps[i].ParameterType.IsByRef)
                {
                    t.Push(L, args[i]);
                    count++;
                }
            }
            return count;
        }

        static bool IsParams(ParameterInfo p, int i, int count)
        {
            return i == count - 1 && p.ParameterType.IsArray && p.IsDefined(typeof(ParamArrayAttribute), false);
        }

        /// <summary>How well the Lua arguments first..top fit the parameters; -1 when they do not.</summary>
        static int Score(ObjectTranslator t, IntPtr L, ParameterInfo[] ps, int first, int top)
        {
            int score = 1;
            int idx = first;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (p.IsOut && p.ParameterType.IsByRef)
                {
                    continue;
                }
                if (IsParams(p, i, ps.Length) && !(top == idx && t.MatchScore(L, idx, pt) > 1))
                {
                    for (; idx <= top; idx++)
                    {
                        if (t.MatchScore(L, idx, pt.GetElementType()) < 0)
                        {
                            return -1;
                        }
                    }
                    continue;
                }
                if (idx > top)
                {
                    if (!p.IsOptional)
                    {
                        return -1;
                    }
                    idx++;
                    continue;
                }
                int s = t.MatchScore(L, idx++, pt);
                if (s < 0)
                {
                    return -1;
                }
                score += s;
            }
            return idx > top ? score : -1;
        }
    }
}

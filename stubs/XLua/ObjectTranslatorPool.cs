// Stands in for xLua's ObjectTranslatorPool: finds the translator of the LuaEnv that owns a state
// (the main state or one of its coroutines).
using System;
using System.Collections.Generic;

namespace XLua
{
    /// <summary>
    /// Maps Lua state handles to translators under one lock and caches the last hit, which Remove
    /// clears; a handle with no entry falls back to its KeraLua main thread's entry.
    /// </summary>
    public class ObjectTranslatorPool
    {
        static readonly ObjectTranslatorPool s_Instance = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> m_Translators = new Dictionary<IntPtr, ObjectTranslator>();
        IntPtr m_LastL;
        ObjectTranslator m_Last;

        public static ObjectTranslatorPool Instance
        {
            get { return s_Instance; }
        }

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            lock (m_Translators)
            {
                m_Translators[L] = translator;
            }
        }

        public void Remove(IntPtr L)
        {
            lock (m_Translators)
            {
                m_Translators.Remove(L);
                m_LastL = IntPtr.Zero;
                m_Last = null;
            }
        }

        public ObjectTranslator Find(IntPtr L)
        {
            lock (m_Translators)
            {
                if (L == m_LastL && m_Last != null)
                {
                    return m_Last;
                }
                ObjectTranslator t;
                if (!m_Translators.TryGetValue(L, out t))
                {
                    KeraLua.Lua state = KeraLua.Lua.FromIntPtr(L);
                    if (state == null || state.MainThread == null || !m_Translators.TryGetValue(state.MainThread.Handle, out t))
                    {
                        return null;
                    }
                }
                m_LastL = L;
                m_Last = t;
                return t;
            }
        }
    }
}

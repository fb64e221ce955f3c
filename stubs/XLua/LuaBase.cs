// Stands in for xLua's LuaBase: a C# handle on a Lua value kept in the Lua registry.
using System;

namespace XLua
{
    public abstract class LuaBase : IDisposable
    {
        protected int luaReference;
        protected LuaEnv luaEnv;
        bool m_Disposed;

        protected LuaBase(int reference, LuaEnv env)
        {
            luaReference = reference;
            luaEnv = env;
        }

        ~LuaBase()
        {
            // The finalizer thread must not touch Lua: the env frees the reference on its next call.
            if (!m_Disposed && luaEnv != null)
            {
                luaEnv.EnqueueUnref(luaReference);
            }
        }

        public void Dispose()
        {
            if (!m_Disposed)
            {
                m_Disposed = true;
                luaEnv.Unref(luaReference);
                GC.SuppressFinalize(this);
            }
        }

        internal void Push(IntPtr L)
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            luaEnv.translator.PushRef(L, luaReference);
        }

        public override bool Equals(object o)
        {
            LuaBase other = o as LuaBase;
            if (other == null || other.luaEnv != luaEnv || m_Disposed || other.m_Disposed)
            {
                return false;
            }
            return luaEnv.RefsEqual(luaReference, other.luaReference);
        }

        public override int GetHashCode()
        {
            return m_Disposed ? 0 : luaEnv.RefPointer(luaReference).GetHashCode();
        }
    }
}

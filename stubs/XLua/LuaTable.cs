// Stands in for xLua's LuaTable: a Lua table seen from C#. Reads and writes go through Lua's own
// indexing (metatables apply), run in protected mode so a Lua error becomes a LuaException.
using System;

namespace XLua
{
    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv env) : base(reference, env)
        {
        }

        /// <summary>The table's border (Lua's # without metamethods).</summary>
        public int Length
        {
            get
            {
                return luaEnv.WithStack(s =>
                {
                    Push(s.Handle);
                    return (int)s.RawLen(-1);
                });
            }
        }

        public object this[string field]
        {
            get { return Get<string, object>(field); }
            set { Set(field, value); }
        }

        public object this[object field]
        {
            get { return Get<object, object>(field); }
            set { Set(field, value); }
        }

        public TValue Get<TValue>(string key)
        {
            return Get<string, TValue>(key);
        }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            value = Get<TKey, TValue>(key);
        }

        public TValue Get<TKey, TValue>(TKey key)
        {
            return luaEnv.WithStack(s =>
            {
                ObjectTranslator t = luaEnv.translator;
                t.PushRef(s.Handle, t.m_GetFn);
                Push(s.Handle);
                t.Push(s.Handle, key);
                luaEnv.PCall(2, 1);
                TValue v;
                t.Get(s.Handle, -1, out v);
                return v;
            });
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            luaEnv.WithStack(s =>
            {
                ObjectTranslator t = luaEnv.translator;
                t.PushRef(s.Handle, t.m_SetFn);
                Push(s.Handle);
                t.Push(s.Handle, key);
                t.Push(s.Handle, value);
                luaEnv.PCall(3, 0);
                return 0;
            });
        }

        public bool ContainsKey<TKey>(TKey key)
        {
            return Get<TKey, object>(key) != null;
        }

        public void SetMetaTable(LuaTable metaTable)
        {
            luaEnv.WithStack(s =>
            {
                Push(s.Handle);
                metaTable.Push(s.Handle);
                s.SetMetaTable(-2);
                return 0;
            });
        }

        public LuaTable GetMetaTable()
        {
            return luaEnv.WithStack(s =>
            {
                Push(s.Handle);
                return s.GetMetaTable(-1) ? (LuaTable)luaEnv.translator.GetObject(s.Handle, -1, typeof(LuaTable)) : null;
            });
        }

        public override string ToString()
        {
            return "table :" + luaReference;
        }
    }
}

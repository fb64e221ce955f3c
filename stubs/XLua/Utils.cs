// Stands in for xLua's Utils: the registration calls the generated wrappers make. Between Begin and
// End the stack holds four tables that RegisterFunc/RegisterObject fill by their index:
// object side [metatable -4, methods -3, getters -2, setters -1],
// class side [class table -4, class metatable -3, static getters -2, static setters -1].
using System;

namespace XLua
{
    public static class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        public const int CLS_IDX = -4;
        public const int CLS_META_IDX = -3;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            translator.BeginObjectRegister(LuaDLL.Lua.S(L), type);
        }

        /// <summary>Sets the metatable's __index (methods, then getters, then reflection) and
        /// __newindex (setters, then reflection), and pops the four tables.</summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer,
            LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            translator.EndObjectRegister(LuaDLL.Lua.S(L), type);
        }

        /// <summary>The class table is CS's entry for type; calling it runs creator with the class
        /// table at slot 1.</summary>
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            translator(L).BeginClassRegister(LuaDLL.Lua.S(L), type, creator);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.EndClassRegister(LuaDLL.Lua.S(L), type);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            idx = s.AbsIndex(idx);
            s.PushString(name);
            translator(L).PushCSFunction(L, func);
            s.RawSet(idx);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            idx = s.AbsIndex(idx);
            s.PushString(name);
            translator.Push(L, obj);
            s.RawSet(idx);
        }

        static ObjectTranslator translator(IntPtr L)
        {
            return ObjectTranslatorPool.Instance.Find(L);
        }
    }
}

// Stands in for xLua's LuaFunction: a Lua function seen from C#, called in protected mode; a Lua
// error comes back as a LuaException with Lua's message and traceback.
using System;

namespace XLua
{
    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv env) : base(reference, env)
        {
        }

        /// <summary>Calls the function with args; returns every result (Lua integers as long).</summary>
        public object[] Call(params object[] args)
        {
            return Call(args, null);
        }

        /// <summary>Calls the function; results are converted to returnTypes where given.</summary>
        public object[] Call(object[] args, Type[] returnTypes)
        {
            return luaEnv.WithStack(s =>
            {
                int top = s.GetTop();
                Push(s.Handle);
                int n = args == null ? 0 : args.Length;
                for (int i = 0; i < n; i++)
                {
                    luaEnv.translator.Push(s.Handle, args[i]);
                }
                luaEnv.PCall(n, -1);
                object[] results = new object[s.GetTop() - top];
                for (int i = 0; i < results.Length; i++)
                {
                    Type rt = returnTypes != null && i < returnTypes.Length ? returnTypes[i] : typeof(object);
                    results[i] = luaEnv.translator.GetObject(s.Handle, top + 1 + i, rt);
                }
                return results;
            });
        }

        public void Action()
        {
            Call(null, null);
        }

        public void Action<T>(T a)
        {
            Call(new object[] { a }, null);
        }

        public void Action<T1, T2>(T1 a1, T2 a2)
        {
            Call(new object[] { a1, a2 }, null);
        }

        public TResult Func<T, TResult>(T a)
        {
            return (TResult)CallFor(new object[] { a }, typeof(TResult));
        }

        public TResult Func<T1, T2, TResult>(T1 a1, T2 a2)
        {
            return (TResult)CallFor(new object[] { a1, a2 }, typeof(TResult));
        }

        public T Cast<T>() where T : class
        {
            return luaEnv.WithStack(s =>
            {
                Push(s.Handle);
                return luaEnv.translator.GetObject(s.Handle, -1, typeof(T)) as T;
            });
        }

        /// <summary>Used by delegates made from Lua functions: the first result as returnType.</summary>
        internal object CallFor(object[] args, Type returnType)
        {
            object[] results = Call(args, returnType == typeof(void) ? null : new Type[] { returnType });
            if (returnType == typeof(void))
            {
                return null;
            }
            if (results.Length > 0)
            {
                return results[0];
            }
            return returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
        }

        public override string ToString()
        {
            return "function :" + luaReference;
        }
    }
}

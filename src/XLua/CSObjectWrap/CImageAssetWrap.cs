/*
 * Exposes CImageAsset to Lua through xLua. __Register installs a constructor, two instance methods
 * and getter/setter pairs for three fields. Each installed callback takes the C# instance from
 * stack slot 1, reads any further arguments from later slots, calls into CImageAsset and pushes
 * any result back. Every callback returns the number of values it left on the Lua stack: one for
 * the constructor and getters, zero for methods and setters. A thrown C# exception is caught
 * inside each callback and reported to the calling script as a Lua error carrying the exception
 * text.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using XLua;

    public class CImageAssetWrap
    {
        /// <summary>
        /// Registration runs in a fixed order: BeginObjectRegister, the RegisterFunc calls,
        /// EndObjectRegister, then the class-side Begin/End pair. The 2, 3, 3 passed to
        /// BeginObjectRegister equal the method, getter and setter registrations that follow, so
        /// adding a member means raising the matching count.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
            Type p = typeof(CImageAsset);
            Utils.BeginObjectRegister(p, L, objectTranslator, 0, 2, 3, 3, -1);
            // METHOD_IDX entries are called as methods on an instance, while GETTER_IDX and
            // SETTER_IDX entries serve reads and writes of the field with the same name.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateImage", new LuaDLL.lua_CSFunction(CImageAssetWrap._m_UpdateImage));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Clear", new LuaDLL.lua_CSFunction(CImageAssetWrap._m_Clear));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_SpriteAsset", new LuaDLL.lua_CSFunction(CImageAssetWrap._g_get_m_SpriteAsset));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_Img", new LuaDLL.lua_CSFunction(CImageAssetWrap._g_get_m_Img));
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_ImageName", new LuaDLL.lua_CSFunction(CImageAssetWrap._g_get_m_ImageName));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_SpriteAsset", new LuaDLL.lua_CSFunction(CImageAssetWrap._s_set_m_SpriteAsset));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_Img", new LuaDLL.lua_CSFunction(CImageAssetWrap._s_set_m_Img));
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_ImageName", new LuaDLL.lua_CSFunction(CImageAssetWrap._s_set_m_ImageName));
            Utils.EndObjectRegister(p, L, objectTranslator, null, null, null, null, null);
            // __CreateInstance is handed over as the class-side constructor, so calling the class
            // from Lua ends up in that callback.
            Utils.BeginClassRegister(p, L, new LuaDLL.lua_CSFunction(CImageAssetWrap.__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(p, L, objectTranslator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // A stack depth of exactly one means the call carried no constructor arguments;
                // any extra value falls through to the error branch.
                if (LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    CImageAsset obj = new CImageAsset();
                    // Push wraps the new object for Lua, and the 1 returned tells Lua that one
                    // value was left as the call's result.
                    objectTranslator.Push(L, obj);
                    result = 1;
                }
                else
                {
                    result = LuaDLL.Lua.luaL_error(L, "invalid arguments to CImageAsset constructor!");
                }
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_UpdateImage(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the receiver of a colon call, so the cast assumes the script called
                // img:UpdateImage(...) rather than img.UpdateImage(...).
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                int num = LuaDLL.Lua.lua_gettop(L);
                // The overload is picked by stack depth first and then by argument type. For
                // example, img:UpdateImage("a") gives depth 2 and takes the path overload;
                // img:UpdateImage(asset, "a") gives depth 3 and takes the sprite-asset overload;
                // img:UpdateImage(5) fails the string test and reaches the error. Nil is accepted
                // wherever a string is expected.
                if (num == 2 && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string path = LuaDLL.Lua.lua_tostring(L, 2);
                    cimageAsset.UpdateImage(path);
                    result = 0;
                }
                else if (num == 3 && objectTranslator.Assignable<UGUISpriteAsset>(L, 2) && (LuaDLL.Lua.lua_isnil(L, 3) || LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TSTRING))
                {
                    UGUISpriteAsset spriteAsset = (UGUISpriteAsset)objectTranslator.GetObject(L, 2, typeof(UGUISpriteAsset));
                    string imageName = LuaDLL.Lua.lua_tostring(L, 3);
                    cimageAsset.UpdateImage(spriteAsset, imageName);
                    result = 0;
                }
                else
                {
                    result = LuaDLL.Lua.luaL_error(L, "invalid arguments to CImageAsset.UpdateImage!");
                }
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Clear(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                cimageAsset.Clear();
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_SpriteAsset(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                // The field value is pushed through the translator, which wraps the C# object for
                // Lua.
                objectTranslator.Push(L, cimageAsset.m_SpriteAsset);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_Img(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, cimageAsset.m_Img);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_ImageName(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                // The name is pushed as a plain Lua string with lua_pushstring, not through the
                // translator.
                LuaDLL.Lua.lua_pushstring(L, cimageAsset.m_ImageName);
                result = 1;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_SpriteAsset(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                // Slot 2 holds the value on the right of the assignment; GetObject converts it to
                // the field's declared type before it is stored.
                cimageAsset.m_SpriteAsset = (UGUISpriteAsset)objectTranslator.GetObject(L, 2, typeof(UGUISpriteAsset));
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_Img(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                cimageAsset.m_Img = (UnityEngine.UI.Image)objectTranslator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_ImageName(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                CImageAsset cimageAsset = (CImageAsset)objectTranslator.FastGetCSObj(L, 1);
                // The value in slot 2 is read with lua_tostring, the same way UpdateImage reads
                // its string arguments.
                cimageAsset.m_ImageName = LuaDLL.Lua.lua_tostring(L, 2);
                result = 0;
            }
            catch (Exception ex)
            {
                result = LuaDLL.Lua.luaL_error(L, "c# exception:" + ex);
            }
            return result;
        }
    }
}

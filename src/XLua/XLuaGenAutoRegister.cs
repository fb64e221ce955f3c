using System;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Registers the generated wrappers in CSObjectWrap with every LuaEnv. The runtime runs this
    /// class's static constructor when the first LuaEnv is created; from then on each type's wrapper
    /// builds that type's Lua tables the first time Lua reaches the type (through CS.X or a pushed
    /// object). Types without a wrapper are reached by reflection.
    /// </summary>
    public class XLuaGenAutoRegister
    {
        static XLuaGenAutoRegister()
        {
            LuaEnv.AddIniter(Init);
        }

        static void Init(LuaEnv luaenv, ObjectTranslator translator)
        {
            translator.DelayWrapLoader(typeof(CImageAsset), CImageAssetWrap.__Register);
            translator.DelayWrapLoader(typeof(CLandServerDlg), CLandServerDlgWrap.__Register);
            translator.DelayWrapLoader(typeof(CTimer), CTimerWrap.__Register);
            translator.DelayWrapLoader(typeof(CTipsManager), CTipsManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(CWorld), CWorldWrap.__Register);
            translator.DelayWrapLoader(typeof(DialogManager), DialogManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(EmployeData), EmployeDataWrap.__Register);
            translator.DelayWrapLoader(typeof(PlayerData), PlayerDataWrap.__Register);
            translator.DelayWrapLoader(typeof(SGNetWork), SGNetWorkWrap.__Register);
            translator.DelayWrapLoader(typeof(ServerConstDB), ServerConstDBWrap.__Register);
        }
    }
}

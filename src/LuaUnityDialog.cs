/*
 * Connects a dialog to a Lua script. Awake builds a private Lua environment that falls back to the
 * shared globals and exposes this object as self and each injection by name. RegisterLuaFunc then
 * loads a script file into that environment and binds its named functions. The dialog lifecycle
 * overrides, Unity's Start, Update and OnDestroy, and the UI event methods call those functions
 * when they exist. RegisterLuaFunc must run after Awake, and before Start if the script's start
 * should run.
 */
using System;
using System.IO;
using UnityEngine;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class LuaUnityDialog : CUnityDialog
{
    string luaName ;
    TextAsset luaScript;
    public Injection[] injections;
    public XLua.LuaTable luaTable = null;
    /// <summary>
    /// Static, so every instance shares CGame's single Lua environment, which each Awake assigns
    /// again.
    /// </summary>
    static LuaEnv luaEnv = null;

    private Action luaStart;
    private Action luaUpdate;
    private Action luaOnDestroy;

    private Action luaInitAll;
    private Action luaDeleteAll;
    private Action luaReleaseAll;
    private Action luaReload;

    private Action luaOnValueChange;
    private Action luaBeginDrag;

    private LuaTable scriptEnv;
    private IntParam luaOnMessage;

    [CSharpCallLua]
    public delegate int IntParam(int p);


    private LuaUnityDialog Instance;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
        luaEnv = CGame.Instance().luaenv;
        scriptEnv = luaEnv.NewTable();

        // The metatable's __index makes reads of unknown names fall through to the globals, while
        // the script's top-level assignments stay in scriptEnv. The local metatable handle is
        // disposed after it is attached.
        LuaTable meta = luaEnv.NewTable();
        meta.Set("__index", luaEnv.Global);
        scriptEnv.SetMetaTable(meta);
        meta.Dispose();
        scriptEnv.Set("self", Instance);

        #region 注入组件
        // Each injection becomes a variable of that name inside the script's environment;
        // injections must be non-null here, or the foreach throws.
        foreach (var inj in injections)
        {
            scriptEnv.Set(inj.name, inj.value);
        }
        #endregion
    }

    [CSharpCallLua]
    public void RegisterLuaTable(XLua.LuaTable table)
    {
        luaTable = table;
    }
    [CSharpCallLua]
    public void RegisterLuaFunc(string name)
    {
        luaName = name;
        string script = string.Empty;
        // The dotted module name becomes a path under the package root; e.g. ui.shop becomes
        // Assets/LuaScript/ui/shop.lua. A missing file runs an empty script, so no functions get
        // bound.
        name = CPackage.GetFileRoot() + "/" + "Assets/LuaScript/" + name.Replace('.', '/') + ".lua";

        if(File.Exists(name))
        {
            script = File.ReadAllText(name);
        }
        luaEnv.DoString(script, "LuaUnityDialog", scriptEnv);

        // Each function is looked up by its exact name; a missing one stays null, and its caller
        // then does nothing. awake is called last, after every other function is bound.
        Action awake = scriptEnv.Get<Action>("awake");
        scriptEnv.Get("InitAll", out luaInitAll);
        scriptEnv.Get("DeleteAll", out luaDeleteAll);
        scriptEnv.Get("ReleaseAll", out luaReleaseAll);
        scriptEnv.Get("Reload", out luaReload);

        scriptEnv.Get("OnValueChange", out luaOnValueChange);
        scriptEnv.Get("BeginDrag", out luaBeginDrag);

        scriptEnv.Get("OnMessage", out luaOnMessage);

        scriptEnv.Get("start", out luaStart);
        scriptEnv.Get("update", out luaUpdate);
        scriptEnv.Get("ondestroy", out luaOnDestroy);
        if (awake != null)
        {
            awake();
        }
    }

    public override void InitAll()
    {
        base.InitAll();
        if (luaInitAll != null)
        {
            luaInitAll();
        }
    }

    public override void Reload()
    {
        base.Reload();
        if (luaReload != null)
        {
            luaReload();
        }
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        if (luaDeleteAll != null)
        {
            luaDeleteAll();
        }
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
        if (luaReleaseAll != null)
        {
            luaReleaseAll();
        }
    }

    public void OnValueChange()
    {
        if (luaOnValueChange != null)
        {
            luaOnValueChange();
        }
    }

    public void BeginDrage()
    {
        if (luaBeginDrag != null)
        {
            luaBeginDrag();
        }
    }
    [CSharpCallLua]
    public override void OnMessage(int msgid)
    {
        if (luaOnMessage != null)
        {
            luaOnMessage(msgid);
        }
    }

    void Start()
    {
        if (luaStart != null)
        {
            luaStart();
        }
    }

    /// <summary>
    /// lastGCTime is static, so all instances share the once-per-second luaEnv.Tick instead of each
    /// running its own.
    /// </summary>
    static float lastGCTime = 0;
    internal const float  GCInterval = 1;//1 second 
    void Update()
    {
        if (luaUpdate != null)
        {
            luaUpdate();
        }
        if (Time.time - lastGCTime > GCInterval)
        {
            luaEnv.Tick();
            lastGCTime = Time.time;
        }
    }

    void OnDestroy()
    {
        // Runs the dialog teardown and then the script's ondestroy. It then drops every delegate
        // before disposing the environment they came from.
        DeleteAll();
        if (luaOnDestroy != null)
        {
            luaOnDestroy();
        }
        luaOnDestroy = null;
        luaUpdate = null;
        luaStart = null;
        luaInitAll = null;
        luaReload = null;
        luaReleaseAll = null;
        luaDeleteAll = null;
        luaOnMessage = null;
        scriptEnv.Dispose();
        injections = null;
    }
}

-- Opens and closes screens for MainUI's show functions. A screen is a dialog made from its prefab
-- under Dialog/ (CDialogBase.CreateLuaDialog), set up (InitAll, Reload) and stacked by
-- DialogManager; it opens once and leaves the stack on close. A screen that exists only in Lua is a
-- LuaUnityDialog on the placeholder prefab Dialog/Lua/<name>, running Screens/<name>.lua.
local LuaScreen = {}
local open = {}

local function manager()
    return CS.DialogManager.Instance()
end

-- The open screen called name, or nil (DialogManager may have closed it meanwhile).
function LuaScreen.Get(name)
    local dlg = open[name]
    if dlg ~= nil and dlg.m_IsRelease then
        open[name] = nil
        return nil
    end
    return dlg
end

-- Opens the screen name from prefab unless it is open; a Lua screen runs script and reads args as
-- self.luaTable (an open one redraws with the new args).
function LuaScreen.Open(name, prefab, script, args)
    local dlg = LuaScreen.Get(name)
    if dlg ~= nil then
        if args ~= nil then
            dlg:RegisterLuaTable(args)
            dlg:Reload()
        end
        return dlg
    end
    dlg = CS.CDialogBase.CreateLuaDialog(manager().m_MiddleUI, prefab)
    if script ~= nil then
        dlg:RegisterLuaTable(args or {})
        dlg:RegisterLuaFunc(script)
    end
    dlg:InitAll()
    dlg:Reload()
    manager():AddDlg(dlg)
    open[name] = dlg
    return dlg
end

function LuaScreen.Close(name)
    local dlg = LuaScreen.Get(name)
    open[name] = nil
    if dlg ~= nil then
        manager():DelDlg(dlg)
    end
end

-- The show functions' rule: false closes, anything else (true, nil) opens.
function LuaScreen.Show(name, prefab, show)
    if show == false then
        LuaScreen.Close(name)
    else
        LuaScreen.Open(name, prefab)
    end
end

function LuaScreen.ShowLua(name, show, args)
    if show == false then
        LuaScreen.Close(name)
    else
        LuaScreen.Open(name, 'Lua/' .. name, 'Screens.' .. name, args)
    end
end

-- Redraws the open screens (their Reload).
function LuaScreen.ReloadAll()
    for name in pairs(open) do
        local dlg = LuaScreen.Get(name)
        if dlg ~= nil then
            dlg:Reload()
        end
    end
end

return LuaScreen

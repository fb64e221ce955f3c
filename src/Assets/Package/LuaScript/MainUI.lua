-- The game's Lua entry, required by CGame.Init once the resources are ready.

-- CGame calls this when the login-server connection is made (succ is true).
function ConnectService(succ)
    print("ConnectService", succ)
    for _, dlg in pairs({ CS.CLoginDlg.g_LoginDlg or false, CS.CChoceServiceDlg.g_ChoceServiceDlg or false }) do if dlg then dlg:ConnectService(succ) end end
end

-- The other globals that C# calls.
local LuaScreen = require 'LuaScreen'
local Town = require 'Town'

-- Registration (NetLogin.C2S_Rregister): its layout is added here; id 4 lies between
-- c2sfastlogin (3) and c2sEnterGame (5).
NetProtocol = {}
function NetProtocol.c2sregister(name, pwd)
    CS.CNetProtocol.AddInterface('c2sregister', CS.ProtocolObj(4, 'int_protoidx', 'str_name', 'str_pwd'))
    CS.SGNetWork.Instance():SendObject('c2sregister', 4, name, pwd)
end

-- Screens with a C# class: that class's prefab under Dialog/.
-- The exchange asks for its first data (s2cMyInfo) when it opens.
function showExchange(show)
    LuaScreen.Show('Exchange', 'Exchange/TradeDlg', show)
    if show ~= false then CS.NetPlayer.C2S_GetInfo() end
end
function showFuExchange(show) LuaScreen.Show('FuExchange', 'Exchange/FuCardDealDlg', show) end
-- The staff screens open with their result views closed (those views hold cards that must be
-- active while the dialog is set up): the list's merge view (11), the university's (0), the
-- office's recruit results (6).
local function showStaff(name, prefab, show, closeMsg)
    local fresh = LuaScreen.Get(name) == nil
    LuaScreen.Show(name, prefab, show)
    local dlg = LuaScreen.Get(name)
    if fresh and dlg ~= nil then dlg:OnMessage(closeMsg) end
end
function showEmployeListDlg(show) showStaff('EmployeList', 'Personnel/PersonListDlg', show, 11) end
function showUniversityDlg(show) showStaff('University', 'Personnel/UniversityDlg', show, 0) end
function showEmployee(show)
    CS.CPersonCenterDlg.SetShow(show ~= false)
    if show ~= false then CS.CPersonCenterDlg.Instance():OnMessage(6) end
end

-- Screens that exist only in Lua (placeholders): show function -> screen.
for fn, screen in pairs({ showOilInfoDlg = 'OilInfo', showMailDlg = 'Mail', showMosque = 'Mosque',
        showAgoraDlg = 'Agora', showBankDlg = 'Bank', showCamelGameDlg = 'CamelGame', showGuildDlg = 'Guild',
        showCarnieDlg = 'Carnie', showTownLstDlg = 'TownLst', showToolsListDlg = 'ToolsList',
        showRankingListDlg = 'RankingList', showSignDlg = 'Sign',
        showHomePageDlg = 'HomePage', showSettingDlg = 'Setting', showRechargeDlg = 'Recharge' }) do
    _G[fn] = function(show) LuaScreen.ShowLua(screen, show) end
end
-- 成就: the table-driven dialog 10 (j_DlgPath), on its first tab.
function showAchievementDlg(show)
    if show == false then
        CS.DialogManager.Instance():CloseDlg(10)
    else
        CS.DialogManager.Instance():ShowDlg(10, { '1' })
    end
end
function showBdInfoDlg(cur, nextLv) LuaScreen.ShowLua('BdInfo', true, { cur, nextLv }) end
function showSpecialDlg(requireUrl, tabName) LuaScreen.ShowLua('Special', true, { requireUrl, tabName }) end
function showGuildHireDlg(employe) LuaScreen.ShowLua('GuildHire', true, { employe }) end

-- Town reports (NetTown, NetMessage, CGameLuaAgent), kept in Town for the screens.
function EnterSceneOver() Town.current = CS.CTown.instance.TownID end
require 'TownBar'  -- the town top bar follows EnterSceneOver (it wraps the function above)
function s2cOilAttrChange(msg) Town.Of(Town.oils, msg.int_oid)[msg.str_attr] = msg.int_val end
function s2cbuildAttrChange(msg)
    Town.Of(Town.Of(Town.buildings, msg.int_oid), msg.int_bid)[msg.str_attr] = msg.int_val
end
function s2cAddEvent(msg) Town.events[#Town.events + 1] = { oid = msg.int_oid, id = msg.int_eventid } end
function AddBuildingState(bid, townId) Town.Of(Town.states, townId)[bid] = true end
function RemoveBuildingState(bid, townId) Town.Of(Town.states, townId)[bid] = nil end
function BuildingChangeEditorState(bid, v) Town.editing[bid] = v end
-- Oil, amusement times or stamps changed: the open screens redraw.
function ChangeOil() LuaScreen.ReloadAll() end
function amuseAddTimes() LuaScreen.ReloadAll() end
function stampMergeSuccess() LuaScreen.ReloadAll() end

require 'Buffs'  -- the server's aura messages fill ServerAuraData
-- The aura types (ServerAuraData: 1 boost, 2 upgrade speed, 3 damage, 4 strike, 5 paralysis) live on
-- building bid.
function GetBuildDebuff(townId, bid)
    local auras, types = CS.ServerAuraData.Instance(), {}
    for t = 1, 5 do
        if auras:GetAuraTime(bid, t) > 0 then
            types[#types + 1] = t
        end
    end
    return types
end

-- The first screen: the central-server login dialog (GAME_DEBUG_LOGIN=1: the debug build's server picker).
if os.getenv('GAME_DEBUG_LOGIN') == '1' then CS.CChoceServiceDlg.SetShow(true) else CS.CLandServerDlg.SetShow(true) end

-- The town top bar (CTownMainDlg on the prefab Dialog/Main/TownMainDlg): made once under the bottom UI
-- layer, outside DialogManager (entering a town closes every managed dialog), and set to the town
-- entered last each time EnterSceneOver reports one. The world's timer ticks its counters (UpdateMy)
-- on late slot 20.
local TownBar = {}
local TICK_SLOT = 20
local bar = nil

-- The bar, made and set up on first use (or again after something released it).
function TownBar.Get()
    if bar == nil or bar.m_IsRelease then
        bar = CS.CDialogBase.CreateLuaDialog(CS.DialogManager.Instance().m_BottomUI, 'Main/TownMainDlg')
        bar:InitAll()
        bar:Reload()
    end
    return bar
end

-- Shows the own bar or the friend bar for the town shown now (CTown.instance) and keeps it ticking.
function TownBar.Enter()
    local town = CS.CTown.instance
    local world = CS.CWorld.g_instance
    local data = world:GetTownData(town.g_PlayerId, town.TownID)
    local dlg = TownBar.Get()
    dlg:InitTown(town.g_PlayerId, town.TownID, data.g_TID)
    world.g_Timer:AddLateUpdateFun(TICK_SLOT, 0, 0, function(leftTime) dlg:UpdateMy(leftTime) end, nil, true)
end

-- EnterSceneOver (MainUI) runs when a town has been entered; the bar follows it.
local enterSceneOver = EnterSceneOver
function EnterSceneOver()
    if enterSceneOver ~= nil then
        enterSceneOver()
    end
    TownBar.Enter()
end

return TownBar

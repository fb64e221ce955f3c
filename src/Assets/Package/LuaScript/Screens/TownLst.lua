-- 城镇列表 screen (prefab Dialog/Lua/TownLst): one button per own town (CWorld's scene list: name
-- and level), cloned from the hidden row; a click closes the screen and goes to that town (the
-- main city, scene 0, through CWorld.JumpMainCity; an oil field by its scene index, as
-- CWorld.JumpOilField asks for one). Its close button sends message 1.
local function go(idx)
    require('LuaScreen').Close('TownLst')
    if idx == 0 then
        CS.CWorld.g_instance:JumpMainCity(true)
    else
        CS.NetTown.C2S_GetScene(idx)
    end
end

function Reload()
    -- The rows of an earlier opening (the dialog is pooled) go first.
    local list = row.transform.parent
    for i = list.childCount - 1, 0, -1 do
        local old = list:GetChild(i).gameObject
        if old.name ~= row.name then
            CS.UnityEngine.Object.Destroy(old)
        end
    end
    local world = CS.CWorld.g_instance
    local towns = world:GetTownLst(world.g_MyPlayerData.g_PlayerID)
    for i = 0, (towns and towns.Length or 0) - 1 do
        local town = towns[i]
        local r = CS.UnityEngine.Object.Instantiate(row, list)
        r.name = 'Town' .. town.g_Idx
        r:GetComponent(typeof(CS.UnityEngine.RectTransform)).anchoredPosition = CS.UnityEngine.Vector2(0, -40 - 70 * i)
        r.transform:Find('Text'):GetComponent(typeof(CS.UnityEngine.UI.Text)).text = town.g_Name .. ' Lv' .. town.g_Lv
        r:GetComponent(typeof(CS.UnityEngine.UI.Button)).onClick:AddListener(function() go(town.g_Idx) end)
        r:SetActive(true)
    end
end

function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('TownLst')
    end
end

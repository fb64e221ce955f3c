-- 城镇列表 screen (placeholder, prefab Dialog/Lua/TownLst): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('TownLst')
    end
end

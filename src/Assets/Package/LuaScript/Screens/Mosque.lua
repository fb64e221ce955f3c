-- 清真寺 screen (placeholder, prefab Dialog/Lua/Mosque): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Mosque')
    end
end

-- 公会 screen (placeholder, prefab Dialog/Lua/Guild): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Guild')
    end
end

-- 嘉年华 screen (placeholder, prefab Dialog/Lua/Carnie): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Carnie')
    end
end

-- 成就 screen (placeholder, prefab Dialog/Lua/Achievement): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Achievement')
    end
end

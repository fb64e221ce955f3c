-- 集市 screen (placeholder, prefab Dialog/Lua/Agora): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Agora')
    end
end

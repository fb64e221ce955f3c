-- 骆驼赛马 screen (placeholder, prefab Dialog/Lua/CamelGame): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('CamelGame')
    end
end

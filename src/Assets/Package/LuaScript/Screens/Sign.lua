-- 签到 screen (placeholder, prefab Dialog/Lua/Sign): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Sign')
    end
end

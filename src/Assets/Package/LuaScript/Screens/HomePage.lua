-- 主页 screen (placeholder, prefab Dialog/Lua/HomePage): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('HomePage')
    end
end

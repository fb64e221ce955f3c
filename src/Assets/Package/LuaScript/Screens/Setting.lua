-- 设置 screen (placeholder, prefab Dialog/Lua/Setting): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Setting')
    end
end

-- 邮件 screen (placeholder, prefab Dialog/Lua/Mail): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Mail')
    end
end

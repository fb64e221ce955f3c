-- 道具 screen (placeholder, prefab Dialog/Lua/ToolsList): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('ToolsList')
    end
end

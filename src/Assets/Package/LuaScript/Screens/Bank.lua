-- 银行 screen (placeholder, prefab Dialog/Lua/Bank): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Bank')
    end
end

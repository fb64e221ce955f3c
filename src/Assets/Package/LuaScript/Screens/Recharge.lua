-- 充值 screen (placeholder, prefab Dialog/Lua/Recharge): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Recharge')
    end
end

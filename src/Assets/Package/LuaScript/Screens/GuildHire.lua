-- 公会雇佣 screen (placeholder, prefab Dialog/Lua/GuildHire): the guild employee offered for hire
-- (self.luaTable = {EmployeData}); its close button sends message 1.
function Reload()
    local e = self.luaTable[1]
    info.text = e.sName .. ' Lv' .. e.nLevel
end

function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('GuildHire')
    end
end

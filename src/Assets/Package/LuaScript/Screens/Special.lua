-- 特殊建筑 screen (placeholder, prefab Dialog/Lua/Special): a special building's screen, titled by
-- its tab name (self.luaTable = {require url, tab name}); its close button sends message 1.
function Reload()
    local tab = self.luaTable[2]
    if tab ~= nil and tab ~= '' then
        title.text = tab
    end
end

function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('Special')
    end
end

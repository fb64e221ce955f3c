-- 建筑信息 screen (placeholder, prefab Dialog/Lua/BdInfo): the building's name, level and the next
-- level (self.luaTable = {current data, next data}); its close button sends message 1.
function Reload()
    local cur, nextLv = self.luaTable[1], self.luaTable[2]
    title.text = cur.g_Name
    info.text = 'Lv' .. cur.g_Level .. ' -> Lv' .. nextLv.g_Level .. '\n' .. tostring(cur.g_Desc or '')
end

function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('BdInfo')
    end
end

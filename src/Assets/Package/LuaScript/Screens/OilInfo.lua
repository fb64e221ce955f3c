-- 油田信息 screen (placeholder, prefab Dialog/Lua/OilInfo): what the server reported about the
-- town entered last; its close button sends message 1.
local Town = require 'Town'

function Reload()
    local lines = {}
    for attr, val in pairs(Town.oils[Town.current] or {}) do
        lines[#lines + 1] = attr .. ': ' .. tostring(val)
    end
    table.sort(lines)
    lines[#lines + 1] = 'process: ' .. Town.Count(Town.states[Town.current])
    lines[#lines + 1] = 'events: ' .. #Town.events
    info.text = table.concat(lines, '\n')
end

function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('OilInfo')
    end
end

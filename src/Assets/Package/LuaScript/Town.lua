-- What the server and the town reported, kept for the Lua screens: attributes per oil field
-- (s2cOilAttrChange) and per building (s2cbuildAttrChange), the buildings whose process is running
-- (AddBuildingState) or that are being edited, the events (s2cAddEvent), and the town entered last.
local Town = { oils = {}, buildings = {}, states = {}, editing = {}, events = {}, current = nil }

-- list[id], made on first use.
function Town.Of(list, id)
    local t = list[id]
    if t == nil then
        t = {}
        list[id] = t
    end
    return t
end

-- How many entries t holds.
function Town.Count(t)
    local n = 0
    for _ in pairs(t or {}) do
        n = n + 1
    end
    return n
end

return Town

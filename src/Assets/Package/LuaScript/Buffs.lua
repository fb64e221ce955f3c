-- Auras on buildings (ServerAuraData: 1 boost, 2 upgrade speed, 3 damage, 4 strike, 5 paralysis),
-- which GetBuildDebuff and the command bar read. C# has no handler for the three messages that carry
-- them: s2cAddBuff (127) and s2cDelBuff (128) as they happen, s2cGetBuff (129) the live ones of the
-- town entered, which replace the others.
local function add(m)
    CS.ServerAuraData.Instance():AddAura(m.int_buffId, m.int_buffType, m.int_effect, m.int_restTime, m.int_buildId)
end

CS.S2CMethodHandler.AddcallFunc(127, add)
CS.S2CMethodHandler.AddcallFunc(128, function(m) CS.ServerAuraData.Instance():DelAura(m.int_buffId) end)
CS.S2CMethodHandler.AddcallFunc(129, function(m)
    CS.ServerAuraData.Instance():Clear()
    local lst = m.len_buffListlst
    for i = 0, lst.Length - 1 do
        add(lst[i])
    end
end)

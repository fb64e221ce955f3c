-- 排行榜 screen (placeholder, prefab Dialog/Lua/RankingList): its close button sends message 1.
function OnMessage(id)
    if id == 1 then
        require('LuaScreen').Close('RankingList')
    end
end

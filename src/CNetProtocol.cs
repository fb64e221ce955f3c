/*
 * Builds two lookup tables reached through Netprotocol.Instance(): GetS2CProtocol's map takes a
 * numeric server-to-client code to a pair of strings (a group name and the message name), and
 * GetInterfaceInfo's map takes a message name to a ProtocolObj holding its code and field layout.
 * Init fills both from fixed data. Afterwards AddS2CIndex and AddInterface, callable from Lua, can
 * add or replace entries. AddInterface first passes the layout through ParseTale and GetObject,
 * which turn any LuaTable in it, at any depth, into a nested object[], so Lua-supplied layouts
 * take the same array shape as the built-in ones.
 */
using System.Collections.Generic;
using XLua;

/// <summary>
/// XLua generates bindings for types marked this way, which is how Lua scripts reach Init,
/// AddS2CIndex, AddInterface and the two parse helpers.
/// </summary>
[LuaCallCSharp]
public class CNetProtocol
{
	public CNetProtocol() { }
    
    /// <summary>
    /// InitS2C fills the code map with Dictionary.Add, which throws ArgumentException when a key is
    /// already present. So a second Init against the same dictionary fails partway, as does an Init
    /// after AddS2CIndex has registered one of these codes. InitInterfaceInfo assigns through the
    /// indexer and overwrites instead, which also replaces any same-named entry AddInterface stored
    /// earlier.
    /// </summary>
    public static void Init()
    {
        Netprotocol.Instance();

        // The two steps fill dictionaries of different types, so neither depends on the other
        // having run first.
        InitS2C();
        InitInterfaceInfo();
    }
    
    /// <summary>
    /// Adds or replaces one code-to-pair mapping, including one set by InitS2C. The pair should
    /// follow InitS2C's layout of a group name followed by the message name. The array reference is
    /// stored as given, so later changes to it by the caller show up in the map, and a null value
    /// is not rejected here.
    /// </summary>
    public static void AddS2CIndex(int key, string[] value)
    {
        Dictionary<int, string[]> s2cKeys = Netprotocol.Instance().GetS2CProtocol();

        // This branch gives the same result as a plain s2cKeys[key] = value: a duplicate key is
        // overwritten rather than raising an exception.
        if (!s2cKeys.ContainsKey(key))
            s2cKeys.Add(key, value);
        else
            s2cKeys[key] = value;
    }
    
    /// <summary>
    /// Each pair's first string is a group name (NetServer, NetLogin, NetPlayer, NetTown, NetFriend
    /// or NetMessage here). The second repeats the EnumProtocol member name, which is also the key
    /// of that message's layout in InitInterfaceInfo. Because Add is used, two EnumProtocol members
    /// sharing one numeric value would make this throw on the second.
    /// </summary>
    static void InitS2C()
    {
        Dictionary<int, string[]> s2cKeys = Netprotocol.Instance().GetS2CProtocol();
        // Example: the code (int)EnumProtocol.s2cheart maps to {"NetServer", "s2cheart"}, and
        // "s2cheart" is the key whose layout in InitInterfaceInfo is {"int_time"}.
        s2cKeys.Add((int)EnumProtocol.s2cheart, new string[] { "NetServer", "s2cheart" });
        s2cKeys.Add((int)EnumProtocol.s2cchecksucc, new string[] { "NetLogin", "s2cchecksucc" });
        s2cKeys.Add((int)EnumProtocol.s2ccheckfaild, new string[] { "NetLogin", "s2ccheckfaild" });
        s2cKeys.Add((int)EnumProtocol.s2cconnectgame, new string[] { "NetLogin", "s2cconnectgame" });
        s2cKeys.Add((int)EnumProtocol.s2centerfaild, new string[] { "NetLogin", "s2centerfaild" });
        s2cKeys.Add((int)EnumProtocol.s2cplayerinfo, new string[] { "NetPlayer", "s2cplayerinfo" });
        s2cKeys.Add((int)EnumProtocol.s2caddbuilding, new string[] { "NetTown", "s2caddbuilding" });
        s2cKeys.Add((int)EnumProtocol.s2csceneinfo, new string[] { "NetTown", "s2csceneinfo" });
        s2cKeys.Add((int)EnumProtocol.s2cmovbuilding, new string[] { "NetTown", "s2cmovbuilding" });
        s2cKeys.Add((int)EnumProtocol.s2cdelbuilding, new string[] { "NetTown", "s2cdelbuilding" });
        s2cKeys.Add((int)EnumProtocol.s2cupbuilding, new string[] { "NetTown", "s2cupbuilding" });
        s2cKeys.Add((int)EnumProtocol.s2cbuildinginfo, new string[] { "NetTown", "s2cbuildinginfo" });
        s2cKeys.Add((int)EnumProtocol.s2cplayerattr, new string[] { "NetPlayer", "s2cplayerattr" });
        s2cKeys.Add((int)EnumProtocol.s2croaddel, new string[] { "NetTown", "s2croaddel" });
        s2cKeys.Add((int)EnumProtocol.s2croadadd, new string[] { "NetTown", "s2croadadd" });
        s2cKeys.Add((int)EnumProtocol.s2csceneidxother, new string[] { "NetTown", "s2csceneidxother" });
        s2cKeys.Add((int)EnumProtocol.s2csceneinfoother, new string[] { "NetTown", "s2csceneinfoother" });
        s2cKeys.Add((int)EnumProtocol.s2cbuildAttrChange, new string[] { "NetTown", "s2cbuildAttrChange" });
        s2cKeys.Add((int)EnumProtocol.s2cAddEvent, new string[] { "NetTown", "s2cAddEvent" });
        s2cKeys.Add((int)EnumProtocol.s2cOilAttrChange, new string[] { "NetTown", "s2cOilAttrChange" });
        s2cKeys.Add((int)EnumProtocol.s2cSceneList, new string[] { "NetPlayer", "s2cSceneList" });
        s2cKeys.Add((int)EnumProtocol.s2cextrabuilding, new string[] { "NetPlayer", "s2cextrabuilding" });
        s2cKeys.Add((int)EnumProtocol.s2cPayInfo, new string[] { "NetPlayer", "s2cPayInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cPriceInfo, new string[] { "NetPlayer", "s2cPriceInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cMyInfo, new string[] { "NetPlayer", "s2cMyInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cPay2PriceInfo, new string[] { "NetPlayer", "s2cPay2PriceInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cEarning, new string[] { "NetPlayer", "s2cEarning" });
        s2cKeys.Add((int)EnumProtocol.s2cUpdateOil, new string[] { "NetPlayer", "s2cUpdateOil" });
        s2cKeys.Add((int)EnumProtocol.s2cHistoryPriceInfo, new string[] { "NetPlayer", "s2cHistoryPriceInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cFuInfo, new string[] { "NetPlayer", "s2cFuInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cSystemInfo, new string[] { "NetPlayer", "s2cSystemInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cDealState, new string[] { "NetPlayer", "s2cDealState" });
        s2cKeys.Add((int)EnumProtocol.s2cEnterInfo, new string[] { "NetPlayer", "s2cEnterInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cRecruitOne, new string[] { "NetPlayer", "s2cRecruitOne" });
        s2cKeys.Add((int)EnumProtocol.s2cRecruitTen, new string[] { "NetPlayer", "s2cRecruitTen" });
        s2cKeys.Add((int)EnumProtocol.s2cAllEmployee, new string[] { "NetPlayer", "s2cAllEmployee" });
        s2cKeys.Add((int)EnumProtocol.s2cMergeInfo, new string[] { "NetPlayer", "s2cMergeInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cSingleInfo, new string[] { "NetPlayer", "s2cSingleInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cEmReplace, new string[] { "NetPlayer", "s2cEmReplace" });
        s2cKeys.Add((int)EnumProtocol.s2cAddRecruit, new string[] { "NetPlayer", "s2cAddRecruit" });
        s2cKeys.Add((int)EnumProtocol.s2cDelRecruit, new string[] { "NetPlayer", "s2cDelRecruit" });
        s2cKeys.Add((int)EnumProtocol.s2cGetBagInfo, new string[] { "NetPlayer", "s2cGetBagInfo" });
        s2cKeys.Add((int)EnumProtocol.s2cEnterFuCardDeal, new string[] { "NetPlayer", "s2cEnterFuCardDeal" });
        s2cKeys.Add((int)EnumProtocol.s2cAddItem, new string[] { "NetPlayer", "s2cAddItem" });
        s2cKeys.Add((int)EnumProtocol.s2cGetGift, new string[] { "NetPlayer", "s2cGetGift" });
        s2cKeys.Add((int)EnumProtocol.s2cDelItem, new string[] { "NetPlayer", "s2cDelItem" });
        s2cKeys.Add((int)EnumProtocol.s2cAddBuff, new string[] { "NetPlayer", "s2cAddBuff" });
        s2cKeys.Add((int)EnumProtocol.s2cDelBuff, new string[] { "NetPlayer", "s2cDelBuff" });
        s2cKeys.Add((int)EnumProtocol.s2cGetBuff, new string[] { "NetPlayer", "s2cGetBuff" });
        s2cKeys.Add((int)EnumProtocol.s2cFindFriend, new string[] { "NetFriend", "s2cFindFriend" });
        s2cKeys.Add((int)EnumProtocol.s2cFriendApply, new string[] { "NetFriend", "s2cFriendApply" });
        s2cKeys.Add((int)EnumProtocol.s2cFriendinfo, new string[] { "NetFriend", "s2cFriendinfo" });
        s2cKeys.Add((int)EnumProtocol.s2cFriendChatinfo, new string[] { "NetFriend", "s2cFriendChatinfo" });
        s2cKeys.Add((int)EnumProtocol.s2cNewFriendChat, new string[] { "NetFriend", "s2cNewFriendChat" });
        s2cKeys.Add((int)EnumProtocol.s2cFuCardProcess, new string[] { "NetPlayer", "s2cFuCardProcess" });
        s2cKeys.Add((int)EnumProtocol.s2cGM, new string[] { "NetPlayer", "s2cGM" });
        // s2ctipscode is the only code placed in the NetMessage group.
        s2cKeys.Add((int)EnumProtocol.s2ctipscode, new string[] { "NetMessage", "s2ctipscode" });
    }

    /// <summary>
    /// Recursively copies a Lua sequence into pramTab, turning every nested LuaTable into its own
    /// object[] of matching length, so the result holds no LuaTable at any depth. pramTab needs at
    /// least table.Length slots. Each element read must be non-nil, because GetType is called on
    /// it. Example: the Lua table {"len_road", {"int_sgrid", "int_egrid"}} becomes object[] {
    /// "len_road", object[] { "int_sgrid", "int_egrid" } }.
    /// </summary>
    static public void GetObject(LuaTable table, object[] pramTab)
    {
        // Only integer keys 1 through table.Length are read, so any string-keyed fields in the
        // table are left out.
        for (int count = 0; count < table.Length; ++count)
        {
            // Lua sequences start at 1, so C# slot count is filled from Lua key count + 1.
            pramTab[count] = table.Get<int, object>(count + 1);
            // The match is on the exact runtime type, so only LuaTable values are expanded.
            // Numbers, strings and other objects stay exactly as XLua returned them.
            if (pramTab[count].GetType() == typeof(LuaTable))
            {
                LuaTable newTable = (LuaTable)pramTab[count];
                // The child array is sized from the nested table's own length, which meets the
                // recursive call's size requirement.
                object[] newPramTab = new object[newTable.Length];
                GetObject(newTable, newPramTab);
                pramTab[count] = newPramTab;
            }
        }
    }

    /// <summary>
    /// Replaces, in place, each top-level entry of values that is a LuaTable with the object[]
    /// GetObject builds from it, and leaves other entries alone. The caller's own array therefore
    /// ends up holding the converted form. Every entry must be non-null, since GetType is called on
    /// each.
    /// </summary>
    static public void ParseTale(object[] values)
    {
        for (int count = 0; count < values.Length; ++count)
        {
            object pData = values[count];
            if (pData.GetType() == typeof(LuaTable))
            {
                LuaTable table = (LuaTable)pData;
                // Sized to the table's length so GetObject can fill indexes 0 through Length - 1.
                object[] pramTab = new object[table.Length];
                GetObject(table, pramTab);
                values[count] = pramTab;
            }
        }
    }

    /// <summary>
    /// Stores value under key after converting value.datas, so any Lua tables in the layout become
    /// nested object[] like the arrays InitInterfaceInfo passes to ProtocolObj. The conversion
    /// changes value.datas itself, and the same ProtocolObj passed in is what gets stored.
    /// </summary>
    public static void AddInterface(string key, ProtocolObj value)
    {
        // Runs before the insert so the layout is already converted when it enters the dictionary.
        // datas must be non-null and hold no null entries.
        ParseTale(value.datas);
        Dictionary<string, ProtocolObj> interfaceInfo = Netprotocol.Instance().GetInterfaceInfo();

        // Same upsert pattern as AddS2CIndex: an InitInterfaceInfo entry with this name is
        // replaced, and a later Init would overwrite this one in turn.
        if (!interfaceInfo.ContainsKey(key))
            interfaceInfo.Add(key, value);
        else
            interfaceInfo[key] = value;
    }

    /// <summary>
    /// Maps each message name to a ProtocolObj built from the EnumProtocol member of the same name
    /// and an ordered field layout. Each field name carries one of the prefixes int_, str_, lon_ or
    /// len_. In every layout here, a len_ name is immediately followed by a nested object[] listing
    /// the names inside it, and nested arrays appear nowhere else. The server-to-client names match
    /// the second strings InitS2C stores for the same codes, so a new server message needs an entry
    /// in both places.
    /// </summary>
    static void InitInterfaceInfo()
    {
        Dictionary<string, ProtocolObj> interfaceInfo = Netprotocol.Instance().GetInterfaceInfo();
        //s2c
        interfaceInfo["s2cheart"] = new ProtocolObj((int)EnumProtocol.s2cheart, new object[] { "int_time"});
        interfaceInfo["s2cchecksucc"] = new ProtocolObj((int)EnumProtocol.s2cchecksucc, new object[] { "str_name", "str_openid"});
        interfaceInfo["s2ccheckfaild"] = new ProtocolObj((int)EnumProtocol.s2ccheckfaild, new object[] { "int_error"});
        interfaceInfo["s2cconnectgame"] = new ProtocolObj((int)EnumProtocol.s2cconnectgame, new object[] { "str_ip", "int_port"});
        interfaceInfo["s2centerfaild"] = new ProtocolObj((int)EnumProtocol.s2centerfaild, new object[] { "int_error"});
        // The player fields come first and the len_scene group comes last. The line break inside
        // the initializer is only formatting, so this is still one flat array ending in a nested
        // four-name group.
        interfaceInfo["s2cplayerinfo"] = new ProtocolObj((int)EnumProtocol.s2cplayerinfo, new object[] { "int_pid", "int_lv", "lon_gold", "lon_usd", "lon_oil", "lon_fc", "str_name", "int_vip", "lon_vipExp", "int_guideId", "str_image", "int_RentEmployeeCD", "int_RentEmployeeCount", "int_hint", "int_GiveFriend", "int_DrawGiveFriend", "int_guildid", "int_guildjob", "lon_guilddevote"
, "int_windstate","len_scene", new object[]{"int_idx", "int_lv", "str_name", "int_tid"}});
        // This layout has two nesting levels: each len_building group ends with len_emp and a
        // one-name group {int_eid}. So this building group has nine names, while s2caddbuilding,
        // s2cmovbuilding, s2cupbuilding and s2csceneinfoother use the eight-name group without
        // len_emp.
        interfaceInfo["s2csceneinfo"] = new ProtocolObj((int)EnumProtocol.s2csceneinfo, new object[] { "int_sceneidx", "int_type", "int_electreRatio", "int_populRatio", "str_road", "len_building", new object[]{"int_uid", "int_id", "int_lv", "int_grid", "int_dir", "int_state", "int_uptime", "int_conn", "len_emp", new object[]{"int_eid"}}});
        interfaceInfo["s2caddbuilding"] = new ProtocolObj((int)EnumProtocol.s2caddbuilding, new object[] { "int_sceneidx", "len_building", new object[]{"int_uid", "int_id", "int_lv", "int_grid", "int_dir", "int_state", "int_uptime", "int_conn"}});
        interfaceInfo["s2cmovbuilding"] = new ProtocolObj((int)EnumProtocol.s2cmovbuilding, new object[] { "int_sceneidx", "len_building", new object[]{"int_uid", "int_id", "int_lv", "int_grid", "int_dir", "int_state", "int_uptime", "int_conn"}});
        interfaceInfo["s2cdelbuilding"] = new ProtocolObj((int)EnumProtocol.s2cdelbuilding, new object[] { "int_sceneidx", "int_uid"});
        interfaceInfo["s2cupbuilding"] = new ProtocolObj((int)EnumProtocol.s2cupbuilding, new object[] { "int_sceneidx", "len_building", new object[]{"int_uid", "int_id", "int_lv", "int_grid", "int_dir", "int_state", "int_uptime", "int_conn"}});
        // Four len_ groups follow one another at the top level, giving twelve elements: four int_
        // names, then four pairs of a len_ name and its array.
        interfaceInfo["s2cbuildinginfo"] = new ProtocolObj((int)EnumProtocol.s2cbuildinginfo, new object[] { "int_playerid", "int_sceneidx", "int_buildid", "int_maxstaff", "len_emp", new object[]{"int_hole", "int_emId", "str_ename", "str_eicon", "int_elv"}, "len_consume", new object[]{"int_ctype", "int_cnum"}, "len_output", new object[]{"int_otype", "int_onum"}, "len_baseoutput", new object[]{"int_baseotype", "int_baseonum"}});
        interfaceInfo["s2cplayerattr"] = new ProtocolObj((int)EnumProtocol.s2cplayerattr, new object[] { "str_attrname", "lon_val", "str_arg"});
        interfaceInfo["s2croaddel"] = new ProtocolObj((int)EnumProtocol.s2croaddel, new object[] { "int_sceneidx", "int_grid"});
        interfaceInfo["s2croadadd"] = new ProtocolObj((int)EnumProtocol.s2croadadd, new object[] { "int_sceneidx", "len_road", new object[]{"int_sgrid", "int_egrid"}});
        interfaceInfo["s2csceneidxother"] = new ProtocolObj((int)EnumProtocol.s2csceneidxother, new object[] { "int_playerid", "str_name", "int_vip", "int_lv", "str_image", "len_scene", new object[]{"int_idx", "int_lv", "str_name", "int_tid"}});
        interfaceInfo["s2csceneinfoother"] = new ProtocolObj((int)EnumProtocol.s2csceneinfoother, new object[] { "int_playerid", "int_sceneidx", "int_type", "int_electreRatio", "int_populRatio", "str_road", "len_building", new object[]{"int_uid", "int_id", "int_lv", "int_grid", "int_dir", "int_state", "int_uptime", "int_conn"}});
        interfaceInfo["s2cbuildAttrChange"] = new ProtocolObj((int)EnumProtocol.s2cbuildAttrChange, new object[] { "int_oid", "int_bid", "str_attr", "int_val"});
        interfaceInfo["s2cAddEvent"] = new ProtocolObj((int)EnumProtocol.s2cAddEvent, new object[] { "int_oid", "int_eventid"});
        interfaceInfo["s2cOilAttrChange"] = new ProtocolObj((int)EnumProtocol.s2cOilAttrChange, new object[] { "int_oid", "str_attr", "int_val"});
        interfaceInfo["s2cSceneList"] = new ProtocolObj((int)EnumProtocol.s2cSceneList, new object[] { "len_scene", new object[]{"int_idx", "int_lv", "str_name", "int_tid"}});
        interfaceInfo["s2cextrabuilding"] = new ProtocolObj((int)EnumProtocol.s2cextrabuilding, new object[] { "len_building", new object[]{"int_id", "int_num"}});
        interfaceInfo["s2cPayInfo"] = new ProtocolObj((int)EnumProtocol.s2cPayInfo, new object[] { "int_pos", "int_kind", "int_money"});
        interfaceInfo["s2cPriceInfo"] = new ProtocolObj((int)EnumProtocol.s2cPriceInfo, new object[] { "int_nowPrice", "int_updateTime"});
        interfaceInfo["s2cMyInfo"] = new ProtocolObj((int)EnumProtocol.s2cMyInfo, new object[] { "int_nowPrice", "int_updateTime", "int_priceState", "int_fuCardState", "len_oilInfo", new object[]{"int_oilId", "int_CDTimeGap", "int_maxDealCount", "int_oilCount"}});
        interfaceInfo["s2cPay2PriceInfo"] = new ProtocolObj((int)EnumProtocol.s2cPay2PriceInfo, new object[] { "int_success", "int_nowPrice", "int_updateTime"});
        interfaceInfo["s2cEarning"] = new ProtocolObj((int)EnumProtocol.s2cEarning, new object[] { "int_success", "int_oilId", "int_oilCount", "int_CDTimeGap", "int_money"});
        interfaceInfo["s2cUpdateOil"] = new ProtocolObj((int)EnumProtocol.s2cUpdateOil, new object[] { "len_list", new object[]{"int_oilId", "int_oilCount"}});
        interfaceInfo["s2cHistoryPriceInfo"] = new ProtocolObj((int)EnumProtocol.s2cHistoryPriceInfo, new object[] { "len_list", new object[]{"int_price", "int_updateInfo"}});
        interfaceInfo["s2cFuInfo"] = new ProtocolObj((int)EnumProtocol.s2cFuInfo, new object[] { "int_id","int_price","int_count","int_earning"});
        interfaceInfo["s2cSystemInfo"] = new ProtocolObj((int)EnumProtocol.s2cSystemInfo, new object[] { "int_state" });
        interfaceInfo["s2cDealState"] = new ProtocolObj((int)EnumProtocol.s2cDealState, new object[] { "int_oilId" });
        interfaceInfo["s2cEnterInfo"] = new ProtocolObj((int)EnumProtocol.s2cEnterInfo, new object[] { "int_dollarTag", "int_dollarCd", "int_goldTag", "int_goldCd" });
        // s2cRecruitOne has int_countDown between int_type and len_eLen, and s2cRecruitTen on the
        // next line does not. Both use the same seven-name group.
        interfaceInfo["s2cRecruitOne"] = new ProtocolObj((int)EnumProtocol.s2cRecruitOne, new object[] { "int_succsee", "int_type", "int_countDown", "len_eLen", new object[]{"int_eId", "int_level", "str_name", "str_icon", "int_technique", "int_management", "int_deal"}});
         interfaceInfo["s2cRecruitTen"] = new ProtocolObj((int)EnumProtocol.s2cRecruitTen, new object[] { "int_succsee", "int_type","len_eLen", new object[]{"int_eId", "int_level", "str_name", "str_icon", "int_technique", "int_management", "int_deal"}});
         // This group extends the recruit group with str_owernname, int_endtime, int_workState and
         // int_skill. s2cAddRecruit sends the same eleven fields flat, followed by int_oil,
         // int_bid and int_hole.
         interfaceInfo["s2cAllEmployee"] = new ProtocolObj((int)EnumProtocol.s2cAllEmployee, new object[] { "len_eLen", new object[]{"int_eId", "int_level", "str_name", "str_icon", "str_owernname", "int_endtime", "int_workState", "int_technique", "int_management", "int_deal", "int_skill"}});
         interfaceInfo["s2cMergeInfo"] = new ProtocolObj((int)EnumProtocol.s2cMergeInfo, new object[] { "int_state", "int_eId", "int_level", "str_name", "str_icon", "int_technique", "int_management", "int_deal" });
         interfaceInfo["s2cSingleInfo"] = new ProtocolObj((int)EnumProtocol.s2cSingleInfo, new object[] { "int_sceneId", "int_buildId", "int_ability" });
         interfaceInfo["s2cEmReplace"] = new ProtocolObj((int)EnumProtocol.s2cEmReplace, new object[] { "int_state", "int_emId", "int_oldId" });
         interfaceInfo["s2cAddRecruit"] = new ProtocolObj((int)EnumProtocol.s2cAddRecruit, new object[] { "int_eId", "int_level", "str_name", "str_icon", "str_owernname", "int_endtime", "int_workState", "int_technique", "int_management", "int_deal", "int_skill", "int_oil", "int_bid", "int_hole"});
         interfaceInfo["s2cDelRecruit"] = new ProtocolObj((int)EnumProtocol.s2cDelRecruit, new object[] { "int_eId" });
         // Here a len_ group consists solely of another len_ pair: each len_bList group is
         // {len_iList, {str_attr, int_val}}, and the inner group matches s2cAddItem's.
         interfaceInfo["s2cGetBagInfo"] = new ProtocolObj((int)EnumProtocol.s2cGetBagInfo, new object[] { "len_bList", new object[]{"len_iList", new object[]{"str_attr", "int_val"}}});
         interfaceInfo["s2cEnterFuCardDeal"] = new ProtocolObj((int)EnumProtocol.s2cEnterFuCardDeal, new object[] { "int_nowPrice","int_dealCount","int_allCount","len_fuList",new object[]{"int_id", "int_time", "int_price", "int_count"}});
         interfaceInfo["s2cAddItem"] = new ProtocolObj((int)EnumProtocol.s2cAddItem, new object[] { "len_iList", new object[] { "str_attr", "int_val" } });
         interfaceInfo["s2cGetGift"] = new ProtocolObj((int)EnumProtocol.s2cGetGift, new object[] { "len_gift", new object[] { "int_idx", "int_num" } });
         interfaceInfo["s2cDelItem"] = new ProtocolObj((int)EnumProtocol.s2cDelItem, new object[] { "int_itemId","int_num"});
         interfaceInfo["s2cAddBuff"] = new ProtocolObj((int)EnumProtocol.s2cAddBuff, new object[] { "int_buffId","int_buffType","int_effect","int_scope","int_restTime", "int_sceneId", "int_buildId"});
         interfaceInfo["s2cDelBuff"] = new ProtocolObj((int)EnumProtocol.s2cDelBuff, new object[] { "int_buffId"});
         // The group repeats the seven fields that s2cAddBuff sends flat.
         interfaceInfo["s2cGetBuff"] = new ProtocolObj((int)EnumProtocol.s2cGetBuff, new object[] { "len_buffList", new object[] { "int_buffId", "int_buffType", "int_effect", "int_scope", "int_restTime", "int_sceneId", "int_buildId" } });
        interfaceInfo["s2cFindFriend"] = new ProtocolObj((int)EnumProtocol.s2cFindFriend, new object[] { "str_name","int_id","int_vip","str_image", "len_oil", new object[] { "int_lv", "int_baseLevel" } });
        // Each len_len group carries the s2cFindFriend fields, including its own len_oil pair,
        // which gives two nesting levels.
        interfaceInfo["s2cFriendApply"] = new ProtocolObj((int)EnumProtocol.s2cFriendApply, new object[] { "len_len", new object[] { "str_name", "int_id", "int_vip", "str_image", "len_oil", new object[] { "int_lv", "int_baseLevel" } } });
        // Compared with s2cFriendApply, each friend group adds int_state, int_give, int_begive and
        // int_msgnum between str_image and len_oil.
        interfaceInfo["s2cFriendinfo"] = new ProtocolObj((int)EnumProtocol.s2cFriendinfo, new object[] { "int_count","int_num","len_len",new object[]{"str_name", "int_id", "int_vip","str_image", "int_state", "int_give", "int_begive", "int_msgnum", "len_oil", new object[] { "int_lv", "int_baseLevel" }}});
        // int_id appears both at the top level and inside the len_len group, so a name need not be
        // unique across nesting levels.
        interfaceInfo["s2cFriendChatinfo"] = new ProtocolObj((int)EnumProtocol.s2cFriendChatinfo, new object[] { "int_id","len_len",new object[]{"int_id","int_type","str_chat" } });
        // Same three fields as one group of s2cFriendChatinfo's len_len list.
        interfaceInfo["s2cNewFriendChat"] = new ProtocolObj((int)EnumProtocol.s2cNewFriendChat, new object[] { "int_id", "int_type", "str_chat" });
        interfaceInfo["s2cGM"] = new ProtocolObj((int)EnumProtocol.s2cGM, new object[] { "str_res" });
        interfaceInfo["s2cFuCardProcess"] = new ProtocolObj((int)EnumProtocol.s2cFuCardProcess, new object[] { "int_haveDone", "int_allCount" });
        interfaceInfo["s2ctipscode"] = new ProtocolObj((int)EnumProtocol.s2ctipscode, new object[] { "int_playerid", "int_code", "str_data"});

        //c2s
        interfaceInfo["c2sping"] = new ProtocolObj((int)EnumProtocol.c2sping, new object[] { "int_protoidx", "int_clitime"});
        // Like c2sping above, every client-to-server layout from here to the end starts with
        // int_protoidx before the message's own fields. Keep that leading name when adding one.
        interfaceInfo["c2sheart"] = new ProtocolObj((int)EnumProtocol.c2sheart, new object[] { "int_protoidx"});
        interfaceInfo["c2sfastlogin"] = new ProtocolObj((int)EnumProtocol.c2sfastlogin, new object[] { "int_protoidx", "str_name", "str_type" });
        interfaceInfo["c2sEnterGame"] = new ProtocolObj((int)EnumProtocol.c2sEnterGame, new object[] { "int_protoidx", "str_name", "str_openid"});
        interfaceInfo["c2sgetscene"] = new ProtocolObj((int)EnumProtocol.c2sgetscene, new object[] { "int_protoidx", "int_sceneidx" });
        interfaceInfo["c2saddbuilding"] = new ProtocolObj((int)EnumProtocol.c2saddbuilding, new object[] { "int_protoidx", "int_sceneidx", "int_buildid", "int_grid", "int_dir"});
        interfaceInfo["c2sbuildinglevelup"] = new ProtocolObj((int)EnumProtocol.c2sbuildinglevelup, new object[] { "int_protoidx", "int_sceneidx", "int_buildid"});
        interfaceInfo["c2sdelbuilding"] = new ProtocolObj((int)EnumProtocol.c2sdelbuilding, new object[] { "int_protoidx", "int_sceneidx", "int_buildid"});
        interfaceInfo["c2smovbuilding"] = new ProtocolObj((int)EnumProtocol.c2smovbuilding, new object[] { "int_protoidx", "int_sceneidx", "int_buildid", "int_grid", "int_dir"});
        interfaceInfo["c2sgetbuildinginfo"] = new ProtocolObj((int)EnumProtocol.c2sgetbuildinginfo, new object[] { "int_protoidx", "int_playerid", "int_sceneidx", "int_buildid"});
        // One of two c2s layouts with a len_ group. Its {int_sgrid, int_egrid} group matches the
        // one s2croadadd carries.
        interfaceInfo["c2sroadbuild"] = new ProtocolObj((int)EnumProtocol.c2sroadbuild, new object[] { "int_protoidx", "int_sceneidx", "int_type", "len_road", new object[]{"int_sgrid", "int_egrid"}});
        interfaceInfo["c2sroaddismantle"] = new ProtocolObj((int)EnumProtocol.c2sroaddismantle, new object[] { "int_protoidx", "int_sceneidx", "int_grid"});
        interfaceInfo["c2sgetotherscene"] = new ProtocolObj((int)EnumProtocol.c2sgetotherscene, new object[] { "int_protoidx", "int_playerid", "int_sceneidx"});
        interfaceInfo["c2sgetotherlist"] = new ProtocolObj((int)EnumProtocol.c2sgetotherlist, new object[] { "int_protoidx", "int_playerid"});
        interfaceInfo["c2sdelHint"] = new ProtocolObj((int)EnumProtocol.c2sdelHint, new object[] { "int_protoidx", "int_hintkey" });
        interfaceInfo["c2sRemoveObstacle"] = new ProtocolObj((int)EnumProtocol.c2sRemoveObstacle, new object[] { "int_protoidx", "int_sceneidx", "int_buildid"});
        interfaceInfo["c2sgetExtra"] = new ProtocolObj((int)EnumProtocol.c2sgetExtra, new object[] { "int_protoidx"});
        interfaceInfo["c2sGetInfo"] = new ProtocolObj((int)EnumProtocol.c2sGetInfo, new object[] { "int_protoidx"});
        interfaceInfo["c2sPay2GetPrice"] = new ProtocolObj((int)EnumProtocol.c2sPay2GetPrice, new object[] { "int_protoidx", "int_state"});
        interfaceInfo["c2sDeal"] = new ProtocolObj((int)EnumProtocol.c2sDeal, new object[] { "int_protoidx", "int_state", "int_oilId", "int_dealCount" });
        interfaceInfo["c2sGetHistoryPrice"] = new ProtocolObj((int)EnumProtocol.c2sGetHistoryPrice, new object[] { "int_protoidx"});
        interfaceInfo["c2sExitDeal"] = new ProtocolObj((int)EnumProtocol.c2sExitDeal, new object[] { "int_protoidx"});
        interfaceInfo["c2sEnterEmployee"] = new ProtocolObj((int)EnumProtocol.c2sEnterEmployee, new object[] { "int_protoidx" });
        interfaceInfo["c2sRecruit"] = new ProtocolObj((int)EnumProtocol.c2sRecruit, new object[] { "int_protoidx","int_kind" });
        interfaceInfo["c2sShowAllEmployee"] = new ProtocolObj((int)EnumProtocol.c2sShowAllEmployee, new object[] { "int_protoidx"});
        interfaceInfo["c2sMerge"] = new ProtocolObj((int)EnumProtocol.c2sMerge, new object[] { "int_protoidx", "int_state", "int_emId1", "int_emId2", "int_emId3"});
        interfaceInfo["c2sSingleInfo"] = new ProtocolObj((int)EnumProtocol.c2sSingleInfo, new object[] { "int_protoidx", "int_emId" });
        interfaceInfo["c2sEmReplace"] = new ProtocolObj((int)EnumProtocol.c2sEmReplace, new object[] { "int_protoidx", "int_sceneId", "int_buildId", "int_emId", "int_holeId" });
        // C# allows the trailing comma after the last element and it adds nothing, so this layout
        // has the single name int_protoidx, as do the next three.
        interfaceInfo["c2sExitRecruit"] = new ProtocolObj((int)EnumProtocol.c2sExitRecruit, new object[] { "int_protoidx", });
        interfaceInfo["c2sEnterBag"] = new ProtocolObj((int)EnumProtocol.c2sEnterBag, new object[] { "int_protoidx", });
        interfaceInfo["c2sEnterFuCardDeal"] = new ProtocolObj((int)EnumProtocol.c2sEnterFuCardDeal, new object[] { "int_protoidx",});
        interfaceInfo["c2sExitFuCardDeal"] = new ProtocolObj((int)EnumProtocol.c2sExitFuCardDeal, new object[] { "int_protoidx",});
        interfaceInfo["c2sGetGift"] = new ProtocolObj((int)EnumProtocol.c2sGetGift, new object[] { "int_protoidx" });
        interfaceInfo["c2sUseItem"] = new ProtocolObj((int)EnumProtocol.c2sUseItem, new object[] { "int_protoidx","int_id","int_useId"});
        interfaceInfo["c2sUseItemByType"] = new ProtocolObj((int)EnumProtocol.c2sUseItemByType, new object[] { "int_protoidx", "int_type", "int_type2","int_useId"});
        interfaceInfo["c2sUseSubItemByType"] = new ProtocolObj((int)EnumProtocol.c2sUseSubItemByType, new object[] { "int_protoidx", "int_type", "int_type2","int_type3","int_Id1","int_Id2"});
        interfaceInfo["c2sGetBuff"] = new ProtocolObj((int)EnumProtocol.c2sGetBuff, new object[] { "int_protoidx" });
        interfaceInfo["c2sFindFriend"] = new ProtocolObj((int)EnumProtocol.c2sFindFriend, new object[] { "int_protoidx", "int_id"});
        interfaceInfo["c2sAddFriend"] = new ProtocolObj((int)EnumProtocol.c2sAddFriend, new object[] { "int_protoidx", "int_id"});
        interfaceInfo["c2sGetFriendApply"] = new ProtocolObj((int)EnumProtocol.c2sGetFriendApply, new object[] { "int_protoidx"});
        interfaceInfo["c2sAddFriendRes"] = new ProtocolObj((int)EnumProtocol.c2sAddFriendRes, new object[] { "int_protoidx", "int_id","int_type"});
        interfaceInfo["c2sGetFriend"] = new ProtocolObj((int)EnumProtocol.c2sGetFriend, new object[] { "int_protoidx", "int_index"});
        interfaceInfo["c2sFriendChat"] = new ProtocolObj((int)EnumProtocol.c2sFriendChat, new object[] { "int_protoidx", "int_id", "int_type", "str_chat"});
        interfaceInfo["c2sLoadChat"] = new ProtocolObj((int)EnumProtocol.c2sLoadChat, new object[] { "int_protoidx", "int_id"});  
        interfaceInfo["c2sdelFriend"] = new ProtocolObj((int)EnumProtocol.c2sdelFriend, new object[] { "int_protoidx", "int_id"});
        interfaceInfo["c2sGiveFriend"] = new ProtocolObj((int)EnumProtocol.c2sGiveFriend, new object[] { "int_protoidx", "int_id"});
        interfaceInfo["c2sDrawFriendGive"] = new ProtocolObj((int)EnumProtocol.c2sDrawFriendGive, new object[] { "int_protoidx", "int_id" });
        interfaceInfo["c2sRentEmployee"] = new ProtocolObj((int)EnumProtocol.c2sRentEmployee, new object[] { "int_protoidx", "int_oil", "int_buildid","int_type" });
        interfaceInfo["c2sRentEmployeeRes"] = new ProtocolObj((int)EnumProtocol.c2sRentEmployeeRes, new object[] { "int_protoidx", "int_playerid", "int_eid", "str_chat" });
        interfaceInfo["c2sFrindFire"] = new ProtocolObj((int)EnumProtocol.c2sFrindFire, new object[] { "int_protoidx", "int_oil","int_buildid" });
        interfaceInfo["c2sFindFriendChat"] = new ProtocolObj((int)EnumProtocol.c2sFindFriendChat, new object[] { "int_protoidx", "int_playerid", "str_chat" });
        // The other c2s layout with a len_ group, which holds int_index and int_val pairs under
        // len_index.
        interfaceInfo["c2sCamelBet"] = new ProtocolObj((int)EnumProtocol.c2sCamelBet, new object[] { "int_protoidx", "len_index", new object[]{ "int_index", "int_val" } });
        interfaceInfo["c2sClearDebuff"] = new ProtocolObj((int)EnumProtocol.c2sClearDebuff, new object[] { "int_protoidx", "int_sceneId", "int_buildid", "int_buffType" });
        interfaceInfo["c2sClearCD"] = new ProtocolObj((int)EnumProtocol.c2sClearCD, new object[] { "int_protoidx", "int_sceneId", "int_buildid" });
        // c2sGM and c2sgm are separate entries with their own EnumProtocol members and different
        // second fields, str_cmd and str_args.
        interfaceInfo["c2sGM"] = new ProtocolObj((int)EnumProtocol.c2sGM, new object[] { "int_protoidx", "str_cmd" });
        interfaceInfo["c2sgm"] = new ProtocolObj((int)EnumProtocol.c2sgm, new object[] { "int_protoidx", "str_args"});
    }

}

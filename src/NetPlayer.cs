/*
 * Turns decoded server messages into client state and UI updates, and builds the requests sent
 * back to the server. Each S2C_ handler takes one message as a dictionary whose keys carry a type
 * prefix (int_, lon_, str_, or len_ for nested arrays of dictionaries). It unboxes the fields,
 * then writes into shared singletons such as CWorld.g_instance, Employee, ToolsCard and
 * FuCardDeal, or calls into a dialog through its Instance(). Most handlers skip the dialog call
 * when Instance() returns null, so a message that arrives while its window is closed only updates
 * cached data or does nothing. The C2S_ methods send a method name and an object array whose first
 * element is the numeric code written in each summary. C2S_ShowAllEmployee and C2S_EnterBag read
 * the Employee and ToolsCard caches that the handlers fill, and ask the server only when a cache
 * is empty.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

public class NetPlayer
{
    /// <summary>
    /// 0属性适配
    /// </summary>        
    public static void S2C_PlayerAttr(Dictionary<string, object> result)         
    {         
        // The value is read through ToString and long.Parse, so any boxed integer or numeric
        // string works; a non-numeric value throws FormatException and a missing key throws
        // KeyNotFoundException.
        string attrname = result["str_attrname"].ToString();         
        string strArg = result["str_arg"].ToString();         
        long val = long.Parse(result["lon_val"].ToString());
        // The attribute name, its extra string argument and the 64-bit value are passed together,
        // leaving the interpretation of each name to UpdateMyAttr.
        CWorld.g_instance.UpdateMyAttr(attrname, strArg, val);
    } 
    /// <summary>
    /// 1玩家信息
    /// </summary>        
    public static void S2C_PlayerInfo(Dictionary<string, object> result)         
    {         
        // Fields read with a direct (int) or (long) cast must arrive boxed as exactly that type,
        // or unboxing throws InvalidCastException; the int_vip to int_hint fields instead go
        // through int.Parse on their text and accept any boxed integer type.
        int pid = (int)result["int_pid"];         
        string plname = result["str_name"].ToString();         
        int vip = int.Parse(result["int_vip"].ToString());         
        int xp = int.Parse(result["int_lv"].ToString());         
        string pic = result["str_image"].ToString();
        int rentCD = int.Parse(result["int_RentEmployeeCD"].ToString());
        int renCard = int.Parse(result["int_RentEmployeeCount"].ToString());
        int giveFriend = int.Parse(result["int_GiveFriend"].ToString());
        int drawGiveFriend = int.Parse(result["int_DrawGiveFriend"].ToString());
        int hintKey = int.Parse(result["int_hint"].ToString());
        long gold = (long)result["lon_gold"];         
        long dollor = (long)result["lon_usd"];         
        long oil = (long)result["lon_oil"];         
        long vipxp = (long)result["lon_vipExp"];
        int guildid = (int)result["int_guildid"];
        int guildrank = (int)result["int_guildjob"];
        long guilddevote = (long)result["lon_guilddevote"];
        int guideId = (int)result["int_guideId"];
        long fight = (long)result["lon_fc"];
        int windstate = (int)result["int_windstate"];
        // The argument order must match the PlayerData constructor. Level (xp) comes before vip
        // here, and the rent CD (rentCD) after the rent count (renCard).
        PlayerData player_data = new PlayerData(pid, plname, xp, vip, vipxp, pic, gold, dollor, oil, renCard, rentCD, giveFriend, drawGiveFriend, hintKey, guildid, guildrank, guilddevote, guideId, fight);
        // The wind state is not part of the constructor and is set after CreateMyPlayerData, so it
        // must follow this call to land on the current g_MyPlayerData.
        CWorld.g_instance.CreateMyPlayerData(player_data);
        CWorld.g_instance.g_MyPlayerData.g_WinState.m_Value = windstate;
        // The scene list is parsed the same way as in S2C_SceneList, but the result goes to
        // InitSceneIdLst instead of ChangeSceneIdLst; each element must be a Dictionary<string,
        // object> or the cast throws.
        object[] SceneList = (object[])result["len_scenelst"];
        Dictionary<string, object> itmObj; 
        List<SceneNetData> lstScene = new List<SceneNetData>();
        for (int i = 0; i < SceneList.Length; i++)
        {
            itmObj = (Dictionary<string, object>)SceneList[i];
            SceneNetData data = new SceneNetData();

            data.g_Idx = (int)itmObj["int_idx"];
            data.g_Lv = (int)itmObj["int_lv"];
            data.g_Name = itmObj["str_name"].ToString();
            data.g_Tid = (int)itmObj["int_tid"];
            lstScene.Add(data);
        }
        // An empty len_scenelst still reaches InitSceneIdLst as an empty list.
        CWorld.g_instance.InitSceneIdLst(lstScene);         
    }  
    /// <summary>
    /// 100场景列表
    /// </summary>        
    public static void S2C_SceneList(Dictionary<string, object> result)         
    {         
        // An empty array yields an empty list that is still passed to ChangeSceneIdLst, so the
        // receiver sees zero scenes rather than no call.
        object[] SceneList = (object[])result["len_scenelst"];
        Dictionary<string, object> itmObj;

        List<SceneNetData> lstScene = new List<SceneNetData>();
        for (int i = 0;i < SceneList.Length; i++ )
        {
            itmObj = (Dictionary<string,object>)SceneList[i];
            SceneNetData data = new SceneNetData();

            data.g_Idx = (int)itmObj["int_idx"];
            data.g_Lv = (int)itmObj["int_lv"];
            data.g_Name = itmObj["str_name"].ToString();
            data.g_Tid = (int)itmObj["int_tid"];
            lstScene.Add(data);            
        }
        CWorld.g_instance.ChangeSceneIdLst(lstScene);        
    }
    /// <summary>
    /// 101 商城额外建筑列表
    /// </summary>
    public static void S2C_ExtraBuilding(Dictionary<string, object> result) 
    {
        object[] arrBuilding = (object[])result["len_buildinglst"];
        Dictionary<string, object> itmObj;
        // Keys are building ids and values their counts; Dictionary.Add throws ArgumentException
        // if the message repeats an int_id, so ids must be unique within one list.
        Dictionary<int, int> dicBuilding = new Dictionary<int, int>();
        for (int i = 0; i < arrBuilding.Length; i++)
        {
            itmObj = (Dictionary<string, object>)arrBuilding[i];
            int uid = (int)itmObj["int_id"];
            int unum = (int)itmObj["int_num"];
            dicBuilding.Add(uid, unum);
        }

        // When CTown.instance is null the edit-mode reset is skipped and the shop still opens
        // below.
        if (CTown.instance != null)
        {
            CTown.instance.SetEditModel(TownEditMode.None);
        }
        // The shop opens in ShopType.Normal with the parsed counts, even when the list was empty.
        CShopDlg.Show(ShopType.Normal, dicBuilding);

    }
    /// <summary>
    /// 104 支付信息
    /// </summary>
    public static void S2C_PayInfo(Dictionary<string, object> result) 
    {
        // _pos is not used to pick text; it is handed unchanged to the message box notification
        // together with the formatted string.
        int _pos = (int)result["int_pos"];
        int _kind = (int)result["int_kind"];
        int _number = (int)result["int_money"];
        string _str = string.Empty;
        // Only kind 0 selects the dollar text; every other kind falls through to gold, so
        // int_money 50 with kind 2 formats ConsumeGold with 50.
        if (_kind == 0)
        {
            _str = string.Format(DescData.ConsumeDolloar, _number);
        }
        else
        {
            _str = string.Format(DescData.ConsumeGold, _number);
        }
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowMessBox, _pos, _str);      
    }
    /// <summary>
    /// 105商路（交易所）价格信息
    /// </summary>
    public static void S2C_PriceInfo(Dictionary<string, object> result)
    {
        int _price = (int)result["int_nowPrice"];
        int _time = (int)result["int_updateTime"];
        if (CTradeDlg.Instance() != null)
        {
            // Gray is the same color S2C_MyInfo uses for price state 1, while S2C_SystemInfo and
            // the other price state turn the button green.
            CTradeDlg.Instance().ChangeBtnColor(Color.gray);
            CTradeDlg.Instance().SetAttrPrice(_price, _time);
            // The price is applied twice: SetAttrPrice stores it with the update time, UpdatePrice
            // receives it alone.
            CTradeDlg.Instance().UpdatePrice(_price);
        }
    }

    /// <summary>
    /// 130交易所信息
    /// </summary>
    public static void S2C_MyInfo(Dictionary<string, object> result)
    {
        int _price = (int)result["int_nowPrice"];
        int _time = (int)result["int_updateTime"];
        int _state = (int)result["int_priceState"];
        // Returning here means neither the button, the price nor the oil list is touched when the
        // trade dialog is closed.
        if (CTradeDlg.Instance() == null) { return; }
        // Price state 1 paints the button gray; any other value, not only 0, paints it green.
        if (_state == 1)//updating
        {
            CTradeDlg.Instance().ChangeBtnColor(Color.gray);
        }
        else//updated
        {
            CTradeDlg.Instance().ChangeBtnColor(Color.green);
        }
        // The price and time are set after the color, whichever branch ran.
        CTradeDlg.Instance().SetAttrPrice(_price, _time);

        object[] _oilInfolst = (object[])result["len_oilInfolst"];
        // foreach casts each array element to Dictionary<string, object>; an element of another
        // type throws InvalidCastException.
        foreach (Dictionary<string, object> _itmObj in _oilInfolst)
        {
            int _oilId = (int)_itmObj["int_oilId"];
            int _cdTime = (int)_itmObj["int_CDTimeGap"];
            int _dealCount = (int)_itmObj["int_maxDealCount"];
            int _oilCount = (int)_itmObj["int_oilCount"];
            // A CD gap of 0 paints the item button green, and any other value, including a
            // negative one, paints it red.
            Color _btnColor = _cdTime == 0 ? Color.green : Color.red;
            // The tip is shown once per item whose int_maxDealCount is 0, so three such items show
            // it three times.
            if (_dealCount == 0)//期货卡已经组装
            {
                CTipsManager.ShowNormalTips("有期货交易正在进行中！");
            }
            // Every item is created whether or not the tip was shown, using the color chosen
            // above.
            CTradeDlg.Instance().CreateItem(_oilId, _cdTime, _dealCount, _oilCount, _btnColor);
        }
    }



    /// <summary>
    /// 151支付手动刷新价格信息   
    /// </summary>
    public static void S2C_Pay2PriceInfo(Dictionary<string, object> result)
    {
        int _success = (int)result["int_success"];
        int _price = (int)result["int_nowPrice"];
        int _time = (int)result["int_updateTime"];
        // Only success 1 with an open dialog changes anything; any other value is ignored without
        // a tip.
        if (_success == 1 && CTradeDlg.Instance() != null)
        {
            CTradeDlg.Instance().ChangeBtnColor(Color.gray);
            CTradeDlg.Instance().SetAttrPrice(_price, _time);
            CTradeDlg.Instance().UpdatePrice(_price);
        }
    }
    /// <summary>
    /// 132交易操作返回结果
    /// </summary>
    public static void S2C_Earning(Dictionary<string, object> result)
    {
        int _success = (int)result["int_success"];
        int _oilId = (int)result["int_oilId"];
        int _cdTime = (int)result["int_CDTimeGap"];
        int _money = (int)result["int_money"];
        int _oilCount = (int)result["int_oilCount"];

        if (CTradeDlg.Instance() == null) { return; }
        // Codes 1 to 5 each have a branch and any other value does nothing. Codes 1 and 4 both
        // update the item row with this message's CD and oil count, red for 1 and green for 4.
        if (_success == 1)// 操作完成
        {
            CTradeDlg.Instance().UpdateItem(_oilId, _cdTime, _oilCount, Color.red);
            //更新总预期收益
            CTradeDlg.Instance().SetAttrTotalMoney();
        }
        else if (_success == 2)// 金币不够
        {
            // Codes 2, 3 and 5 only show a tip and leave the item row unchanged.
            CTipsManager.ShowNormalTips(DescData.GoldNotEnough);
        }
        else if (_success == 3)// 油不够
        {
            CTipsManager.ShowNormalTips(DescData.OilNotEnough);
        }
        else if (_success == 4)// 期货CD时间未到
        {
            CTradeDlg.Instance().UpdateItem(_oilId, _cdTime, _oilCount, Color.green);
        }
        else if (_success == 5)// 交易价格不合理
        {
            CTipsManager.ShowNormalTips(DescData.TradeUnreasonable);
        }
    }
    /// <summary>
    /// 109更新交易石油信息
    /// </summary>
    public static void S2C_UpdateOil(Dictionary<string, object> result)
    {
        // The array is cast before the dialog check, so a value that is not an object[] throws
        // even when the trade dialog is closed.
        object[] _oilInfolst = (object[])result["len_listlst"];
        if (CTradeDlg.Instance() == null) { return; }
        Dictionary<string, object> _itmObj;
        for (int i = 0; i < _oilInfolst.Length; i++)
        {
            _itmObj = (Dictionary<string, object>)_oilInfolst[i];
            int _oilId = (int)_itmObj["int_oilId"];
            int _oilCount = (int)_itmObj["int_oilCount"];
            // Each entry updates one oil id; ids not present in the list keep their previous
            // counts.
            CTradeDlg.Instance().UpdateOilInfo(_oilId, _oilCount);
        }
    }


    /// <summary>
    /// 150历史价格信息
    /// </summary>
    public static void S2C_HistoryPriceInfo(Dictionary<string, object> result)
    {
        object[] _pointlist = (object[])result["len_listlst"];
        if (CTradeDlg.Instance() == null) { return; }
        Dictionary<string, object> _itmObj;
        // The point index is the list position, so the server's order decides which slot each
        // price fills.
        for (int i = 0; i < _pointlist.Length; i++)
        {
            _itmObj = (Dictionary<string, object>)_pointlist[i];
            int _price = (int)_itmObj["int_price"];
            int _updateInfo = (int)_itmObj["int_updateInfo"];
            CTradeDlg.Instance().UpdatePoints(i, _price);
        }
        // The graph is drawn once, after every point has been set.
        CTradeDlg.Instance().ShowGrapPrice();
    }
    /// <summary>
    /// 200 期货卡处理
    /// </summary>
    public static void S2C_FuInfo(Dictionary<string, object> result)
    {
        int _uid = (int)result["int_id"];
        int _price = (int)result["int_price"];
        int _count = (int)result["int_count"];
        int _earning = (int)result["int_earning"];
        // The tip is built by concatenating the id, price, count and earning.
        CTipsManager.ShowNormalTips("id为" + _uid + "的期货卡交易完成!价格为" + (_price) + "量为" + _count+"赚了"+_earning);
        // The item-list notification is sent even when the futures dialog is closed; only the hide
        // call depends on the instance.
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowItemList);
        if (CFuturesCardDealDlg.Instance() != null)
        {
            CFuturesCardDealDlg.SetShow(false);
        }
    }
    /// <summary>
    /// 450（全服）系统信息
    /// </summary>
    public static void S2C_SystemInfo(Dictionary<string, object> result)
    {
        int _state = (int)result["int_state"];
        if (CTradeDlg.Instance() != null)
        {
            // The button turns green for every int_state value received.
            CTradeDlg.Instance().ChangeBtnColor(Color.green);
        }
    }

    /// <summary>
    /// 451解锁交易界面某item
    /// </summary>
    public static void S2C_DealState(Dictionary<string, object> result)
    {
        int _oilId = (int)result["int_oilId"];
        if (CTradeDlg.Instance() != null)
        {
            // Only the oil id is passed on; UpdateItemBtnColor decides the resulting color.
            CTradeDlg.Instance().UpdateItemBtnColor(_oilId);
        }
    }
    /// <summary>
    /// 111人事局信息
    /// </summary>
    public static void S2C_EnterInfo(Dictionary<string, object> result)
    {
        int _dollarTag = (int)result["int_dollarTag"];
        int _dollarCd = (int)result["int_dollarCd"];
        int _goldTag = (int)result["int_goldTag"];
        int _goldCd = (int)result["int_goldCd"];
        // The two tag/CD pairs for dollar and gold recruiting are passed in that order.
        CPersonCenterDlg.Instance().UpdateCDTime(_dollarTag, _dollarCd, _goldTag, _goldCd);
    }
    /// <summary>
    /// 112单招返回
    /// </summary>
    /// <param name="result"></param>
    public static void S2C_RecruitOne(Dictionary<string, object> result)
    {
        // int_countDown and the employee list are read only after the early returns, so the
        // failure codes 3 and 0 need not carry them.
        int _succsee = (int)result["int_succsee"];
        int _type = (int)result["int_type"];
        if (_succsee == 3)// 榜满
        {
            CTipsManager.ShowNormalTips(DescData.GridIsFull);
            return;
        }
        else if (_succsee == 0)// 消费不够
        {
            // Cost types 1 and 2 report a dollar shortage; any other type reports a gold shortage.
            if (_type == 2 || _type == 1)
            {
                CTipsManager.ShowNormalTips(DescData.DollarNotEnough);
            }
            else
            {
                CTipsManager.ShowNormalTips(DescData.GoldNotEnough);
            }
            return;
        }
        if (CPersonCenterDlg.Instance() == null) { return; }
        int downTime = (int)result["int_countDown"];
        // Code 2 refreshes a countdown only for types 1 and 3; other success codes, and type 2, go
        // straight to the card list.
        if (_succsee == 2 && _type == 1)//高级招聘成功
        {
            CPersonCenterDlg.Instance().UpdateSeniorTime(downTime);
        }
        if (_succsee == 2 && _type == 3)//普通招聘成功
        {
            CPersonCenterDlg.Instance().UpdateEliteTime(downTime);
        }
        object[] _arrEploy = (object[])result["len_eLenlst"];
        // The index i picks the card slot, so the first employee goes to slot 0.
        for (int i = 0; i < _arrEploy.Length; i++)//1雇员个数
        {
            Dictionary<string, object> _itmObj = (Dictionary<string, object>)_arrEploy[i];
            int eid = (int)_itmObj["int_eId"];
            string eName = _itmObj["str_name"].ToString();
            int elevel = (int)_itmObj["int_level"];
            int etech = (int)_itmObj["int_technique"];
            int eman = (int)_itmObj["int_management"];
            int eskill = (int)_itmObj["int_deal"];
            string pic_path = (string)_itmObj["str_icon"];
            // The int_deal value goes into the seventh constructor slot, as in S2C_AllEmployee;
            // work state, skill, end time, owner and hole are filled with 0 or empty.
            EmployeData employeeUp = new EmployeData(eid, elevel, eName, pic_path, etech, eman, eskill, 0, 0, 0, string.Empty,0);
            Employee.Instance().AddEmployData(employeeUp);
            // Each employee is cached in Employee before its card is created, whether or not the
            // card slot exists.
            CPersonCenterDlg.Instance().CreateOneCardItem(eid, elevel, etech, eman, eskill, i);
        }
    }
    /// <summary>
    /// 113十连抽返回
    /// </summary>
    /// <param name="result"></param>
    public static void S2C_RecruitTen(Dictionary<string, object> result)
    {
        int _succsee = (int)result["int_succsee"];
        int _type = (int)result["int_type"];
        if (_succsee == 3)// 榜满
        {
            CTipsManager.ShowNormalTips(DescData.GridIsFull);
            return;
        }
        else if (_succsee == 0)// 消费不够
        {
            if (_type == 2 || _type == 1)
            {
                CTipsManager.ShowNormalTips(DescData.DollarNotEnough);
            }
            else
            {
                CTipsManager.ShowNormalTips(DescData.GoldNotEnough);
            }
            return;
        }
        if (CPersonCenterDlg.Instance() == null) { return; }
        object[] _arrEploy = (object[])result["len_eLenlst"];
        // ShowTenCard runs before the slots are filled, and the code after the loop hides the
        // unused ones.
        CPersonCenterDlg.Instance().ShowTenCard();
        for (int i = 0; i < _arrEploy.Length; i++)//1雇员个数
        {
            Dictionary<string, object> _itmObj = (Dictionary<string, object>)_arrEploy[i];
            int eid = (int)_itmObj["int_eId"];
            int elevel = (int)_itmObj["int_level"];
            string eName = _itmObj["str_name"].ToString();
            int etech = (int)_itmObj["int_technique"];
            int eman = (int)_itmObj["int_management"];
            int eskill = (int)_itmObj["int_deal"];
            string pic_path = (string)_itmObj["str_icon"];
            EmployeData employeeUp = new EmployeData(eid, elevel, eName, pic_path, etech, eman, eskill, 0, 0, 0, string.Empty,0);
            Employee.Instance().AddEmployData(employeeUp);
            CPersonCenterDlg.Instance().CreateTenCardItem(eid, elevel, etech, eman, eskill, i);
        }
        // Slots from the received count up to index 9 are hidden. With 7 employees, slots 7, 8 and
        // 9 are hidden; with 10 or more, this loop does nothing.
        for (int i = _arrEploy.Length; i < 10; i++)
        {
            CPersonCenterDlg.Instance().HideTenCard(i);
        }
    }
    /// <summary>
    ///114 雇员列表
    /// </summary>
    /// <param name="result"></param>
    public static void S2C_AllEmployee(Dictionary<string, object> result)
    {
        object[] _arrEploy = (object[])result["len_eLenlst"];
        // Clearing first makes the server list replace the cache rather than merge with entries
        // added by the recruit or S2C_AddRecruit handlers.
        Employee.Instance().ClearEmployData();
        for (int i = 0; i < _arrEploy.Length; i++)//1雇员个数
        {
            Dictionary<string, object> _itmObj = (Dictionary<string, object>)_arrEploy[i];
            int _eid = (int)_itmObj["int_eId"];
            int _eLevel = (int)_itmObj["int_level"];
            string _eName = _itmObj["str_name"].ToString();
            int _workState = (int)_itmObj["int_workState"];
            int _eskill = (int)_itmObj["int_skill"];
            int _etech = (int)_itmObj["int_technique"];
            int _eman = (int)_itmObj["int_management"];
            int _edeal = (int)_itmObj["int_deal"];
            string _ownerName = _itmObj["str_owernname"].ToString();
            int _endTime = (int)_itmObj["int_endtime"];
            string _path = (string)_itmObj["str_icon"];
            EmployeData employeeUp = new EmployeData(_eid, _eLevel, _eName, _path, _etech, _eman, _edeal, _workState, _eskill, _endTime, _ownerName,0);
            // Each entry is added as sent, with work state, skill, end time and owner name filled
            // from the message.
            Employee.Instance().AddEmployData(employeeUp);
        }
        // ShowItemList fires once after the whole list is rebuilt, including when it is empty.
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowItemList);
    }

    /// <summary>
    /// 115/116合成卡片返回
    /// </summary>
    /// <param name="result"></param>
    public static void S2C_MergeInfo(Dictionary<string, object> result)
    {
        int _state = (int)result["int_state"];
        // States 0 and 2 show a tip and stop; 1 and 3 cache the merged employee; 4 shows a failure
        // tip; any other state does nothing.
        if (_state == 0)//ID不一样无法合成
        {
            CTipsManager.ShowNormalTips(DescData.LevelDifferent);
            return;
        }
        else if (_state == 2)//消耗美元不够
        {
            CTipsManager.ShowNormalTips(DescData.DollarNotEnough);
            return;
        }
        else if (_state == 3 || _state == 1)
        {
            int _eid = (int)result["int_eId"];
            int _eLevel = (int)result["int_level"];
            string _eName = result["str_name"].ToString();
            int _etech = (int)result["int_technique"];
            int _eman = (int)result["int_management"];
            int _edeal = (int)result["int_deal"];
            string _picPath = (string)result["str_icon"];
            EmployeData _employeeUp = new EmployeData(_eid, _eLevel, _eName, _picPath, _etech, _eman, _edeal, 0,0,0, string.Empty,0);
            // The merged card is added to Employee before any dialog is shown, so it is cached
            // even when neither dialog is open.
            Employee.Instance().AddEmployData(_employeeUp);

            // State 1 shows the card in CUniversityDlg and state 3 in CPersonListDlg, each only if
            // that dialog is open.
            if (_state == 1 && CUniversityDlg.Instance() != null)//高级合成
            {
                CUniversityDlg.Instance().ShowMergeCard(_employeeUp);
            }
            if (_state == 3 && CPersonListDlg.Instance() != null)//普通合成
            {
                CPersonListDlg.Instance().ShowMergeCard(_employeeUp);
            }
        }
        else if (_state == 4)
        {
            CTipsManager.ShowNormalTips("使用失败!");
        }        
    }

    /// <summary>
    /// 117单个雇员拉属性
    /// </summary>
    public static void S2C_SingleInfo(Dictionary<string, object> result)
    {
        int _sceneId = (int)result["int_sceneId"];
        int _buildId = (int)result["int_buildId"];
        int _ability = (int)result["int_ability"];
        if (CPersonListDlg.Instance() != null)
        {
            // The scene id, building id and ability are forwarded as one update only while the
            // person list is open.
            CPersonListDlg.Instance().UpdateDescAttr(_sceneId, _buildId, _ability);
        }
    }

    /// <summary>
    /// 119换员工返回
    /// </summary>
    public static void S2C_EmReplace(Dictionary<string, object> result)
    {
        int _newId = (int)result["int_emId"];
        int _state = (int)result["int_state"];
        int _oldId = (int)result["int_oldId"];
        // Only state 1 updates anything: the new employee's state becomes 1 and the old one's 0.
        if (_state == 1)
        {
            Employee.Instance().UpdateEmployDataState(_newId, 1);
            Employee.Instance().UpdateEmployDataState(_oldId, 0);
            // Both refresh calls run only while CMainPersonDlg is open, so
            // CPersonCardLstDlg.Refresh is tied to that same check.
            if (CMainPersonDlg.Instance() != null)
            {
                CMainPersonDlg.Instance().RequestBuildInfo();
                CPersonCardLstDlg.Refresh();
            }
        }
    }

    /// <summary>
    /// 122获取宝库当前所有物品列表
    /// </summary>
    public static void S2C_GetBagInfo(Dictionary<string, object> result)
    {
        object[] _baglst = (object[])result["len_bListlst"];
        // Clearing first makes the server list replace the cache, so unlike S2C_AddItem no per-id
        // removal is needed below.
        ToolsCard.Instance().ClearToolsCardData();//清除原有数据
        for (int i = 0; i < _baglst.Length; i++) 
        {
            Dictionary<string, object> _itmObj = (Dictionary<string, object>)_baglst[i];
            // Each bag entry carries its fields as str_attr/int_val pairs, folded into _dicResult.
            // A repeated attr name throws from Dictionary.Add, and a missing idx, type, type2, num
            // or restTime throws KeyNotFoundException.
            object[] _itemlst = (object[])_itmObj["len_iListlst"];
            Dictionary<string, object> _itemObj;
            Dictionary<string, int> _dicResult = new Dictionary<string, int>();
            for (int j = 0; j < _itemlst.Length; j++)
            {
                _itemObj = (Dictionary<string, object>)_itemlst[j];
                string str_attr = (string)_itemObj["str_attr"];
                int int_val = (int)_itemObj["int_val"];
                _dicResult.Add(str_attr, int_val);
            }
            // Fields not read for the entry's type stay 0. Type 1 reads timeCD, price, count and
            // quality; type 2 reads value only for type2 3 and quality only for type2 4; other
            // types read none of them.
            int _timeCD = 0;
            int _price = 0;
            int _count = 0;
            int _quality = 0;
            int _value = 0;

            int id = _dicResult["idx"];
            int _type = _dicResult["type"];
            int _type2 = _dicResult["type2"];
            int _num = _dicResult["num"];
            int _restTime = _dicResult["restTime"];
            if (_type == 1)
            {
                _timeCD = _dicResult["timeCD"];
                _price = _dicResult["price"];
                _count = _dicResult["count"];
                _quality = _dicResult["quality"];
            }
            else if (_type == 2)
            {
                if (_type2 == 3)
                {
                    _value = _dicResult["value"];
                }
                else if (_type2 == 4)
                {
                    _quality = _dicResult["quality"];
                }
            }
            // For type 2 with restTime -1 the count is split into stacks of 99. Num 198 adds one
            // stack of 99 in the loop and another of 99 after it, while num 99 or less adds a
            // single entry. All other entries are added as one record with their full num.
            if (_type == 2 && _restTime == -1)
            {
                while (_num > 99)
                {
                    int num = 99;
                    ToolsCardData toolsData_ = new ToolsCardData(id, _type, _type2,
                        num, _timeCD, _price, _count, _quality, _value,_restTime,0);
                    ToolsCard.Instance().AddToolsCardData(toolsData_);
                    _num = _num - num;
                }
            }
            ToolsCardData toolsData = new ToolsCardData(id, _type, _type2, 
                _num, _timeCD, _price, _count, _quality, _value,_restTime,0);
            ToolsCard.Instance().AddToolsCardData(toolsData);
        }
        // The notification is sent once, after every bag entry has been added.
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowItemList);
    }

    /// <summary>
    /// 140期货卡交易所协议
    /// </summary>
    public static void S2C_EnterFuCardDeal(Dictionary<string, object> result)
    {
        int _price = (int)result["int_nowPrice"];
        int _dealCount = (int)result["int_dealCount"];
        int _allCount = (int)result["int_allCount"];
        if (CFuturesCardDealDlg.Instance() != null)
        {
            // The dialog receives the current price and the deal and total counts before the list
            // below is rebuilt.
            CFuturesCardDealDlg.Instance().UpdateFuData(_price, _dealCount, _allCount);
        }

        object[] _tradelst = (object[])result["len_fuListlst"];
        // The FuCardDeal list is replaced by the incoming list even when the dialog is closed.
        FuCardDeal.Instance().ClearFuCardDealData();
        for (int i = 0; i < _tradelst.Length; i++) 
        {
            Dictionary<string, object> _itmObj = (Dictionary<string, object>)_tradelst[i];
            int _uid = (int)_itmObj["int_id"];
            int _time = (int)_itmObj["int_time"];
            int _dealPrice = (int)_itmObj["int_price"];
            int _dealcount = (int)_itmObj["int_count"];
            FuCardDealData data = new FuCardDealData(_uid,_time,_dealPrice,_dealcount);
            // Each record keeps its id, time, price and count in the order the server sent them.
            FuCardDeal.Instance().AddFuCardDealData(data);
        }
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowItemList);
    }

    /// <summary>
    /// 5商城道具商品（103返回）
    /// </summary>
    public static void S2C_AddItem(Dictionary<string, object> result) 
    {
        object[] _itemlst = (object[])result["len_iListlst"];
        Dictionary<string, object> _itemObj;
        // Attributes are folded as in S2C_GetBagInfo, here for a single item, so a missing
        // required key or a repeated attr name throws the same way.
        Dictionary<string, int> _dicResult = new Dictionary<string, int>();
        for (int i = 0; i < _itemlst.Length; i++)
        {
            _itemObj = (Dictionary<string, object>)_itemlst[i];
            string str_attr = (string)_itemObj["str_attr"];
            int int_val = (int)_itemObj["int_val"];
            _dicResult.Add(str_attr, int_val);
        }
        // Type-specific fields default to 0 and are read only for the type and type2 combinations
        // below.
        int _timeCD = 0;
        int _price = 0;
        int _count = 0;
        int _quality = 0;
        int _value = 0;

        int id = _dicResult["idx"];
        int _type = _dicResult["type"];
        int _type2 = _dicResult["type2"];
        int _num = _dicResult["num"];
        int _restTime = _dicResult["restTime"];
        if (_type == 1)
        {
            _timeCD = _dicResult["timeCD"];
            _price = _dicResult["price"];
            _count = _dicResult["count"];
            _quality = _dicResult["quality"];
        }
        else if (_type == 2)
        {
            if (_type2 == 3)
            {
                _value = _dicResult["value"];
            }
            else if (_type2 == 4)
            {
                _quality = _dicResult["quality"];
            }
        }
        if (_type == 2 && _restTime == -1)
        {
            // Every entry with this id is removed, then the total is re-added in stacks of 99:
            // num 250 gives 99, 99 and 52.
            ToolsCardData data;
            // FindDataByID is called until it returns null, so this loop ends only if
            // RemoveToolsCardData takes the found entry out of the cache.
            while ((data = ToolsCard.Instance().FindDataByID(id)) != null)
            {
                ToolsCard.Instance().RemoveToolsCardData(data);
            }
            while (_num > 99)
            {
                int num = 99;
                ToolsCardData toolsData = new ToolsCardData(id, _type, _type2,
                    num, _timeCD, _price, _count, _quality, _value, _restTime,0);
                ToolsCard.Instance().AddToolsCardData(toolsData);
                _num = _num - num;
            }
        }
        // If the stacking branch was skipped, this adds one record with the full count; if it ran,
        // this adds the remainder, which can be exactly 99 (num 198 ends as 99 plus 99).
        ToolsCardData toolsData_ = new ToolsCardData(id, _type, _type2,
                _num, _timeCD, _price, _count, _quality, _value, _restTime,0);
        ToolsCard.Instance().AddToolsCardData(toolsData_);        
    }

    /// <summary>
    /// 123领取礼包
    /// </summary>
    public static void S2C_GetGift(Dictionary<string, object> result)
    {
        object[] _giftlst = (object[])result["len_giftlst"];
        Dictionary<string, object> _itmObj;
        string _strResult = string.Empty;
        for (int i = 0; i < _giftlst.Length; i++)
        {
            _itmObj = (Dictionary<string, object>)_giftlst[i];
            int _type = (int)_itmObj["int_idx"];
            int _num = (int)_itmObj["int_num"];
            // Each known id group maps to a label followed by X and the count. Card labels end
            // with a comma, the 10001 and 10002 currency labels do not, and unrecognised ids add
            // nothing. For example, id 2021 with num 1 followed by 10001 with num 500 gives the
            // 2021 label with X1 and a comma, then the 10001 label with X500.
            if (_type == 1001 || _type == 1002 || _type == 1003 || _type == 1004 || _type == 1005 || _type == 1006 || _type == 1007)
            {
                _strResult = _strResult + "期货卡X" + _num.ToString() + ",";
            }
            else if (_type == 2001 || _type == 2002)
            {
                _strResult = _strResult + "刷新交易CD卡X" + _num.ToString() + ",";
            }
            else if (_type == 2011 || _type == 2012)
            {
                _strResult = _strResult + "刷新价格CD卡X" + _num.ToString() + ",";
            }
            else if (_type == 2021)
            {
                _strResult = _strResult + "毁约卡X" + _num.ToString() + ",";
            }
            else if (_type == 2031 || _type == 2032)
            {
                _strResult = _strResult + "建筑产量加速卡X" + _num.ToString() + ",";
            }
            else if (_type == 2041 || _type == 2042)
            {
                _strResult = _strResult + "减少建筑CD卡X" + _num.ToString() + ",";
            }
            else if (_type == 2051 || _type == 2052)
            {
                _strResult = _strResult + "狂欢卡X" + _num.ToString() + ",";
            }
            else if (_type == 2061 || _type == 2062 || _type == 2063 || _type == 2064)
            {
                _strResult = _strResult + "雇员属性成长卡X" + _num.ToString() + ",";
            }
            else if (_type == 10001)
            {
                _strResult = _strResult + "美元X" + _num.ToString();
            }
            else if (_type == 10002)
            {
                _strResult = _strResult + "金币X" + _num.ToString();
            }
        }
        // The tip is shown even when no id matched and the string stayed empty.
        CTipsManager.ShowNormalTips(_strResult);
    }
    /// <summary>
    /// 124使用道具返回结果
    /// </summary>
    public static void S2C_ItemRes(Dictionary<string, object> result)
    {
        int _id = (int)result["int_id"];
        int _type = (int)result["int_type"];
        int _type2 = (int)result["int_type2"];
        int _state = (int)result["int_state"];
        int _useId = (int)result["int_useId"];
        // Only three combinations are handled: type 1, type 2 with type2 5, and type 2 with type2
        // 3. Any other combination, or a state that is not listed, shows nothing.
        if (_type == 1)//期货卡
        {
            if (_state == 0)//交易数不能超过上限
            {
                CTipsManager.ShowNormalTips("期货卡交易数不能超过上限!");
            }
            else if (_state == 1)
            {
                CTipsManager.ShowNormalTips("使用成功!");
            }
            else if (_state == 2)//请先建好期货市场
            {
                CTipsManager.ShowNormalTips("请先建好期货市场!");
            }
        }
        else if (_type == 2 && _type2 == 5)//将雇员培训到80
        {
            if (_state == 0)
            {
                CTipsManager.ShowNormalTips("使用失败!");
            }
            else if (_state == 1) 
            {
                CTipsManager.ShowNormalTips("使用成功!");
                // Only this success case passes state and useId on to listeners, through
                // ShowCardState.
                CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowCardState, _state, _useId);
            }
        }
        else if (_type == 2 && _type2 == 3)//加号
        {
            if (_state == 0)
            {
                CTipsManager.ShowNormalTips("使用失败!");
            }
            else if (_state == 1)
            {
                CTipsManager.ShowNormalTips("使用成功!");
            }
        }
    }

    /// <summary>
    /// 125删除道具
    /// </summary>
    public static void S2C_DelItem(Dictionary<string, object> result)
    {
        int _id = (int)result["int_itemId"];
        int _num = (int)result["int_num"];
        // Only the entry returned by FindDataByID is changed, and an id that is not in the cache
        // does nothing.
        ToolsCardData item = ToolsCard.Instance().FindDataByID(_id);
        // Type 1 items, and type 2 items with type2 3 and buff 10301, are not decremented here;
        // they only raise UseCardState with the type or the buff as the first value.
        if (item != null && item.nType == 1)
        {
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.UseCardState, item.nType, item.nId);
        }
        else if (item != null && item.nType == 2)
        {
            if (item.nType2 == 3 && item.nBuff == 10301)
            {
                CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.UseCardState, item.nBuff, item.nId);
            }
            else
            {
                // Each of the _num steps lowers the count by one, and an entry whose count is 1 is
                // removed. nNum 3 with _num 2 leaves 1; nNum 2 with _num 2 drops to 1 on the first
                // step and is removed on the second.
                for (int i = 0; i < _num;i++ )
                {
                    if (item.nNum == 1)
                    {
                        ToolsCard.Instance().RemoveToolsCardData(item);
                    }
                    else if (item.nNum > 1)
                    {
                        item.nNum -= 1;
                    }
                }
            }
        }


    }
    /// <summary>
    /// 126下发有效BUFF
    /// </summary>
    public static void S2C_GetBuff(Dictionary<string, object> result)
    {
        object[] _buffLst = (object[])result["len_buffListlst"];
        Dictionary<string, object> _itmObj;
        // Each buff entry is unboxed field by field, so a missing key or a value of another boxed
        // type throws.
        for (int i = 0; i < _buffLst.Length; i++)
        {
            _itmObj = (Dictionary<string, object>)_buffLst[i];
            int _buffId = (int)_itmObj["int_buffId"];
            int _buffType = (int)_itmObj["int_buffType"];
            int _effect = (int)_itmObj["int_effect"];
            int _scope = (int)_itmObj["int_scope"];
            int _restTime = (int)_itmObj["int_restTime"];
            int _sceneId = (int)_itmObj["int_sceneId"];
            int _buildId = (int)_itmObj["int_buildId"];
        }

    }
    /// <summary>
    /// 136更新黄色榜信息(一个)
    /// </summary>
    public static void S2C_AddRecruit(Dictionary<string, object> result)
    {
        int _eid = (int)result["int_eId"];
        int _eLevel = (int)result["int_level"];
        string _eName = result["str_name"].ToString();
        string _ownerName = result["str_owernname"].ToString();
        int _endTime = (int)result["int_endtime"];
        int _workState = (int)result["int_workState"];
        int _etech = (int)result["int_technique"];
        int _eman = (int)result["int_management"];
        int _edeal = (int)result["int_deal"];
        int _dOil = (int)result["int_oil"];
        int _bid = (int)result["int_bid"];
        int _eskill = (int)result["int_skill"];
        int _hole = (int)result["int_hole"];
        string _path = (string)result["str_icon"];
        // Unlike the recruit handlers, this fills work state, skill, end time, owner name and hole
        // from the message.
        EmployeData employeeUp = new EmployeData(_eid, _eLevel, _eName, _path, _etech, _eman, _edeal, _workState, _eskill, _endTime, _ownerName, _hole);
        Employee.Instance().AddEmployData(employeeUp);
        // The main person info is refreshed only for oil 0 or more together with a positive
        // building id; an oil of -1 or a bid of 0 skips it.
        if (_dOil >= 0 && _bid > 0)
        {
            CMainPersonDlg.RefreshInfo(_dOil, _bid);
        }
    }

    /// <summary>
    /// 137删除黄色榜信息(一个)
    /// </summary>
    public static void S2C_DelRecruit(Dictionary<string, object> result)
    {
        int _eid = (int)result["int_eId"];
        // The employee is removed by id alone; no dialog is refreshed here.
        Employee.Instance().RemoveEmployData(_eid);        
    }

    /// <summary>
    /// 141期货卡交易处理进度
    /// </summary>
    public static void S2C_FuCardProcess(Dictionary<string, object> result)
    {
        int _haveDone = (int)result["int_haveDone"];
        int _allCount = (int)result["int_allCount"];

        if (CFuturesCardDealDlg.Instance() != null)
        {
            // The done and total counts go to the slider only while the futures dialog is open.
            CFuturesCardDealDlg.Instance().UpdateSliderData(_haveDone, _allCount);
        }
    }

    /// <summary>
    /// 90GM返回信息
    /// </summary>
    public static void S2C_GM(Dictionary<string, object> result)
    {
        string strRes = result["str_res"].ToString();
        // The newest result is put first, with a newline between it and the older text.
        CTownMainDlg.gmres = strRes + '\n' + CTownMainDlg.gmres;
        // The result text ItemCls also empties the local tool card cache, so the next C2S_EnterBag
        // asks the server again.
        if (strRes == "ItemCls")
        {
            ToolsCard.Instance().ClearToolsCardData();
        }
    }





    //===========================================================================================================================
    //============================================Send to Server=================================================================
    //===========================================================================================================================

    /// <summary>
    /// 23请求附带属性
    /// </summary>
    public static void C2S_GetExtra()
    {
        // The name string selects the server method and the first array element is the request
        // code from the summary; the request methods below all follow this layout.
        SGNetWork.Instance().SendObject("c2sgetExtra", new object[] { 23 });
    }
    /// <summary>
    /// 100请求所有属性
    /// </summary>
    public static void C2S_GetInfo()
    {
        SGNetWork.Instance().SendObject("c2sGetInfo", new object[] { 100 });
    }
    /// <summary>
    /// 103请求付费刷新价格
    /// </summary>
    public static void C2S_Pay2GetPrice(int state = 0)
    {
        // state defaults to 0 and is sent right after the code.
        SGNetWork.Instance().SendObject("c2sPay2GetPrice", new object[] { 103, state});
    }
    /// <summary>
    ///  104交易石油
    /// </summary>
    public static void C2S_Deal(int oilId, int dealCount, int state = 0)
    {
        // The array order is code, state, oilId, dealCount, which differs from the parameter
        // order.
        SGNetWork.Instance().SendObject("c2sDeal", new object[] { 104, state, oilId, dealCount });
    }
    /// <summary>
    /// 106请求获取历史价格
    /// </summary>
    public static void C2S_GetHistoryPrice()
    {
        SGNetWork.Instance().SendObject("c2sGetHistoryPrice", new object[] { 106 });
    }
    /// <summary>
    /// 107退出交易所列表
    /// </summary>
    public static void C2S_ExitDeal()
    {
        SGNetWork.Instance().SendObject("c2sExitDeal", new object[] { 107 });
    }
    /// <summary>
    /// 110请求进入人事局
    /// </summary>
    public static void C2S_EnterEmployee()
    {
        SGNetWork.Instance().SendObject("c2sEnterEmployee", new object[] { 110 });
    }

    /// <summary>
    /// 111招聘雇员
    /// </summary>
    public static void C2S_Recruit(int kind)
    {
        SGNetWork.Instance().SendObject("c2sRecruit", new object[] { 111, kind });
    }

    /// <summary>
    /// 113请求全部雇员
    /// </summary>
    public static void C2S_ShowAllEmployee()
    {
        // The server is asked only when the Employee cache is empty; otherwise the list is shown
        // from the cache through the same ShowItemList notification that S2C_AllEmployee sends
        // after a refill.
        if (Employee.Instance().GetCount() <= 0)
        {
            SGNetWork.Instance().SendObject("c2sShowAllEmployee", new object[] { 113 });
        }
        else
        {
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowItemList);
        }
    }

    /// <summary>
    /// 114合成卡片
    /// </summary>
    public static void C2S_Merge(int state, int Id1, int Id2, int Id3)
    {
        // The merge mode comes first, then the three card ids in the order given.
        SGNetWork.Instance().SendObject("c2sMerge", new object[] { 114, state, Id1,Id2,Id3 });
    }

    /// <summary>
    /// 115单个雇员拉属性
    /// </summary>
    public static void C2S_SingleInfo(int Id)
    {
        SGNetWork.Instance().SendObject("c2sSingleInfo", new object[] { 115, Id });
    }
    /// <summary>
    /// 117更换雇员
    /// </summary>
    public static void C2S_EmReplace(int sceneId, int buildId, int emId, int holeId = 0)
    {
        // holeId defaults to 0 when the caller omits it.
        SGNetWork.Instance().SendObject("c2sEmReplace",
            new object[] { 117, sceneId, buildId, emId, holeId });
    }
    /// <summary>
    /// 118退出招聘界面
    /// </summary>
    public static void C2S_ExitRecruit()
    {
        SGNetWork.Instance().SendObject("c2sExitRecruit", new object[] { 118 });
    }
    /// <summary>
    /// 120进入宝库
    /// </summary>
    public static void C2S_EnterBag()
    {
        // ToolsCard follows the same cache rule as C2S_ShowAllEmployee; S2C_GetBagInfo clears and
        // refills that cache.
        if (ToolsCard.Instance().GetCount() <= 0)
        {
            SGNetWork.Instance().SendObject("c2sEnterBag", new object[] { 120 });
        }
        else
        {
            CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Dialog, GEventTypeState.ShowItemList);
        }
    }
    /// <summary>
    /// 121进入期货卡交易所
    /// </summary>
    public static void C2S_EnterFuCardDeal()
    {
        SGNetWork.Instance().SendObject("c2sEnterFuCardDeal", new object[] { 121 });
    }
    /// <summary>
    /// 122退出期货卡交易所
    /// </summary>
    public static void C2S_ExitFuCardDeal()
    {
        SGNetWork.Instance().SendObject("c2sExitFuCardDeal", new object[] { 122 });
    }

    /// <summary>
    /// 123领取礼包
    /// </summary>
    public static void C2S_GetGift() 
    {
        SGNetWork.Instance().SendObject("c2sGetGift", new object[] { 123 });
    }
    /// <summary>
    /// 124使用道具
    /// </summary>
    public static void C2S_UseItem(int id, int useId)
    {
        // The item id is followed by the id of the target it is used on.
        SGNetWork.Instance().SendObject("c2sUseItem", new object[] { 124, id, useId });
    }
    /// <summary>
    /// 125使用基本道具
    /// </summary>
    public static void C2S_UseItemByType(int type, int type2, int useId)
    {
        SGNetWork.Instance().SendObject("c2sUseItemByType", new object[] { 125, type, type2, useId });
    }
    /// <summary>
    /// 128使用票根
    /// </summary>
    public static void C2S_UseSubItemByType(int type, int type2, int type3, int Id1, int Id2)
    {
        // All three type levels and both ids are sent in parameter order after the code.
        SGNetWork.Instance().SendObject("c2sUseSubItemByType", new object[] { 128, type, type2, type3, Id1, Id2 });
    }
    /// <summary>
    /// 129获取BUFF
    /// </summary>
    public static void C2S_GetBuff()
    {
        SGNetWork.Instance().SendObject("c2sGetBuff", new object[] { 129 });
    }

    /// <summary>
    /// 140雇佣别人雇员
    /// </summary>
    public static void C2S_RentEmployee(int oil,int buildId,int type)
    {
        // oil, buildId and type follow the code in parameter order.
        SGNetWork.Instance().SendObject("c2sRentEmployee", new object[] { 140, oil,buildId,type });
    }

    /// <summary>
    /// 141请求回复雇佣雇员
    /// </summary>
    public static void C2S_RentEmployeeRes(int playerid, int eid, string chat)
    {
        // The chat text is sent unchanged after the player and employee ids.
        SGNetWork.Instance().SendObject("c2sRentEmployeeRes", new object[] { 141 ,playerid,eid,chat});
    }
    /// <summary>
    /// 142送炭
    /// </summary>
    public static void C2S_FrindFire(int oil, int buildid)
    {
        SGNetWork.Instance().SendObject("c2sFrindFire", new object[] { 142, oil,buildid });
    }
    /// <summary>
    /// 20设置某个指引结束
    /// </summary>
    public static void C2S_DelHint(int hintkey)
    {
        // The hint key matches the int_hint value read in S2C_PlayerInfo only by name; it is sent
        // as given.
        SGNetWork.Instance().SendObject("c2sdelHint", new object[] { 20, hintkey });
    }

    /// <summary>
    /// 199GM消息
    /// </summary>
    public static void C2S_GM(string cmd)
    {
        // The command text is sent unchanged as the second element.
        SGNetWork.Instance().SendObject("c2sGM", new object[] { 199, cmd});

    }
}

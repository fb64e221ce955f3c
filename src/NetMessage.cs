/*
 * Turns a server status message, a numeric code plus text, into a tip for the player and, for some
 * codes, a further reaction in the game. S2C_TipScode reads the code and text from the message
 * dictionary. For most known codes it swaps the text for a fixed Chinese message, then passes the
 * result to CTipsManager.S2C_Tips unless it is empty. A few codes also call UI classes, or call
 * global Lua functions on the Lua environment held by CGame through small helpers. Event codes go
 * to Lua instead of producing a tip. The class keeps no state, and every member is static or
 * constant.
 */
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;

using UnityEngine;
using XLua;
using DG.Tweening;
using Ionic.Zip;	



public class  NetMessage
{
    /// <summary>
    /// The server's result codes, compared one by one against int_code in S2C_TipScode. A code with
    /// no branch there, such as SYSTEM_ERROR, keeps the server's own text as the tip. The values
    /// are not contiguous, so a new code needs both a constant here and a branch in the chain.
    /// </summary>
    const int SYSTEM_ERROR = 1;// 	系统错误	
    const int GOLD_NOT_ENOUGH = 2;// 	金币不足	
    const int DOLLAR_NOT_ENOUGH = 3;// 	美金不足	
    const int FRIENDCOIN_NOT_ENOUGH = 6;// 	友谊币不足	
    const int DEVOTE_NOT_ENOUGH = 7;// 	索取贡献不足	
    const int STAMP_NOT_ENOUGH = 8;// 	印花不足	
    const int STATE_NOT_MATCH = 10;// 	用户状态不符合	
    const int NO_SCENE = 100;// 	场景不存在	
    const int NO_BUILDING = 101;// 	建筑不存在	
    const int MAX_BUILDING = 102;// 	建筑已达上限	
    const int SITE_LIMIT = 103;// 	场地限制	
    const int MAX_LEVEL = 105;// 	已达到最高级	
    const int OVER_BASE = 106;// 	超过基地等级	
    const int CMD_ILLEGAL = 107;// 	操作非法
    const int CAN_NOT_SELL = 108;// 	不可售卖
    const int GRID_UNOPEN = 109;// 	格子尚未解锁	
    const int GRID_OCCUPY = 110;// 	格子已被占用	
    const int NO_CONFIG = 111;// 	配置不存在	
    const int WORKER_WORKING = 112;// 	员工已经被雇佣了。							
    const int NO_WORKER = 113;// 	雇员不存在	
    const int COND_INCONFORMITY = 114;// 没达到雇员等级 	
    const int FRIEND_EXIST = 115;// 已经是好友	
    const int FRIEND_NO_FRIEND = 116;// 不是好友	
    const int FRIEND_MAX = 117;// 达好友数量上限	
    const int FRIEND_MAX_GIVE = 118;// 达到赠送好友币上限	
    const int FRIEND_MAX_BEGIVE = 119;// 达到领取好友币上限	
    const int FRIEND_MAX_RENT_NUM = 120;// 达到租借雇员次数上限	
    const int FRIEND_MAX_RENT_CD = 121;// 达到租借雇员cd上限	
    const int FRIEND_MAX_RENT_WORK = 122;// 在建筑工作中雇员不能租借	
    const int FRIEND_MAX_RENT_LV = 123;// 等级大于自己的等级	
    const int FRIEND_MAX_RENT_EXIST = 124;// 雇员不存在	
    const int FRIEND_MAX_RENT_FIRE = 125;// 解除雇员
    const int FRIEND_GIVE_EXIST = 126;// 好友当天已经给你赠送过好友币	
    const int FRIEND_ADD_SUCCESS = 127;// 表示添加好友成功，被添加者返回好友名称	
    const int FRIEND_DEl_SUCCESS = 128;// 删除好友成功	
    const int FRIEND_APPLY_SUCCESS = 129;// 添加好友发起提示	
    const int FRIEND_RENT_LOSE = 130;// 该消息已失效	
    const int FRIEND_RENT_Come_Back = 131;// 雇员强制归还了	
    const int FRIEND_RENT_OK = 132;// 租凭成功	
    const int FRIEND_RENT_ERROR = 133;// 雇员已归还或被强制归还	
    /// <summary>
    /// These three event codes share one branch, where str_data carries a numeric id instead of
    /// display text.
    /// </summary>
    const int EVENT_ADD_1 = 135;// 成功加入一次活动	
    const int EVENT_ADD_2 = 136;// 第一批加入	
    const int EVENT_ADD_3 = 137;// 最后一批加入	
    const int GET_GIFT = 138;// 有礼包可以领取
    const int FRIEND_NOONE = 139;// 你还没有好友，请先加好友

    const int GUILD_EXIST = 141;// 已经在公会中	
    const int GUILD_NO = 142;// 没有公会	
    const int GUILD_NOT_APPLY = 143;// 没有可申请的公会	
    const int GUILD_EXIST_APPLY = 144;// 已经在申请列表中	
    const int GUILD_NOT_FIND = 145;// 没有此公会	
    const int GUILD_NOT_FIND_APPLY = 146;// 没有在公会的申请列表中	
    const int GUILD_MEMBER_Permission = 147;// 没有此权限	
    const int GUILD_APPLY_SUCCESS = 148;// 申请公会成功提示	
    const int GUILD_CREATE_SUCCESS = 149;// 创建公会成功提示	
    const int GUILD_MEMBER_MAX = 150;// 公会成员已经达到上限	
    const int GUILD_MEMBER_NOT = 151;// 不是此公会成员	
    const int GUILD_DEVOTE_MAX = 152;// 公会进贡已经达到上限	
    const int GUILD_EMP_EXIST = 153;// 已经有雇员在公会池中	
    const int GUILD_EMP_MAX = 154;// 已经达到公会池中雇员上限	
    const int GUILD_TOP_SUCCESS = 155; //工会置顶成功
    const int GUILD_NAME_EXIST = 156;// 工会名字已经存在	
    const int GUILD_SET_SUCCESS = 157;// 修改公会成功	
    const int GUILD_VICE_CHAIRMAN_MAX = 158;// 副会长到上限	
    const int GUILD_CHAIRMAN_UP_1 = 159;//被转让为会长
    const int GUILD_CHAIRMAN_UP_2 = 160;//升为副会长
    const int OIL_SPACE_FULL = 161;// 石油空间满
    const int EXPLOIT_SPACE_FULL = 162; // 加工空间满
    const int GUILD_NOT_UP_COMMON = 163;// 成员没有该资历
    const int CAMELWIN = 164;		//	骆驼中奖

    const int MAX_BUY_TIME = 165;		//	购买次数到上限
    const int CANNOT_ENTER_AMUSE = 166;		//	不能进入该游乐园

    const int STAMP_MERGE_SUCCESS = 167; // 印花合成成功
    const int AMUSE_ADD_TIMES = 168;		//	购买次数成功

    const int STAMP_TYPE_ERR = 169;		//	印花类型不匹配不能合成

    const int CONSUME_DEAL_CARD = 170;		//	交易CD卡消耗
    const int CONSUME_PRICE_CARD = 171;		//	刷新价格CD卡消耗

    const int BASE_CANNOT_RENT = 172;		//	主城不能借雇员
    const int ELITE_CANNOT_RENT = 173;		//	精英雇员不能借

    const int SETTLE_ERROR = 174;		//	普通雇员不能放入基地内

    const int SSEMP_CANNOT_CHANGE = 175;		//	SS级雇员属性不能改变
    const int FRIEMP_CANNOT_CHANGE = 176;		//	借来的雇员属性不能改变

    const int EMP_SINGLEATTR_MAX = 177;		//	雇员单项属性达到上限
    const int EMP_TOTALATTR_MAX = 178;		//	雇员总属性值达到上限

    const int NOT_OBSTACLE = 179;		//	建筑不是障碍物类型
    const int PURCHASE_SUCESS = 180;		//	购买成功

    const int CONSTRUCT_LIMIT = 181;		//	建造或升级的建筑数量不能超过上限

    /// <summary>
    /// The last branch of the chain handles this code, which both sets a tip and opens the recharge
    /// dialog through Lua.
    /// </summary>
    const int RECHARGE_SUCCESS = 200;		//	充值成功

    /// <summary>
    /// Nothing here uses an instance; the constructor is empty and every handler is called
    /// statically.
    /// </summary>
    public NetMessage()
    {
    }

    //--------------------JSON-S2C-T------------------------//



    //收到服务器信息
    public static void S2C_TipScode(Dictionary<string, object> result)
    {


        // Both keys must be present, and int_code must be boxed as exactly an int. A missing key
        // throws KeyNotFoundException, and unboxing a boxed long or double to int throws
        // InvalidCastException.
        string str_Name = (string)result["str_data"];
        int int_Code = (int)result["int_code"];

        // Encodes the text with the platform default encoding and reads the bytes back as UTF-8.
        // Where the default already is UTF-8, the string comes back unchanged. A null str_data
        // throws here, since GetBytes rejects null.
        byte[] encodedBytes = System.Text.Encoding.Default.GetBytes(str_Name);
        str_Name = System.Text.Encoding.UTF8.GetString(encodedBytes);

        // Each branch does one of three things: overwrites the text with a fixed message, builds a
        // message around the server text, or leaves it as is. FRIEND_DEl_SUCCESS has an empty
        // branch, so its server text passes through untouched. The codes are distinct, so the
        // order of the branches does not change the result.
        if (int_Code == GOLD_NOT_ENOUGH)
        {
            str_Name = "金币不足";
        }else if (int_Code == DOLLAR_NOT_ENOUGH)
        {
            str_Name = "美金不足";
        }
        else if (int_Code == FRIENDCOIN_NOT_ENOUGH)
        {
            str_Name = "好友币不足";
        }
        else if (int_Code == DEVOTE_NOT_ENOUGH)
        {
            str_Name = "贡献度不足";
        }
        else if (int_Code == STAMP_NOT_ENOUGH)
        {
            str_Name = "印花不足";
        }
        else if (int_Code == STATE_NOT_MATCH)
        {
            str_Name = "状态不匹配";
        }
        else if (int_Code == NO_SCENE)
        {
            str_Name = "场景不存在";
        }
        else if (int_Code == NO_BUILDING)
        {
            str_Name = "建筑不存在";
        }
        else if (int_Code == MAX_BUILDING)
        {
            str_Name = "建筑已达上限";
        }
        else if (int_Code == SITE_LIMIT)
        {
            str_Name = "场地限制";
        }
        else if (int_Code == MAX_LEVEL)
        {
            str_Name = "最高级";
        }
        else if (int_Code == OVER_BASE)
        {
            str_Name = "等级高于基地";
        }
        else if (int_Code == CMD_ILLEGAL)
        {
            str_Name = "操作违法";
        }
        else if (int_Code == CAN_NOT_SELL)
        {
            str_Name = "不可售卖";
        }
        else if (int_Code == GRID_UNOPEN)
        {
            str_Name = "格子未解锁";
        }
        else if (int_Code == GRID_OCCUPY)
        {
            str_Name = "格子已占用";
        }
        else if (int_Code == NO_CONFIG)
        {
            str_Name = "配置不存在";
        }
        else if (int_Code == WORKER_WORKING)
        {
            str_Name = "雇员已入驻";
        }
        else if (int_Code == NO_WORKER)
        {
            str_Name = "雇员不存在";
        }
        else if (int_Code == COND_INCONFORMITY)
        {
            str_Name = "条件不符合";
        }
        else if (int_Code == FRIEND_EXIST)
        {
            str_Name = "已经是好友了";
        }
        else if (int_Code == FRIEND_NO_FRIEND)
        {
            str_Name = "不是好友";
        }
        else if (int_Code == FRIEND_MAX)
        {
            str_Name = "达到好友上限";
        }
        else if (int_Code == FRIEND_MAX_GIVE)
        {
            str_Name = "达到赠送上限";
        }
        else if (int_Code == FRIEND_MAX_BEGIVE)
        {
            str_Name = "达到领取上限";
        }
        else if (int_Code == FRIEND_MAX_RENT_NUM)
        {
            str_Name = "达到租借次数到上限";
        }
        else if (int_Code == FRIEND_MAX_RENT_CD)
        {
            str_Name = "达到租借CD中";
        }
        else if (int_Code == FRIEND_MAX_RENT_WORK)
        {
            str_Name = "工作中的员工不能借";
        }
        else if (int_Code == FRIEND_MAX_RENT_LV)
        {
            str_Name = "不符合对方的等级";
        }
        else if (int_Code == FRIEND_MAX_RENT_EXIST)
        {
            str_Name = "没有这个员工";
        }
        else if (int_Code == FRIEND_MAX_RENT_FIRE)
        {
            str_Name = "解除员工成功";

            // Besides setting the tip, this code calls CMainPersonDlg.FireEmployee, which runs
            // before the tip is shown at the end of the method.
            CMainPersonDlg.FireEmployee();
        }
        else if (int_Code == FRIEND_GIVE_EXIST)
        {
            str_Name = "已送过";
        }
        else if (int_Code == FRIEND_ADD_SUCCESS)
        {
            // Here the server text carries a name, so the fixed suffix is appended to it rather
            // than replacing it.
            str_Name = str_Name + "已添加你为好友";
        }
        else if (int_Code == FRIEND_DEl_SUCCESS)
        {
        }
        else if (int_Code == FRIEND_APPLY_SUCCESS)
        {
            str_Name = "成功发送好友申请";
        }
        else if (int_Code == FRIEND_RENT_LOSE)
        {
            str_Name = "该消息已失效";
        }
        else if (int_Code == FRIEND_RENT_Come_Back)
        {
            // Puts the server text into the slot of the format string. For example, a server text
            // of "A" yields the returned-employee sentence with A in the {0} position.
            str_Name = string.Format("借出的员工{0}回归了", str_Name);
        }
        else if (int_Code == FRIEND_RENT_OK)
        {
            // Looks up the player's employees at the grade stored in NetFriend.g_EmployeeGrade,
            // which must be set before this reply arrives. If any match, the hire list dialog
            // opens with NetFriend's chat id, chat text and grade, and the server's own text is
            // still shown as a tip if it is non-empty. With no match, a fixed message replaces it.
            List<EmployeData>  gradeEmployees = Employee.Instance().GetGrade(NetFriend.g_EmployeeGrade);
            if (gradeEmployees.Count > 0)
            {
                CPersonCardLstDlg.SetShow(true);
                CPersonCardLstDlg.g_Instance.SetType(CPersonCardLstDlg.HireLst, NetFriend.g_ChatId, NetFriend.g_ChatStr, NetFriend.g_EmployeeGrade);
            }
            else
            {
                str_Name = "没有符合的雇员";
            }

        }
        else if (int_Code == FRIEND_RENT_ERROR)
        {
            // Shares its message with FRIEND_RENT_LOSE; both codes show the same text.
            str_Name = "该消息已失效";
        }
        else if (int_Code == EVENT_ADD_1 || int_Code == EVENT_ADD_2 || int_Code == EVENT_ADD_3)
        {
            // str_data must hold a decimal integer here, since int.Parse throws FormatException
            // otherwise. The code itself (135, 136 or 137) is passed on as the event id. The early
            // return skips the tip entirely, so these codes never reach CTipsManager.
            int outid = int.Parse(str_Name);
            PushEventWarning(outid, int_Code);
            return;
        }
        else if (int_Code == GET_GIFT)
        {
            str_Name = "有礼包可以领取";
        }
        else if (int_Code == FRIEND_NOONE)
        {
            str_Name = "你还没有好友，请先加好友";
        }
            
            
        else if (int_Code == GUILD_EXIST)
        {
            str_Name = "已经在公会中";
        }
        else if (int_Code == GUILD_NO)
        {
            str_Name = "你没有公会";
        }
        else if (int_Code == GUILD_NOT_APPLY)
        {
            str_Name = "没有可申请的公会";
        }
        else if (int_Code == GUILD_EXIST_APPLY)
        {
            str_Name = "已经在申请列表中";
        }
        else if (int_Code == GUILD_NOT_FIND)
        {
            str_Name = "没此公会";
        }
        else if (int_Code == GUILD_NOT_FIND_APPLY)
        {
            str_Name = "没在公会申请列表中";
        }
        else if (int_Code == GUILD_MEMBER_Permission)
        {
            str_Name = "没有此权限";
        }
        else if (int_Code == GUILD_APPLY_SUCCESS)
        {
            str_Name = "申请成功";
        }
        else if (int_Code == GUILD_CREATE_SUCCESS)
        {
            str_Name = "创建成功";
        }
        else if (int_Code == GUILD_MEMBER_MAX)
        {
            str_Name = "成员到上限";
        }
        else if (int_Code == GUILD_MEMBER_NOT)
        {
            str_Name = "不是此公会成员";
        }
        else if (int_Code == GUILD_DEVOTE_MAX)
        {
            str_Name = "进贡次数到上限";
        }
        else if (int_Code == GUILD_EMP_EXIST)
        {
            str_Name = "已经有雇员到池中了";
        }
        else if (int_Code == GUILD_EMP_MAX)
        {
            str_Name = "公会次数到上限";
        }
        else if (int_Code == GUILD_TOP_SUCCESS)
        {
            str_Name = "置顶成功";
        }
        else if (int_Code == GUILD_NAME_EXIST)
        {
            str_Name = "公会名字重复";
        }
        else if (int_Code == GUILD_SET_SUCCESS)
        {
            str_Name = "公会信息修改成功";
        }
        else if (int_Code == GUILD_VICE_CHAIRMAN_MAX)
        {
            str_Name = "副会长到上限";
        }
        else if (int_Code == GUILD_CHAIRMAN_UP_1)
        {
            // As with the friend-add code, the server text is a name, and the fixed suffix is
            // appended to it.
            str_Name = str_Name + "升为会长";
        }
        else if (int_Code == GUILD_CHAIRMAN_UP_2)
        {
            // Same pattern as above, with the vice-chairman suffix appended to the server name.
            str_Name = str_Name + "升为副会长";
        }
        else if (int_Code == GUILD_NOT_UP_COMMON)
        {
            str_Name = "成员没有该资历";
        }
        else if (int_Code == OIL_SPACE_FULL)
        {
            str_Name = "空间已满";
        }
        else if (int_Code == EXPLOIT_SPACE_FULL)
        {
            str_Name = "开采空间已满";
        }
        else if (int_Code == CAMELWIN)
        {
            str_Name = "您压的骆驼中奖了";
        }
        else if (int_Code == MAX_BUY_TIME)
        {
            str_Name = "购买次数达到上限";
        }
        else if (int_Code == CANNOT_ENTER_AMUSE)
        {
            str_Name = "不能进入该游乐园";
        }
        else if (int_Code == STAMP_MERGE_SUCCESS)
        {
            str_Name = "印花合成成功";
            // The tip text is set first, but this Lua callback runs before the tip is shown at the
            // end of the method.
            StampMergeSuccess();
        }
        else if (int_Code == AMUSE_ADD_TIMES)
        {
            str_Name = "购买次数成功";
            // Notifies Lua right away; the tip follows once the chain ends.
            AmuseAddTimes();
        }
        else if (int_Code == STAMP_TYPE_ERR)
        {
            str_Name = " 印花类型不能相同";
        }
        else if (int_Code == CONSUME_DEAL_CARD)
        {
            str_Name = "已消耗一张刷新交易CD卡";
        }
        else if (int_Code == CONSUME_PRICE_CARD)
        {
            str_Name = "已消耗一张刷新价格CD卡";
        }
        else if (int_Code == BASE_CANNOT_RENT)
        {
            str_Name = "主城不能借雇员";
        }
        else if (int_Code == ELITE_CANNOT_RENT)

        {
            str_Name = "精英雇员不能借";
        }
        else if (int_Code == SETTLE_ERROR)

        {
            str_Name = "普通雇员不能放入基地";
        }
        else if (int_Code == SSEMP_CANNOT_CHANGE)

        {
            str_Name = "SS级雇员属性不可变";
        }
        else if (int_Code == FRIEMP_CANNOT_CHANGE)

        {
            str_Name = "借来的雇员属性不可变";
        }
        else if (int_Code == EMP_SINGLEATTR_MAX)
        {
            str_Name = "雇员单项属性达到上限";
        }
        else if (int_Code == EMP_TOTALATTR_MAX)
        {
                    
            str_Name = "雇员总属性值达到上限";
        }
        else if (int_Code == NOT_OBSTACLE)
        {
            str_Name = "建筑不是障碍物类型";
        }
        else if (int_Code == PURCHASE_SUCESS)
        {
            str_Name = "购买成功";
        }
        else if (int_Code == CONSTRUCT_LIMIT)
        {
            str_Name = "建造或升级的建筑数量不能超过上限";
        }
        else if (int_Code == RECHARGE_SUCCESS)
        {
            str_Name = "充值成功";
            // Opens the recharge dialog through Lua before the success tip is shown.
            RechargeSuccess();
        }



		
	    // Only a non-empty message reaches CTipsManager, and the code goes along with it. An empty
	    // server text under a code with no fixed message produces no tip.
	    if (str_Name != string.Empty )
        {
            CTipsManager.S2C_Tips(int_Code, str_Name);
        }
         
    }


     /// <summary>
     /// Calls the global Lua function amuseAddTimes with no arguments. The Lua scripts must define
     /// that global before the matching code arrives.
     /// </summary>
     static void AmuseAddTimes()
    {
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction amuseAddTimes = luaenv.Global.Get<LuaFunction>("amuseAddTimes");
        amuseAddTimes.Call();
    }


    /// <summary>
    /// Calls the global Lua function stampMergeSuccess with no arguments, on the same Lua
    /// environment the other helpers use.
    /// </summary>
    static void StampMergeSuccess()
    {
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction stampMergeSuccess = luaenv.Global.Get<LuaFunction>("stampMergeSuccess");
        stampMergeSuccess.Call();
    }

    /// <summary>
    /// Calls the global Lua function showRechargeDlg with the single argument true.
    /// </summary>
    static void RechargeSuccess()
    {
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction showRechargeDlg = luaenv.Global.Get<LuaFunction>("showRechargeDlg");
        showRechargeDlg.Call(true);
    }

     

    /// <summary>
    /// Packs the object id and event code into a dictionary keyed int_oid and int_eventid, the same
    /// int_ key style used by server messages. It then passes the dictionary to the global Lua
    /// function s2cAddEvent. The method is public, so any id and code pair can be pushed. From
    /// S2C_TipScode, eventid is always 135, 136 or 137.
    /// </summary>
    public static void PushEventWarning(int oid, int eventid)
    {
        LuaEnv luaenv = CGame.Instance().luaenv;
        LuaFunction addEvent = luaenv.Global.Get<LuaFunction>("s2cAddEvent");
        Dictionary<string, object> eventInfo = new Dictionary<string, object>();
        eventInfo["int_oid"] = oid;
        eventInfo["int_eventid"] = eventid;
        addEvent.Call(eventInfo);
    }

}

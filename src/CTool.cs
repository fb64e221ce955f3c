/*
 * Static helpers, marked for Lua access by XLua's LuaCallCSharp attribute, that start a login,
 * format durations and coin amounts as strings, show digit sprites across a row of images, wire
 * click callbacks onto UI objects and flatten nested Lua tables. The three duration formatters
 * split seconds into days, hours, minutes and remaining seconds the same way, then differ only in
 * how they print the parts. The one piece of shared state is callFunc: ClickCallBack sets it,
 * RemoveClickCallBack clears it and CallLuaFunc invokes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using XLua;
using System;
using UnityEngine.EventSystems;
using SimpleJson;
using GameCore;
using CMessageCore;
using DG.Tweening;

#region NoLua_Class

#endregion

#region Lua_Class
[LuaCallCSharp]
public class CTool
{

    /// <summary>
    /// Holds only the callback from the latest ClickCallBack; an earlier one is replaced, not kept.
    /// </summary>
    static System.Action callFunc = null;
    //客戶端起始時間
    public static float GetCurrentTime() {
       // Real seconds since startup, so Time.timeScale does not affect it.
       return Time.realtimeSinceStartup;
    }
    //连线测试
    public static bool DebugVersion()
    {
        return false;
    }

    [System.Serializable]
    public enum Layer {
        /// <summary>
        /// Bit masks for layers 11, 12 and 13; Layer_MapAndPlayer ORs the first two so one mask
        /// tests both.
        /// </summary>
        Layer_Map = (1 << 11),
        Layer_Player = (1 << 12),
        Layer_Item = (1 << 13),
        Layer_MapAndPlayer = (1 << 11) | (1 << 12),
    }

    public static void CheckPwd(string openId = "", string pwd = "")
    {
       
        
        // DebugVersion returns a constant false, so the else branch below is the one that runs.
        if (CTool.DebugVersion())
        {
            string name = SystemInfo.deviceUniqueIdentifier;
            GetTestUserName(ref name);
            NetLogin.C2S_FastLogin(name, "debug");
        }
        else {
            string name = SystemInfo.deviceUniqueIdentifier;
            GetTestUserName(ref name);
            // The name from the device id and testuser.json is replaced here, so the login sends
            // openId with pwd.
            name = openId;

            NetLogin.C2S_FastLogin(name, pwd);   
        }
    }
    public static void GetTestUserName(ref string name)
    {
        string file = "testuser.json";
       

        // Existence is checked under the persistent path with "Assets/" prefixed, while LoadJson
        // gets the bare file name.
        if (System.IO.File.Exists(ResourceManager.Instance().getPersistentPath("Assets/" + file)))
        {
            JsonObject j = CPackage.LoadJson(file);
            // If "data" is empty or the file is absent, name keeps the value the caller passed in.
            if (j != null && !j["data"].ToString().Equals(string.Empty)) {
                name = j["data"].ToString();
            }
        }
        
    }
    /// <summary>
    /// Shows at most the two largest non-zero units, e.g. 3725 gives "1H 2M" and the 5 seconds are
    /// dropped; 3600 gives "1H " with a trailing space because the minute part is empty.
    /// </summary>
    public static string SecToString(int sec) {
        int s = sec;

        int d = s / 86400;
        if (d > 0) s -= d * 86400;

        int h = s / 3600;
        if (h > 0) s -= h * 3600;

        int m = s / 60;
        if (m > 0) s -= m * 60;

        if (d > 0)
            return d.ToString() + "D " + (h != 0 ? h.ToString() + "H" : string.Empty);

        if (h > 0)
            return h.ToString() + "H " + (m != 0 ? m.ToString() + "M" : string.Empty);

        if (m > 0)
            return m.ToString() + "M " + (s != 0 ? s.ToString() + "S" : string.Empty);

        return s.ToString() + "S";
    }

    public static string GetCoin(long val)
    {
        System.Text.StringBuilder  builder = new System.Text.StringBuilder();
        // Large values are cut by integer division to k, m or g units, e.g. 1234567890 passes the
        // 999999999 test, becomes 1234567 and prints as "1,234,567k" with the culture's group
        // separator.
        if (val > 99999999999999)
        {
            val = val / 1000000000;        
            string valStr = string.Format("{0:0,00}",val);
            builder.Append(valStr);
            builder.Append("g");
        }
        else if (val > 999999999999)
        {
            val = val / 1000000;
            string valStr = string.Format("{0:0,00}", val);      
            builder.Append(valStr);
            builder.Append("m");
        }
        else if (val > 999999999)
        {
            val = val / 1000;
            string valStr = string.Format("{0:0,00}", val);
            builder.Append(valStr);
            builder.Append("k");
        }
        else {
            string valStr = string.Format("{0:0,00}", val);
            builder.Append(valStr);
        }
        return builder.ToString();
    }

    /// <summary>
    /// 將秒數轉成顯示的時刻
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    public static string SecToTimeData(int sec,SecType secType = SecType.Hour) {


        // Days are always taken out first, so with the default Hour type 90000 gives "01:00:00";
        // units above secType are not folded into the ones shown.
        int s = sec;
        
        int day = s / 86400;
        if (day > 0) s -= day * 86400;

        int h = s / 3600;
        if (h > 0) s -= h * 3600;

        int m = s / 60;
        if (m > 0) s -= m * 60;

        string time = string.Empty;
        if (secType >= SecType.Day) time += (day > 0 ? (day >= 10 ? day.ToString() + ":" : "0" + day.ToString() + ":") : "00:");
        if (secType >= SecType.Hour) time += (h > 0 ? (h >= 10 ? h.ToString() + ":" : "0" + h.ToString() + ":") : "00:");
        if (secType >= SecType.Min) time += (m > 0 ? (m >= 10 ? m.ToString() + ":" : "0" + m.ToString() + ":") : "00:");
        // Each shown unit is padded to two digits, e.g. 3725 with SecType.Hour gives "01:02:05".
        time += (s > 0 ? (s >= 10 ? s.ToString() : "0" + s.ToString()) : "00");

        return time;
    }
    /// <summary>
    /// 把sec換成string的數字
    /// </summary>
    /// <param name="sec">sec</param>
    /// <param name="key">key</param>
    /// <param name="fillZero">補零</param>
    /// <returns></returns>
    public static string SecToNumStr(int sec,string key= "D-H-M-S",bool fillZero = false, SecType secType = SecType.Day)
    {
        int s = sec;
        
        int d = s / 86400;
        if (d > 0) s -= d * 86400;

        int h = s / 3600;
        if (h > 0) s -= h * 3600;

        int m = s / 60;
        if (m > 0) s -= m * 60;

        // keyArr needs at least as many parts as the units secType prints (three for Min and
        // above); a fourth part is optional and labels seconds.
        string[] keyArr = key.Split('-');

        

        string result = string.Empty;
        if(secType >= SecType.Day )
        {
            string str;
            // Zero units are left out unless fillZero is set, e.g. 3725 with the default key gives
            // "1H2M5S" and with fillZero gives "00D01H02M05S".
            if (CheckZeroVal(d, fillZero, out str))
            {
                result += str + keyArr[0];
            }
            else if (fillZero) result += "00" + keyArr[0];
        }
        if(secType >= SecType.Hour)
        {
            string str;
            if (CheckZeroVal(h, fillZero, out str))
            {
                result += str + keyArr[1];
            }
            else if (fillZero) result += "00" + keyArr[1];
        }
        if (secType >= SecType.Min)
        {
            string str;
            if (CheckZeroVal(m, fillZero, out str))
            {
                result += str + keyArr[2];
            }
            else if (fillZero) result += "00" + keyArr[2];
        }
        {
            string str;
            if (CheckZeroVal(s, fillZero, out str))
            {
                result += str;
                if(keyArr.Length >= 4)
                {
                    result += keyArr[3];
                }
                
            }else if(fillZero)
            {
                result += "00";
                if (keyArr.Length >= 4)
                {
                    result += keyArr[3];
                }
            }
        }

        // Zero seconds without fillZero leaves the string empty, so it falls back to "0" plus the
        // seconds label, e.g. "0S".
        if(result == string.Empty && keyArr.Length >= 4)
        { 
            result += "0" + keyArr[3];
        }

        return result;
    }

    /// <summary>
    /// Returns true only for a positive value, and then str holds its text, padded to two digits
    /// when fillZero is set.
    /// </summary>
    static bool CheckZeroVal(int val, bool fillZero,out string str)
    {
        str = string.Empty;
        string fillVal = string.Empty;
        if (val > 0)
        {
            if (fillZero)
            {
                fillVal = GetFillZeroVal(val);
                
            }
            else fillVal = val.ToString();
            str += fillVal;
            return true;
        }
        return false;
    }

    static string GetFillZeroVal(int val) {
        string result = val.ToString();
        if (val < 10) result = "0"+result;
        return result;
    }

    [System.Serializable]
    public enum SecType
    {
        /// <summary>
        /// The formatters compare these with &gt;=, so Sec &lt; Min &lt; Hour &lt; Day must stay in
        /// ascending order.
        /// </summary>
        Sec = 0,
        Min = 1,
        Hour = 2,
        Day = 3,
        

    }

    /// <summary>
    /// do num sort
    /// </summary>
    [System.Serializable]
    public enum NumSort
    {
        Left = 0,
        Middle =1,
        Right =2,
    }

    /// <summary>
    /// 設置圖片
    /// </summary>
    /// <param name="numstr">要設置的號碼</param>
    /// <param name="imgLst">數字範圍沒有就隱藏</param>
    /// <param name="itype">水平排列方式</param>
    public static void SetNumImg(string numstr,List<CImageAsset> imgLst, bool removeZero = false, NumSort itype = NumSort.Left) {
        char[] numArr = numstr.ToCharArray();
        int numLen = numArr.Length;

        int start = 0;

        switch (itype)
        {
            case NumSort.Left:
                break;
            case NumSort.Middle:
                // The division is integer division before the float cast, so Ceil has no effect;
                // e.g. 5 images and "12" give mid 2, mid2 1, start 1, so images 1 and 2 are shown.
                int mid = int.Parse(Mathf.Ceil((float)(imgLst.Count / 2)).ToString());
				int mid2 = int.Parse (Mathf.Ceil ((float)(numLen / 2)).ToString ());
				start = mid- mid2;
                break;
            case NumSort.Right:
                // Right-aligns the digits, e.g. 5 images and "123" give start 2.
                start = imgLst.Count - numLen;
                break;
        }



        int end = start + numLen - 1;
        int count = 0;
        CImageAsset img;
        for (int i = 0; i < imgLst.Count; i++)
        {
            img = imgLst[i];
            // Images outside start..end are hidden, and when removeZero is set a lone "0" hides
            // every image.
            if (i < start || i > end || (numLen == 1 && numArr[0].Equals('0') && removeZero))
            {
                imgLst[i].gameObject.SetActive(false);
                continue;
            }

            // count walks the digits apart from i, so digit 0 goes into image start; the digit
            // character is passed as the image key.
            imgLst[i].UpdateImage(numArr[count].ToString());
            imgLst[i].gameObject.SetActive(true);
            imgLst[i].m_Img.SetNativeSize();
            count++;

        }
    }

    public static string GetMyCoin() {
        // Returns "0" when the world or the local player's data is not yet set.
        if (CWorld.g_instance == null || CWorld.g_instance.g_MyPlayerData == null)
        {
            return "0";
        }
        else {
            return GetCoin(CWorld.g_instance.g_MyPlayerData.g_Dollar.m_Value);
        }
    }

    /// <summary>
    /// simulate a click on the button
    /// </summary>
    public static void AutoClicked(Button button)
    {        
        // Sends a pointer click through the event system to the button's handlers, as a real click
        // on it would.
        ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    private void callBack(bool flag, System.Action call)
    {
    }

    public static void ClickCallBack(GameObject obj, System.Action call)
    {
        callFunc = call;
        //有tyoe來判斷
        if (obj.GetComponent<Toggle>() != null)
        {
            // A Toggle fires on every value change, on and off alike; each call adds one more
            // listener and does not replace the old ones.
            obj.GetComponent<Toggle>().onValueChanged.AddListener((bool value) => { call.Invoke(); } );
        }
        else
        {
            // With no Toggle, the object must have a Button.
            obj.GetComponent<Button>().onClick.AddListener(() => call.Invoke());
        }
            
    }
    /// <summary>
    /// 移除lua點選事件
    /// </summary>
    /// <param name="obj"></param>
    public static void RemoveClickCallBack(GameObject obj)
    {
        callFunc = null;
        if (obj.GetComponent<Toggle>() != null)
        {
            // Removes every listener on the Toggle or Button, including ones that were not added
            // through ClickCallBack.
            obj.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        }
        else
        {
            obj.GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }

    public static void CallLuaFunc()
    {
        if (callFunc != null)
        {
            callFunc();
        }
    }

    public static Transform FindChild(Transform trans, string child)
    {
        return trans.Find(child);
    }

    public static void SetUIMax(RectTransform rt)
    {
        // Zero offsets make the rect's edges match its anchor rectangle.
        rt.offsetMax = new Vector2(0, 0);
        rt.offsetMin = new Vector2(0, 0);
    }

    public static object[] LuaTableToObjArr(LuaTable table)
    {
        object[] objArr = new object[table.Length];

        // Lua arrays start at 1, so index i goes to slot i - 1; each element must be a table, and
        // it becomes its own object[], e.g. {{1,"a"},{2}} gives [[1,"a"],[2]].
        for (int i = 1; i <= table.Length; i++)
        {
            LuaTable objTbl = table.Get<int, LuaTable>(i);
            object[] objs = new object[objTbl.Length];
            for (int j = 1; j <= objTbl.Length; j++)
            {
                objs[j-1] = objTbl.Get<int, object>(j);
            }
            objArr[i - 1] = objs;
        }
        return objArr;
    }
}
#endregion

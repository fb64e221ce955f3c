/*
 * Controls the header panel shown while visiting another player's town. It titles the panel with
 * the owner's name followed by the map entry's name. Button 202 jumps back to the player's own
 * main city, and button 203 calls the Lua global showCarnieDlg.
 */
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using DG.Tweening;
using XLua;
using UnityEngine.UI;

public class CFriendMainDlg : MonoBehaviour
{
    public Text m_OilNameTxt;
    public GameObject m_Info;

    public void InitTownBaseData(int tid, string name)
    {
        MapData mpData = MapDatabase.GetData(tid);
        m_OilNameTxt.text = name + "的" + mpData.g_Name;
    }

    public void InitAll()
    {
        m_Info.SetActive(true);
    }

    public void DeleteAll()
    {
        m_Info.SetActive(false);
    }

    public void OnMessage(int msgid)
    {
        if(msgid == 202)//回家
        {
            CWorld.g_instance.JumpMainCity(true);
            return;
        }
        if (msgid == 203)//嘉年华
        {
            LuaEnv luaenv = CGame.Instance().luaenv;
            LuaFunction func = luaenv.Global.Get<LuaFunction>("showCarnieDlg");
            func.Call();
            return;
        }
    }
}

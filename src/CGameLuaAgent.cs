/*
 * Forwards building events from the shared event manager to Lua functions in CGame's environment.
 * It registers as a listener in Start and removes itself in OnDestroy, and onState acts only on
 * events of type Xlua. Most states end in a call to the Lua s2cbuildAttrChange global with a
 * dictionary of town id, building id, attribute name and value. ChangeOil and BuildEditorState
 * call their own Lua functions and return early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[XLua.LuaCallCSharp]
public class CGameLuaAgent : MonoBehaviour,IEventListener
{

    // Use this for initialization
    void Start () {
        CSingleton<CEventMessageManager>.Instance.AddListener(this);
    }

    // Update is called once per frame
    void Update () {
    }

    void OnDestroy()
    {
        CSingleton<CEventMessageManager>.Instance.RemoveListener(this);

    }

    /// <summary>
    /// Every state except ChangeOil reads objects[0] and objects[1] as boxed ints, the building id
    /// and the value. A value boxed as any other type throws on unboxing. States not listed are
    /// forwarded with the attribute "process".
    /// </summary>
    public void onState(GEventType type, GEventTypeState state, params object[] objects)
    {
        if (type != GEventType.Xlua)
            return;

        String attrstring = "process";
        LuaEnv env=CGame.Instance().luaenv;
        int buildingId = 0;
        int iVal=0;
        // Stores the electricity flag on the building. Buildings that need electricity stop here,
        // and the rest are forwarded as "conn".
        if (state== GEventTypeState.BuildConnInf)
        {
            attrstring = "conn";
            buildingId = (int)objects[0];
            iVal = (int)objects[1];
            CBuilding building= CGround.g_Instance.GetBuildingByID(buildingId);
            building.m_ElectricityState = (iVal==0)?false:true;
            if (building.IsNeedElectricity() == true) return;
        }
        else if(state== GEventTypeState.ChangeOil)
        {
            LuaFunction fun = env.Global.Get<LuaFunction>("ChangeOil");
            fun.Call();
            return;
        }
        else if (state == GEventTypeState.BuildStaff)
        {
            attrstring = "employeeId";
          
        }else if (state == GEventTypeState.BuildEditorState)
        {
            LuaFunction fun = env.Global.Get<LuaFunction>("BuildingChangeEditorState");
            buildingId = (int)objects[0];
            iVal = (int)objects[1];
            fun.Call(buildingId, iVal);
            return;
        }
        else if (state == GEventTypeState.BuildProcessInf)
        {
            buildingId = (int)objects[0];
            iVal = (int)objects[1];
            // Values 2 and 3 add the building state in Lua, and any other value removes it. In
            // both cases the event is then forwarded as "process".
            if(iVal==2||iVal==3)
            {
                LuaFunction fun = env.Global.Get<LuaFunction>("AddBuildingState");
                fun.Call(buildingId, CTown.instance.TownID);
            }
            else
            {
                LuaFunction fun = env.Global.Get<LuaFunction>("RemoveBuildingState");
                fun.Call(buildingId, CTown.instance.TownID);
            }
        }

        int sceneID = CTown.instance.TownID;
        buildingId = (int)objects[0];
        iVal = (int)objects[1];
        LuaFunction func = env.Global.Get<LuaFunction>("s2cbuildAttrChange");
        Dictionary<string, object> inf = new Dictionary<string, object>();
        inf["int_oid"] = sceneID;
        inf["int_bid"] = buildingId;
        inf["str_attr"] = attrstring;
        inf["int_val"] = iVal;
        func.Call(inf);
    }
    /// <summary>
    /// Sent with type Building, which onState in this class ignores because it accepts only Xlua.
    /// </summary>
    public static void notifyBuildInf(int sceneId,int buildingId)
    {
        CSingleton<CEventMessageManager>.Instance.Notify(GEventType.Building, GEventTypeState.BuildConnInf, new object[] { sceneId, buildingId });
    }
}

/*
 * Static table from message id to handler delegate; the CSharpCallLua attribute lets the delegate
 * be a Lua function. AddcallFunc adds or replaces an entry, and callFun looks up the id under
 * "int_protoidx" and invokes that handler. A null message is ignored, and an id with no handler
 * throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using XLua;





//客户端收到协议，处理方法中转

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class S2CMethodHandler
{

	public S2CMethodHandler() 
	{
    }

    public static Dictionary< int, ProHandle> s_NetFun=new Dictionary<int, ProHandle>();

   [XLua.CSharpCallLua]
    public  delegate void ProHandle(Dictionary<string, object> value);
   

    public static void callFun(Dictionary<string,object> paramValues)
    {
        if (paramValues ==null)
        {
            return ;
        }

        ProHandle handle = s_NetFun[int.Parse(paramValues["int_protoidx"].ToString())];
        handle(paramValues);
    }


    public static void AddcallFunc(int key, ProHandle handle)
    {
        if (!(s_NetFun.ContainsKey(key)))
        {
            s_NetFun.Add(key, handle);
        }
        else
        {
            s_NetFun[key] = handle;
        }
    }

    public static void Release()
    {
        s_NetFun.Clear();
    }

}

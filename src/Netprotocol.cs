/*
 * Maps numeric server-to-client protocol ids to a class and method name pair, then resolves the
 * method name to its registered ProtocolObj. A lazily created shared instance holds both tables,
 * which callers fill through the getters.
 */
using UnityEngine;
using System.Collections.Generic;

//协议类，只接受长驻协议
public class Netprotocol 
{
	static Netprotocol g_Netprotocol = null;
	Dictionary<int, string[] > m_S2C_Inx;
	Dictionary<string, ProtocolObj > interfaceInfo;
	Dictionary<int, string> m_C2S_Idx;
	string[] m_Protoidx = new string[1];
	public Netprotocol()
	{
		Init();
	}
	
	/// <summary>
	/// Creates the shared instance on first call and returns that same one afterwards.
	/// </summary>
	public static Netprotocol Instance()
	{
		if (g_Netprotocol == null)
			g_Netprotocol = new Netprotocol();
		return g_Netprotocol;
	}
	
	/// <summary>
	/// Replaces both tables with empty ones, so calling it again drops every registered entry.
	/// </summary>
	public void Init()
	{
		m_Protoidx[0] = "int_protoidx";
		
		m_S2C_Inx = new Dictionary<int, string[] >();
		
		interfaceInfo = new Dictionary<string, ProtocolObj >();
		
	}
	
	public Dictionary<int, string[] > GetS2CProtocol()
	{
		return m_S2C_Inx;
	}

	public Dictionary<string, ProtocolObj > GetInterfaceInfo()
	{
		return interfaceInfo;
	}
	
	
	public object[] GetProObjDatas(string method)
	{
		if (!interfaceInfo.ContainsKey(method))
		{
			Utility.Log("方法不存在，在NetProtocol interfaceInfo 添加方法: " + method);
			return null;
		}
		return interfaceInfo[method].datas;
	}
	
	public ProtocolObj GetS2CObj(int id)
	{
		if (!m_S2C_Inx.ContainsKey(id))
		{
			Utility.Log("方法不存在，在NetProtocol m_S2C_Inx 添加方法" + id);
			return null;
		}

		string[] strparam = m_S2C_Inx[id];
		
		// An entry must be exactly {className, methodName}; for {"A","B"}, "B" is looked up.
		if (strparam.Length != 2)
		{
			Utility.Log("方法参数有误，检查NetProtocol m_S2C_Inx" + id);
			return null;
		}
		
		string method = strparam[1];
		if (!interfaceInfo.ContainsKey(method))
		{
			Utility.Log("方法不存在，在NetProtocol interfaceInfo 添加方法名: " + method);
			return null;
		}
		
		ProtocolObj po = interfaceInfo[method];
		// Sets both names from this id's entry before returning.
		po.methodName = method;
		po.className = strparam[0];
		return po;
	}
	
	
	
}

/*
 * Keeps two kinds of per-object hooks: attribute setters that SetAttr dispatches by name, and
 * change callbacks grouped first by property name and then by a caller-chosen key. Derived classes
 * register setters with InitAttrFun and call RunCall on a change, which fires that property's
 * normal callbacks and then its late ones. Release empties and nulls both callback tables, so it
 * must come after every other callback call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 数据基类
/// </summary>
public class CDataBase
{
    /// <summary>
    /// Receives the raw value given to SetAttr; the handler itself must cast it.
    /// </summary>
    protected delegate void AttrHandler(object value);

    /// <summary>
    /// Picks the table a callback lives in; values other than these two make AddCallBack and
    /// RemoveCallBack do nothing.
    /// </summary>
    public enum CALLTYPE
    {
        CallNormal = 1,
        CallLate = 2,
    }

	protected Dictionary<string, AttrHandler> m_AttrFun = new Dictionary<string,AttrHandler>();

    /// <summary>
    /// Property name to (key name to callback wrapper); the inner key lets one property hold
    /// several separate listeners.
    /// </summary>
    private Dictionary<string, Dictionary<string, CCBForGameObj>> m_ProCB = new Dictionary<string, Dictionary<string, CCBForGameObj>>();
    private Dictionary<string, Dictionary<string, CCBForGameObj>> m_ProLateCB = new Dictionary<string, Dictionary<string, CCBForGameObj>>();
    public CDataBase()
    { }
    /// <summary>
    /// 添加回调函数
    /// </summary>
    /// <param name="keyname">用于识别回调函数的唯一字符串</param>
    /// <param name="propName">属性的字符串命名，用于传入到基类并属性识别该值</param>
    /// <param name="func">要添加的回调函数</param>
    /// <param name="callType">回调函数触发的时机</param>
    public void AddCallBack(string keyname, string propName, CCBForGameObj.CallBackFunGB func, CALLTYPE callType)
    {
        //如果添加的函数是普通的回调函数
        if (callType == CALLTYPE.CallNormal)
        {
            //判断改属性名字是否已经保存在字典里面
            Dictionary<string, CCBForGameObj> hash;
            if (this.m_ProCB.ContainsKey(propName))
            {
                hash = this.m_ProCB[propName];
            }
            else
            {
                // Created on the first callback for this property and kept even after it is later
                // emptied.
                hash = new Dictionary<string, CCBForGameObj>();
                this.m_ProCB[propName] = hash;
            }
            // A repeated key name is ignored, so the first function stays; remove the key first to
            // replace it.
            if (hash.ContainsKey(keyname)) return;

            CCBForGameObj cb = new CCBForGameObj();
            cb.m_CallBack = func;
            hash[keyname] = cb;
        }
        else if(callType == CALLTYPE.CallLate)// 如果类型是后置型的
        {
            Dictionary<string, CCBForGameObj> hash;
            if (this.m_ProLateCB.ContainsKey(propName))
            {
                hash = this.m_ProLateCB[propName];
            }
            else
            {
                hash = new Dictionary<string, CCBForGameObj>();
                this.m_ProLateCB[propName] = hash;
            }
            if (hash.ContainsKey(keyname)) return;

            CCBForGameObj cb = new CCBForGameObj();
            cb.m_CallBack = func;
            hash[keyname] = cb;
        }
    }
    public void SetAttr(string attr, object value)
    {
        // A null name is silently ignored, but a name never registered through InitAttrFun makes
        // the dictionary indexer throw KeyNotFoundException.
        if (attr == null) return;

        //查找出该属性对应的处理函数，然后调用该函数
        AttrHandler fun = this.m_AttrFun[attr];
        fun(value);
    }


    public void RemoveCallBack(string keyname, string proname, CALLTYPE callType)
    {
        if (callType == CALLTYPE.CallNormal)
        {
            if (this.m_ProCB.ContainsKey(proname))
            {
                Dictionary<string, CCBForGameObj> hash = this.m_ProCB[proname];
                // Removing an absent key does nothing; the emptied inner table stays.
                hash.Remove(keyname);
            }
        }
        else if (callType == CALLTYPE.CallLate)
        {
            if (this.m_ProLateCB.ContainsKey(proname))
            {
                Dictionary<string, CCBForGameObj> hash = this.m_ProLateCB[proname];
                hash.Remove(keyname);
            }
        }
    }

    /// <summary>
    /// 释放回调相关工具
    /// </summary>
    public virtual void Release()
    {
        if (m_ProCB != null)
        {
            foreach (string key1 in this.m_ProCB.Keys)
            {
                if (this.m_ProCB.ContainsKey(key1))
                {
                    Dictionary<string, CCBForGameObj> table1 = this.m_ProCB[key1];
                    // Keys are copied to a list first because removing entries from a Dictionary
                    // while enumerating it throws InvalidOperationException.
                    foreach (string key2 in new List<string>(table1.Keys))
                    {
                        CCBForGameObj delObj = table1[key2];
                        table1.Remove(key2);
                        delObj.m_CallBack = null;
                    }
                    table1.Clear();
                }
            }
            this.m_ProCB.Clear();
        }
        // With both tables null afterwards, a later AddCallBack, RemoveCallBack or RunCall would
        // dereference null.
        m_ProCB = null;

        if (this.m_ProLateCB != null)
        {
            foreach (string key1 in this.m_ProLateCB.Keys)
            {
                if (this.m_ProLateCB.ContainsKey(key1))
                {
                    Dictionary<string, CCBForGameObj> table1 = this.m_ProLateCB[key1];
                    foreach (string key2 in new List<string>(table1.Keys))
                    {
                        CCBForGameObj delObj = table1[key2];
                        table1.Remove(key2);
                        delObj.m_CallBack = null;
                    }
                    table1.Clear();
                }
            }
            this.m_ProLateCB.Clear();
        }
        m_ProLateCB = null;

    }


    //注册属性对应的处理函数
	protected void InitAttrFun(string key, AttrHandler fun)
	{
		// Assigning through the indexer replaces any handler already registered under this key.
		this.m_AttrFun[key] = fun;
	}

    protected void RunCall(string proname, object oldValue, object newValue)
    {
        //首先调用回调函数,该接口更加的灵活
        Dictionary<string, CCBForGameObj> hash = null;

        //先调用立即执行的回调, 再调用后置的回调
        foreach (Dictionary<string, Dictionary<string, CCBForGameObj>> table in new[] { this.m_ProCB, this.m_ProLateCB })
        {
            // Missing or empty tables are skipped; within one table, callbacks run in dictionary
            // enumeration order, which is not guaranteed to be insertion order.
            if (table.TryGetValue(proname, out hash) && hash.Count > 0)
            {
                foreach (string key in hash.Keys)
                {
                    if (!hash.ContainsKey(key)) continue;
                    CCBForGameObj cb = hash[key];
                    cb.m_CallBack(oldValue, newValue);
                }
            }
        }
    }
}

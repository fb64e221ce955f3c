/*
 * Encodes outgoing messages and decodes incoming ones from protocol descriptions, which are nested
 * object arrays whose string entries begin with a three-letter type tag (str, int, lon, sht, byt,
 * cho, len) followed by the field name. Packex walks a description with ProcPackex and Lpackval,
 * writing into a scratch buffer, then prefixes a two-byte length. Upackex appends a received body
 * to a persistent read buffer, reads the int message id, looks up the description through
 * Netprotocol, and has Unpackex and Unpackval fill a dictionary keyed by the description strings.
 * A cho entry picks one alternative from the following array by a 1-based index, and a len entry
 * gives a repeat count for the following array. The unpackLimit and unpackFailed fields carry
 * per-message state between Upackex and the recursive Unpackex.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XLua;





class Procnetpack
{
    /// <summary>
    /// Kept across calls: Upackex writes each message into this buffer, and every exit path
    /// discards what belongs to that message.
    /// </summary>
    private ByteBuffer readBuff;
    /// <summary>
    /// Set per message to its byte length and used as the largest len count Unpackex accepts.
    /// </summary>
    private int unpackLimit;
    /// <summary>
    /// Set by Unpackex when a cho index or len count is out of range; each recursion level checks
    /// it and stops, and Upackex then drops the message.
    /// </summary>
    private bool unpackFailed;
    /// <summary>
    /// Encoded sizes in bytes, summed by Lpackval's callers to get the body length.
    /// </summary>
    private const int len_lon = 8;
    private const int len_int = 4;
    private const int len_sht = 2;
    private const int len_byt = 1;

    public Procnetpack()
    {
        readBuff = ByteBuffer.Allocate(1024);
    }
    /// <summary>
    /// protocol is a description array and pack the matching values; when either is null, the
    /// method logs and returns null.
    /// </summary>
    public byte[] Packex(object protocol,object pack)
    {
        if(null == protocol)
        {
            Utility.Log("找不到对应方法所需参数，NetProtocol请加入方法");
            return null;
        }
        if (null == pack)
        {
            Utility.Log("参数的值为空");
            return null;
        }

        // The body goes to a scratch buffer first because the header needs the total length, which
        // is known only after the walk.
        ByteBuffer data = ByteBuffer.Allocate(1024);
        int datalen = 0;
        datalen += ProcPackex(data,protocol, pack);
        //封包
		ByteBuffer buf = ByteBuffer.Allocate(datalen + 2);   // 2字节是包头长度
        buf.WritePackTop(datalen);
		buf.WriteBytes(data.ToArray());
		return buf.GetBytes();
    }
    /// <summary>
    /// Returns the number of bytes written. A single tag encodes pack as one value; otherwise
    /// protocol and pack are parallel arrays read by index. Null slots and nested arrays are
    /// skipped, because each nested array is consumed by the cho or len entry just before it.
    /// </summary>
    private  int ProcPackex(ByteBuffer buf,object protocol, object pack)
    {
        int datalen = 0;
        string stype;
        if (!typeof(System.Array).IsInstanceOfType(protocol))
        {
            // The first three characters are the type tag, so a description string shorter than
            // three characters throws ArgumentOutOfRangeException.
            stype = protocol.ToString().Substring(0, 3);
            datalen += Lpackval(buf,stype, pack);
            return datalen;
        }

        object[] parr = (object[])protocol;
        object[] valuelist = (object[])pack;
        for (int i = 0; i < parr.Length; i ++)
        {
            object val = valuelist[i];
            object proto = parr[i];

            if(null == val || null == proto)
                continue;

            if (typeof(System.Array).IsInstanceOfType(proto))
                continue;

            //验证各标识类型
            stype = proto.ToString().Substring(0, 3);
            //封len包，cho包
            datalen += Lpackval(buf,stype, val);
            //对cho类型进行序列化解析
            if (stype =="cho")
            {
                //判断   需要西列化那种类型
                // The index is 1-based, as Unpackex reads it.
                int choidx = System.Convert.ToInt32(valuelist[i]);
                // The array after a cho entry lists alternatives. A value of 2, for example,
                // selects subprotoarr[1], whose values come from valuelist[i+1], and i++ skips
                // that paired slot.
                object[] subprotoarr = (object[])parr[i + 1];
                object subproto = subprotoarr[choidx - 1];
                datalen += ProcPackex(buf,subproto, valuelist[i+1]);
                i++;
            }
            //对len类型进行序列化解析
            //如果循环次数为1，则直接用 string或是object[] 结构
            //如果循环次数>1，则用object[]数据结构,里面放string或是object[]
            else if (stype == "len")
            {
                // The array after a len entry describes one element, valuelist[i+1] holds the
                // elements and valuelist[i] holds the count. With several tags, each element is
                // encoded against the whole array; with one tag, against that tag alone, so
                // elements can be bare values.
                object[] len_list = (object[])parr[i + 1];
                object[] valuearr;
                // Lets callers pass int[] or uint[] and still index the elements as objects.
                ToObjArray(valuelist[i + 1], out valuearr);
                
                for (int j = 0; j < int.Parse(valuelist[i].ToString()); j++)
                {
                    object subvalue = valuearr[j];
                    if (len_list.Length > 1)
                    {
                        datalen += ProcPackex(buf,len_list, subvalue);
                    }
                    else
                    {
                        datalen += ProcPackex(buf,len_list[0], subvalue);
                    }
                }
                i++;
            }
        }

        return datalen;
    }

    /// <summary>
    /// Boxes int[] and uint[] element by element; any other value is cast straight to object[].
    /// uint values pass through int.Parse of their text, so anything above int.MaxValue throws
    /// OverflowException.
    /// </summary>
    static void ToObjArray(object list,out object[] result)
    {
        Type type=list.GetType();
        if (type.Name == "Int32[]")
        {
            result = new object[((int[])list).Length];
            for (int i = 0; i < ((int[])list).Length; i++)
            {
                result[i] = ((int[])list)[i];
            }
        }
        else if(type.Name=="UInt32[]")
        {
            result = new object[((uint[])list).Length];
            for (int i = 0; i < ((uint[])list).Length; i++)
            {
                result[i] = int.Parse(((uint[])list)[i].ToString());
            }
        }
        else
        {
            result = (object[])list;
        }
    }


    // 打包各类型　使用st_type结构中的LCH等类型
    int Lpackval(ByteBuffer buf,string stype, object value)
    {
        if (stype.Equals("str"))
        {
            buf.WriteString((string)value);
            return len_int + System.Text.Encoding.UTF8.GetByteCount((string)value);
        }
        else if (stype.Equals("int"))
        {
            int  i = System.Convert.ToInt32(value);
            buf.WriteInt(i);
            return len_int;
        }
        else if (stype.Equals("lon"))
        {
            Int64 i = System.Convert.ToInt64(value);
            buf.WriteLong(i);
            return len_lon;
        }
        else if (stype.Equals("sht"))
        {
            buf.WriteShort(System.Convert.ToInt16(value));
            return len_sht;
        }
        else if (stype.Equals("byt"))
        {
            buf.WriteByte(System.Convert.ToByte(value));
            return len_byt;
        }
        else if (stype.Equals("cho"))
        {
            //为了处理循环和cho包中index 对应会报错问题
            buf.WriteByte(System.BitConverter.GetBytes(System.Convert.ToInt32(value))[0]);
            return len_byt;
        }
        else if (stype.Equals("len"))
        {
            // The len count goes out as a 4-byte int, which Unpackval reads back with ReadInt.
            int  blen = System.Convert.ToInt32(value);
            buf.WriteInt(blen);
            return len_int;
        }
        else  {
            Utility.Log("找不到该类型  " + stype);
            return 0;
        }
    }




    //============================================= PROC UNPACK ===========================


    public Dictionary<string, object> Upackex(byte[] bytes)
    {
        // bytes is one message body with its two-byte length header already removed; the mark lets
        // a failed decode rewind to the body's start.
        readBuff.WriteBytes(bytes);
        readBuff.MarkReaderIndex();


        // The id is the first int of the body. It is also stored under "int_protoidx" so
        // S2CMethodHandler can find the handler.
        int messageID = readBuff.ReadInt();
        Utility.Log(string.Format("unpackex:{0}",messageID));
        //根据消息id查对应解析
        ProtocolObj protoObj = Netprotocol.Instance().GetS2CObj(messageID);
        if (protoObj == null)
        {
            Utility.Log("找不到收包对应id 请检查NetProtocol "+ messageID);
            // Rewinds to the mark, skips exactly this body's length and discards it, so an
            // undecodable message does not stay in the shared buffer.
            readBuff.ResetReaderIndex();
            readBuff.SetReaderIndex(readBuff.GetReaderIndex() + bytes.Length);
            readBuff.DiscardReadBytes();
            return null;
        }
        if (null == protoObj.datas || protoObj.datas.Length < 1)
        {
            Utility.Log("对应id没有数据 请检查NetProtocol"+ messageID);

            readBuff.ResetReaderIndex();
            readBuff.SetReaderIndex(readBuff.GetReaderIndex() + bytes.Length);
            readBuff.DiscardReadBytes();
            return null;
        }
        Dictionary<string, object> pack = new Dictionary<string, object>();
        pack["int_protoidx"] = messageID;
        // Bounds len counts for this message only; it is reset before every decode.
        unpackLimit = bytes.Length;
        unpackFailed = false;
        Unpackex(protoObj.datas, pack);
        if (unpackFailed)
        {
            Utility.Log("包数据长度或索引错误 " + messageID);
            readBuff.ResetReaderIndex();
            readBuff.SetReaderIndex(readBuff.GetReaderIndex() + bytes.Length);
            readBuff.DiscardReadBytes();
            return null;
        }
        readBuff.DiscardReadBytes();
        return pack;
    }




    /// <summary>
    /// Mirrors ProcPackex. A single tag is read and stored under its full description string; an
    /// array is walked tag by tag, skipping nested arrays and Lua tables because the preceding cho
    /// or len consumes them.
    /// </summary>
    private void Unpackex(object protocol, Dictionary<string, object> pack)
    {
        //对单个值进行读取，并反馈到Dictionary中去
        if (!typeof(System.Array).IsInstanceOfType(protocol))
        {
            string stype = protocol.ToString().Substring(0, 3);
            pack[protocol.ToString()] = Unpackval(stype);
            return;
        }
        //循环读取序列化协议
        object[] arr = (object[])protocol;
        for (int i = 0; i < arr.Length; i++)
        {
            if (unpackFailed)
                return;
            object proto = arr[i];
            //判断是否为空，该协议是否是单类型无结构，
            if (null == proto || typeof(System.Array).IsInstanceOfType(proto) || typeof(XLua.LuaTable) == proto.GetType())
                continue;
            
            string stype = proto.ToString().Substring(0, 3);
            //读取该协议的值
            object obj = Unpackval(stype);
            //以协议名为键反馈到Dictionary
            pack[proto.ToString()] = obj;
            //特殊情况->协议类型是cho包，则要对应去解析arr结构去取对应序列化协议，以proto.ToString()+"tab"为键反馈到Dictionary
            if (stype == "cho")
            {
                Dictionary<string, object> packsub = new Dictionary<string, object>();
                object[] subprotoarr = (object[])arr[i+1];
                object subproto;
                // The index must lie between 1 and the number of alternatives; with three
                // alternatives, 0 or 4 sets unpackFailed.
                if (null == obj || (int)obj < 1 || (int)obj > subprotoarr.Length)
                {
                    unpackFailed = true;
                    return;
                }
                // A string alternative decodes as a single tag, so packsub gets one entry, while
                // an array alternative gives one entry per field. The result is stored under the
                // cho description string plus "tab".
                if (typeof(string) == subprotoarr[(int)obj - 1].GetType())
                {
                    //为了处理单类型读取问题
                    subproto = subprotoarr[(int)obj - 1];
                }
                else
                {
                    subproto = (object[])subprotoarr[(int)obj - 1];
                }
                Unpackex(subproto, packsub);
                pack[proto.ToString()+"tab"] = packsub;
                //此协议为cho（选择协议） 基于物件进行后再次序列化解析，内部解析，进行跳过后一个序列化协议
                i++;
            }
            //特殊情况->协议类型是len包，则要对应去解析arr结构去取对应序列化协议，以proto.ToString()+"lst"为键反馈到Dictionary
            else if(stype == "len")
            {
                //创建arr数组将反序列化出来的数据反馈到数组当中
                if (null == obj || (int)obj < 0 || (int)obj > unpackLimit)
                {
                    unpackFailed = true;
                    return;
                }
                // Reached only when the count lies between 0 and unpackLimit, so a corrupt count
                // cannot size a huge array.
                object[] subarr = new object[(int)obj ];
                Dictionary<string, object> packsub;
                //存储序列化协议数据
               object[] subprotoarr = null;
                // The element description can arrive as a Lua table, whose 1-based entries are
                // copied into a 0-based array.
                if(typeof(XLua.LuaTable) == arr[i+1].GetType())
                {
                    XLua.LuaTable  luaTable = (XLua.LuaTable)arr[i+1];
                    subprotoarr = new object[luaTable.Length];
                    for (int n = 0; n < luaTable.Length; n++)
                    {
                        subprotoarr[n] = luaTable.Get<int,object>(n + 1);
                        Utility.Log(string.Format("lua table {0},value:{1}", n, subprotoarr[n]));
                    }
                }
                else
                {
                    subprotoarr = (object[])arr[i + 1];
                }
                //当解析协议存在时。进行序列化解析
                if(subprotoarr.Length > 0)
                {
                    //列表有几个值就进行几次序列化解析
                    for (int j = 0; j < (int)obj; j++)
                    {
                        // Each element gets its own dictionary, because Unpackex writes fields by
                        // key and would otherwise overwrite the previous element.
                        packsub = new Dictionary<string, object>();
                        //存储反序列化好的值
                        Unpackex(subprotoarr, packsub);
                        if (unpackFailed)
                            return;

                        //处理读取单类型时arr结构冲突问题
                        if (subprotoarr.Length == 1)
                        {
                            // With a single-tag element, the bare value is kept instead of a
                            // one-entry dictionary.
                            object keyobj = subprotoarr[0];
                            subarr[j] = packsub[keyobj.ToString()];
                        }
                        else
                        {
                            subarr[j] = packsub;
                        }
                        
                    }
                    //数组转换
                    object lst;
                    string type = "lst";
                    if (subprotoarr.Length == 1)
                    {
                        // The single tag picks the array type. An int element gives int[], for
                        // example, while multi-field elements stay an object[] of dictionaries.
                        type = subprotoarr[0].ToString().Substring(0, 3);
                    }
                    else
                    {
                        type = "lst";
                    }
                    ToTypeArray(subarr, type, out lst);
                    // The list is stored under the len description string plus "lst"; with an
                    // empty element description this key is never written.
                    pack[proto.ToString() + "lst"] = lst;
                }
            }
        }


    }

    /// <summary>
    /// Tags containing int, str or lon give typed arrays by unboxing each element; sht, byt and
    /// every other tag return the object[] unchanged.
    /// </summary>
    static void ToTypeArray(object[] list,string type,out object result)
    {
        if (type.IndexOf("int")>=0)
        {
            result = new int[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                ((int[])result)[i] = (int)list[i];
            }
        }
        else if (type.IndexOf("str") >= 0)
        {
            result = new string[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                ((string[])result)[i] = (string)list[i];
            }
        }
        else if (type.IndexOf("lon") >= 0)
        {
            result = new long[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                ((long[])result)[i] = (long)list[i];
            }
        }
        else
        {
            result = list; 
        }
    }



    /// <summary>
    /// Reads one value for a tag and advances readBuff. int and len use the same 4-byte read, and
    /// cho uses ReadSingleInt(1) to pair with the single byte Lpackval writes. An unknown tag logs,
    /// reads nothing and returns null.
    /// </summary>
    private object Unpackval(string stype)
    {
        if (stype == "int")
        {
            return readBuff.ReadInt();
        }
        else if (stype == "str")
        {
            return readBuff.ReadString();
        }
        else if (stype == "sht")
        {
            return readBuff.ReadShort();
        }
        else if (stype == "byt")
        {
            return readBuff.ReadByte();
        }
        else if (stype == "cho")
        {
            return readBuff.ReadSingleInt(1);
        }
        else if (stype == "len")
        {
            return readBuff.ReadInt();
        }
        else if (stype == "lon")
        {
            return readBuff.ReadLong();
        }
        Utility.Log("读取包缺类型:  " + stype);
        return null;
    }








    /// <summary>
    /// After this call the instance has no buffer, so it must not pack or unpack again.
    /// </summary>
    public void Release() {
        readBuff.Clear();
        readBuff = null;
    }
}


 
//=================== Protocol Define =================
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ProtocolObj
{


    /// <summary>
    /// datas is the description array that Packex and Upackex walk; the params form lets a
    /// description be written as a flat argument list.
    /// </summary>
    public ProtocolObj(int paramId, params object[] values)
    {
        id = paramId;
        datas = values;
    }

    //协议ID//拿来关联方法的
    public int id;
    // 存储数据的变态数据结构
    public object[] datas;
    // 收到这个协议要执行的方法名
    public string methodName;
    //对应要执行的类名
    public string className;
}

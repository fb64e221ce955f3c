// Stand-in for the game's login and game server: the wire format, through the client's own code.
// A frame is a 2-byte big-endian payload length, then the payload: the int32 message id and the
// fields in the order of the layouts in CNetProtocol.InitInterfaceInfo. Replies are packed by
// Procnetpack; requests are read here by walking their c2s layout with the client's ByteBuffer,
// because Procnetpack.Upackex only looks ids up in the s2c table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    static class Wire
    {
        // Not in CNetProtocol: the client registers through Lua NetProtocol.c2sregister, which sends
        // this layout under this id (the number between c2sfastlogin 3 and c2sEnterGame 5).
        public const int RegisterId = 4;
        static readonly object[] s_RegisterLayout = { "int_protoidx", "str_name", "str_pwd" };
        static Dictionary<int, string> s_C2S;

        static Dictionary<string, ProtocolObj> Layouts { get { return Netprotocol.Instance().GetInterfaceInfo(); } }

        /// <summary>
        /// Fills the client's protocol tables (once per process) and maps each wire id to its c2s
        /// layout; where two layouts share an id (c2sgetbuildinginfo and the unused c2sgm) the first
        /// registered wins.
        /// </summary>
        public static void Init()
        {
            lock (typeof(Wire))
            {
                if (Netprotocol.Instance().GetS2CProtocol().Count == 0)
                {
                    CNetProtocol.Init();
                }
                if (!Layouts.ContainsKey("c2sregister"))
                {
                    CNetProtocol.AddInterface("c2sregister", new ProtocolObj(RegisterId, s_RegisterLayout));
                }
                var map = new Dictionary<int, string>();
                foreach (KeyValuePair<string, ProtocolObj> kv in Layouts)
                {
                    if (kv.Key.StartsWith("c2s") && !map.ContainsKey(kv.Value.id))
                    {
                        map[kv.Value.id] = kv.Key;
                    }
                }
                s_C2S = map;
            }
        }

        /// <summary>
        /// One frame of the s2c message `name`, its values taken by field name from `fields`; a len_
        /// field holds a list of field dictionaries (or of plain values for a one-field element).
        /// </summary>
        public static byte[] Pack(string name, Dictionary<string, object> fields)
        {
            ProtocolObj po = Layouts[name];
            object[] layout = new object[] { "int_protoidx" }.Concat(po.datas).ToArray();
            object[] values = new object[] { po.id }.Concat(Values(name, po.datas, fields)).ToArray();
            return new Procnetpack().Packex(layout, values);
        }

        static object[] Values(string msg, object[] layout, Dictionary<string, object> fields)
        {
            var values = new List<object>();
            for (int i = 0; i < layout.Length; i++)
            {
                string field = layout[i] as string;
                if (field == null)
                {
                    continue;
                }
                object val;
                if (!fields.TryGetValue(field, out val))
                {
                    throw new ArgumentException(msg + ": no value for " + field);
                }
                if (!field.StartsWith("len"))
                {
                    values.Add(val);
                    continue;
                }
                object[] elem = (object[])layout[i + 1];
                var list = new List<object>();
                foreach (object e in (IEnumerable)val)
                {
                    var d = e as Dictionary<string, object>;
                    if (elem.Length == 1)
                    {
                        list.Add(d != null ? d[(string)elem[0]] : e);
                    }
                    else
                    {
                        list.Add(Values(msg, elem, d));
                    }
                }
                values.Add(list.Count);
                values.Add(list.ToArray());
                i++;
            }
            return values.ToArray();
        }

        /// <summary>
        /// Reads a request payload into the shape Procnetpack gives the client: int_protoidx, each
        /// field under its name, and for len_X the count plus len_Xlst (field dictionaries). Null
        /// when the id has no c2s layout.
        /// </summary>
        public static Dictionary<string, object> Read(byte[] payload, out string name)
        {
            ByteBuffer buf = ByteBuffer.Allocate(payload.Length);
            buf.WriteBytes(payload);
            int id = buf.ReadInt();
            var req = new Dictionary<string, object>();
            req["int_protoidx"] = id;
            if (!s_C2S.TryGetValue(id, out name))
            {
                name = "unknown id " + id;
                return null;
            }
            object[] layout = Layouts[name].datas;
            ReadFields(buf, layout, layout.Length > 0 && "int_protoidx".Equals(layout[0]) ? 1 : 0, req);
            if (buf.GetReaderIndex() != payload.Length)
            {
                throw new FormatException(name + ": " + (payload.Length - buf.GetReaderIndex()) + " bytes left over");
            }
            return req;
        }

        static void ReadFields(ByteBuffer buf, object[] layout, int start, Dictionary<string, object> into)
        {
            for (int i = start; i < layout.Length; i++)
            {
                string field = layout[i] as string;
                if (field == null)
                {
                    continue;
                }
                switch (field.Substring(0, 3))
                {
                    case "int": into[field] = buf.ReadInt(); break;
                    case "lon": into[field] = buf.ReadLong(); break;
                    case "str": into[field] = buf.ReadString(); break;
                    case "len":
                        int count = buf.ReadInt();
                        if (count < 0 || count > buf.ToArray().Length)
                        {
                            throw new FormatException(field + ": bad count " + count);
                        }
                        var list = new object[count];
                        for (int j = 0; j < count; j++)
                        {
                            var sub = new Dictionary<string, object>();
                            ReadFields(buf, (object[])layout[i + 1], 0, sub);
                            list[j] = sub;
                        }
                        into[field] = count;
                        into[field + "lst"] = list;
                        i++;
                        break;
                    default: throw new FormatException("field type of " + field);
                }
            }
        }

        /// <summary>
        /// One line for the log: the fields in order, lists as [a=1 b=2; ...].
        /// </summary>
        public static string Describe(Dictionary<string, object> fields)
        {
            var parts = new List<string>();
            foreach (KeyValuePair<string, object> kv in fields)
            {
                if (kv.Key == "int_protoidx" || (kv.Key.StartsWith("len_") && fields.ContainsKey(kv.Key + "lst")))
                {
                    continue;
                }
                var list = kv.Value is string ? null : kv.Value as IEnumerable;
                string val = list == null ? Convert.ToString(kv.Value)
                    : "[" + string.Join("; ", list.Cast<object>().Select(e => e is Dictionary<string, object> ? Describe((Dictionary<string, object>)e) : Convert.ToString(e))) + "]";
                parts.Add(kv.Key + "=" + val);
            }
            return string.Join(" ", parts);
        }
    }
}

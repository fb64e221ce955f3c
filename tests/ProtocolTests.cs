using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ProtocolTests
{
    // A message packed by Procnetpack with CNetProtocol's layout, as the server sends it (the id
    // first, then the layout's fields), comes back from Upackex with the same fields.
    [Fact]
    public void PackedMessageUnpacksToTheSameFields()
    {
        if (Netprotocol.Instance().GetS2CProtocol().Count == 0)
            CNetProtocol.Init();
        object[] layout = Netprotocol.Instance().GetProObjDatas("s2cbuildinginfo");
        // A len_ field's value is the count, the value after it the list of elements.
        object[] values = { (int)EnumProtocol.s2cbuildinginfo, 7, 1, 42, 3,
            1, new object[] { new object[] { 1, 501, "Li", "head1", 2 } },
            1, new object[] { new object[] { 2, 30 } },
            0, new object[] { },
            1, new object[] { new object[] { 2, 25 } } };
        var proc = new Procnetpack();
        byte[] frame = proc.Packex(new object[] { "int_protoidx" }.Concat(layout).ToArray(), values);

        Assert.Equal(frame.Length - 2, (frame[0] << 8) | frame[1]);
        Dictionary<string, object> pack = new Procnetpack().Upackex(frame.Skip(2).ToArray());

        Assert.Equal((int)EnumProtocol.s2cbuildinginfo, pack["int_protoidx"]);
        Assert.Equal(42, pack["int_buildid"]);
        var emp = (Dictionary<string, object>)((object[])pack["len_emplst"])[0];
        Assert.Equal("Li", emp["str_ename"]);
        Assert.Equal(501, emp["int_emId"]);
        Assert.Equal(0, pack["len_output"]);
        Assert.Equal(25, ((Dictionary<string, object>)((object[])pack["len_baseoutputlst"])[0])["int_baseonum"]);
    }

    // A short given as an int packs, and a choice packs the layout of its 1-based index, as
    // Upackex reads them.
    [Fact]
    public void ShortFromIntAndChoiceUnpackAsPacked()
    {
        object[] layout = { "sht_n", "cho_c", new object[] { "int_a", "str_b" } };
        CNetProtocol.AddInterface("testchoice", new ProtocolObj(9001, layout));
        CNetProtocol.AddS2CIndex(9001, new[] { "NetTest", "testchoice" });
        byte[] frame = new Procnetpack().Packex(new object[] { "int_protoidx" }.Concat(layout).ToArray(), new object[] { 9001, 7, 2, "hi" });

        Dictionary<string, object> pack = new Procnetpack().Upackex(frame.Skip(2).ToArray());
        Assert.Equal((short)7, pack["sht_n"]);
        Assert.Equal("hi", ((Dictionary<string, object>)pack["cho_ctab"])["str_b"]);
    }
}

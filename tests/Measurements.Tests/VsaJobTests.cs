using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class VsaJobTests
{
    // The VSA mode's measurements are configured by the SCPI names their constructors set (VECTor, W11A, ...).
    // They do not run here: their base registers its file formats through COM; the rule checked is that the mode
    // knows their headers and refuses an unknown one.
    [Fact]
    public void VsaModeKnowsItsMeasurementHeaders()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL VSA");
        Assert.Equal("VSA", session.Execute(":INST?"));
        foreach (var header in new[] { "VECT", "DDEM", "IDEM", "IPOW", "MOT", "EVM", "W11B", "W11A", "ADEM" })
        {
            session.Execute(":CONF:" + header);
            Assert.DoesNotContain("-113", session.Execute(":SYST:ERR?"));
        }
        session.Execute(":CONF:NOSuch");
        Assert.StartsWith("-113", session.Execute(":SYST:ERR?"));
    }

    // With the IF path on auto, a current IF bandwidth above 160 MHz selects the 255 MHz path.
    [Fact]
    public void AutoIfPathTakesWidestPathAbove160MHz()
    {
        var data = new DataDictionary("VSA");
        var mode = new EnumParameter<VSA.VsaIFPathMode> { Key = global::Common.NameStringIFPath.VsaIFPathMode };
        data.Add(mode.Key, mode);
        data.Add("IFPathModeAuto", new BooleanParameter { Value = true });
        data.Add(global::Common.NameStringIFPath.IFBwCurrent, new DoubleParameter { Value = 200e6 });

        new VSA.VsaIFPathModeDepInfo(data, mode.Key, new[] { global::Common.NameStringIFPath.IFBwCurrent }).Adjust();

        Assert.Equal(VSA.VsaIFPathMode.B255M, (VSA.VsaIFPathMode)mode.Value);
    }
}

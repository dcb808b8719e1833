using Common.DR;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class AcpRuleTests
{
    // A coupled offset VBW follows the VBW; a direct edit uncouples it and keeps the value until
    // coupling is turned on again.
    [Fact]
    public void OffsetVbwFollowsVbwWhileCoupled()
    {
        var vbw = new FrequencyParameter { Value = 1e6 };
        var offsetVbw = new FrequencyParameter { Value = 1e6 };
        var coupled = new BooleanParameter { Value = true };
        var resolver = new DependencyResolver();
        resolver.Add(new DataObjDepInfo(vbw, null, null, "VbwDepInfo"));
        resolver.Add(new AcpOffsetVbwStateDepInfo("A_VbwStateDepInfoBS", coupled));
        resolver.Add(new AcpOffsetVbwDepInfo("A_VbwDepInfoBS", offsetVbw, coupled, vbw, new[] { "A_VbwStateDepInfoBS", "VbwDepInfo" }));

        vbw.Value = 3e6;
        Assert.Equal(3e6, offsetVbw.Value);

        offsetVbw.Value = 10e3;
        vbw.Value = 1e6;
        Assert.False(coupled.Value);
        Assert.Equal(10e3, offsetVbw.Value);

        coupled.Value = true;
        Assert.Equal(1e6, offsetVbw.Value);
    }
}

using Common.DR;
using BriroDor.Measurements.Orfs;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class OrfsRuleTests
{
    // The modulation carrier RBW is 30 kHz while auto is on; a directly set RBW turns auto off.
    [Fact]
    public void ModCarrierRbwFollowsAuto()
    {
        var dd = new DataDictionary();
        var rbw = new FrequencyParameter { Value = 100e3 };
        var auto = new BooleanParameter();
        dd.Add("ModCarrierRbw", rbw);
        dd.Add("ModCarrierRbwAuto", auto);
        var resolver = new DependencyResolver();
        resolver.Add(new ModCarrierRbwAutoDepInfo(dd));
        resolver.Add(new ModCarrierRbwDepInfo(dd));

        auto.Value = true;
        Assert.Equal(30e3, rbw.Value);

        rbw.Value = 10e3;
        Assert.False(auto.Value);
        Assert.Equal(10e3, rbw.Value);
    }

    // The order of intermodulation products is kept odd: an even order steps down by one.
    [Fact]
    public void IntermodOrderIsKeptOdd()
    {
        var dd = new DataDictionary();
        var order = new IntParameter { Value = 3 };
        dd.Add("OrderOfIntermodProducts", order);
        var resolver = new DependencyResolver();
        resolver.Add(new OrderOfIntermodProductsDepInfo(dd));

        order.Value = 6;
        Assert.Equal(5, order.Value);
        order.Value = 7;
        Assert.Equal(7, order.Value);
    }
}

using Common.DR;
using BriroDor.Measurements.ADemod;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class ADemodRuleTests
{
    // The AF spectrum keeps at least 10 Hz between start and stop: the edge that was not set moves.
    [Fact]
    public void AfSpectrumEdgesKeepTenHertzApart()
    {
        var dd = new DataDictionary();
        var start = new FrequencyParameter();
        var stop = new FrequencyParameter { Value = 20e3 };
        dd.Add("AFStartFreq", start);
        dd.Add("AFStopFreq", stop);
        var resolver = new DependencyResolver();
        resolver.Add(new AFSpectrumStartDepInfo(dd));
        resolver.Add(new AFSpectrumStopDepInfo(dd));

        start.Value = 5e3;
        Assert.Equal(20e3, stop.Value);
        start.Value = 25e3;
        Assert.Equal(25010, stop.Value);
        stop.Value = 1e3;
        Assert.Equal(990, start.Value);
    }
}

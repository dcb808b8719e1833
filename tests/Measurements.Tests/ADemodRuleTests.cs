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

    // FM demodulation's RF envelope and raw demod traces have windows of their own, 4 and 5, where its markers go.
    [Fact]
    public void FmEnvelopeAndRawDemodMarkersGoToTheirOwnWindows()
    {
        ADemodUtils.SetDemodType(BriroDor.Types.DemodType.FM);
        var window = typeof(ADemodUtils).Assembly.GetType("BriroDor.Measurements.ADemod.MarkerUtil").GetMethod("Window", new[] { typeof(MarkerTrace) });
        Assert.Equal(4, window.Invoke(null, new object[] { MarkerTrace.RfEnvelope }));
        Assert.Equal(5, window.Invoke(null, new object[] { MarkerTrace.DemodRaw }));
        Assert.Equal(2, window.Invoke(null, new object[] { MarkerTrace.Demod }));
    }
}

using Common.DR;
using BriroDor.Measurements.SpuriousEmission;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class SpuriousRangeRuleTests
{
    // With RBW and points coupled, a range's RBW is its width / 106 (at most 3 MHz) and its points
    // are two per RBW; a directly set RBW turns RBW auto off and the points follow it.
    [Fact]
    public void RangeRbwAndPointsFollowRangeWidth()
    {
        var dd = new DataDictionary();
        FrequencyParameterArray Frequencies(string key) { var a = new FrequencyParameterArray { Size = 1 }; dd.Add(key, a); return a; }
        BooleanParameterArray Modes(string key) { var a = new BooleanParameterArray { Size = 1 }; a[0].Value = true; dd.Add(key, a); return a; }
        var start = Frequencies(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        var stop = Frequencies(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        var rbw = Frequencies(SpuriousEmissionNameStrings.RangeResBwArray);
        var rbwAuto = Modes(SpuriousEmissionNameStrings.RangeResBwModeArray);
        Modes(SpuriousEmissionNameStrings.RangePointsModeArray);
        var points = new IntParameterArray { Size = 1 };
        dd.Add(SpuriousEmissionNameStrings.RangePointsArray, points);
        var resolver = new DependencyResolver();
        resolver.Add(new DataObjDepInfo(stop[0], dd, null, "RangeStopFrequencyDepInfo_0"));
        resolver.Add(new SpurRangeResolutionBandwidthDepInfo(0, dd));
        resolver.Add(new SpurRangePointsDepInfo(0, dd));
        start[0].Value = 1e9;

        stop[0].Value = 1.0106e9;
        Assert.Equal(100e3, rbw[0].Value, 6);
        Assert.Equal(212, points[0].Value);

        stop[0].Value = 2e9;
        Assert.Equal(3e6, rbw[0].Value);
        Assert.Equal(666, points[0].Value);

        rbw[0].Value = 1e6;
        Assert.False(rbwAuto[0].Value);
        Assert.Equal(2000, points[0].Value);
    }

    // A range's centre moved close to the lowest frequency while its span overflows both edges: the span narrows
    // to the one that keeps both edges inside (the low edge's), centred on the new centre.
    [Fact]
    public void RangeCentreNearTheLowestFrequencyNarrowsTheSpanToFit()
    {
        var dd = new DataDictionary();
        FrequencyParameterArray Frequencies(string key) { var a = new FrequencyParameterArray { Size = 1 }; a[0].MinValue = 0; a[0].MaxValue = 3.6e9; dd.Add(key, a); return a; }
        var start = Frequencies(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        var stop = Frequencies(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        var centre = Frequencies(SpuriousEmissionNameStrings.RangeCenterFrequencyArray);
        var span = Frequencies(SpuriousEmissionNameStrings.RangeSpanArray);
        span[0].MaxValue = 8e9;
        span[0].Value = 8e9;
        var resolver = new DependencyResolver();
        resolver.Add(new DataObjDepInfo(start[0], dd, null, "RangeStartFrequencyDepInfo_0"));
        resolver.Add(new DataObjDepInfo(stop[0], dd, null, "RangeStopFrequencyDepInfo_0"));
        resolver.Add(new SpurRangeCenterFrequencyDepInfo(0, dd));

        centre[0].Value = 100e6;
        Assert.Equal(200e6, span[0].Value);
        Assert.Equal(0, start[0].Value);
        Assert.Equal(200e6, stop[0].Value);
    }
}

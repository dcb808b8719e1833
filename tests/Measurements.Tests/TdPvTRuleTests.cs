using Common.DR;
using BriroDor.Measurements.TdPvT;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class TdPvTRuleTests
{
    // Turning max hold off moves the markers on the max hold trace back to the RF envelope and
    // turns them off; other markers are left alone.
    [Fact]
    public void MaxHoldOffMovesItsMarkersToRfEnvelope()
    {
        var dd = new DataDictionary();
        var maxHold = new BooleanParameter { Value = true };
        var traces = new EnumParameterArray<MarkerTraceType> { Size = 2 };
        var states = new BooleanParameterArray { Size = 2 };
        traces.Value = new System.Collections.ArrayList { MarkerTraceType.Maxhold, MarkerTraceType.Minhold };
        states.Value = new System.Collections.ArrayList { true, true };
        dd.Add("PVT_MaxHoldState", maxHold);
        dd.Add("MarkerTraceEnum", traces);
        dd.Add("MarkerState", states);
        var resolver = new DependencyResolver();
        resolver.Add(new MaxHoldStateDepInfo(dd));

        maxHold.Value = false;

        Assert.Equal(new object[] { MarkerTraceType.Rfenvelope, MarkerTraceType.Minhold }, new object[] { traces[0].Value, traces[1].Value });
        Assert.Equal(new object[] { false, true }, new object[] { states[0].Value, states[1].Value });
    }

    // A new center frequency step is the center frequency's step at once, with no center
    // frequency change: a step up from 1 GHz moves 5 MHz, not the 1 MHz step it had.
    [Fact]
    public void CenterFrequencyStepChangeSetsTheCenterFrequencyStep()
    {
        var dd = new DataDictionary();
        var cf = new FrequencyParameter { Value = 1e9 };
        var step = new FrequencyParameter { Value = 1e6 };
        dd.Add("Center Frequency", cf);
        dd.Add("Center Frequency Step", step);
        var resolver = new DependencyResolver();
        resolver.Add(new CenterFrequencyDepInfo(dd));
        resolver.Add(new TdPvT.CFStepDepInfo(dd));
        resolver.Init();

        step.Value = 5e6;
        cf.StepUp();

        Assert.Equal(1.005e9, cf.Value);
    }
}

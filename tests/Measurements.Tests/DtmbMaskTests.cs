using Agilent.Common.MemoryManager;
using BriroDor.Measurements.ChannelPower;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class DtmbMaskTests
{
    // The DTMB channel power mask passes a trace under its limits and lists the points at or
    // above them, largest excess first, at their frequencies.
    [Fact]
    public void SpectrumMaskListsPointsAboveLimitWorstFirst()
    {
        var trace = new ArraySegmentEx<float> { Length = 601 };
        for (int i = 0; i < 601; i++)
            trace[i] = i > 202 && i < 398 ? 0 : -110;
        var engine = new DTMBChpMaskLineEngine();

        Assert.True(engine.PerformSpectrumMask(trace, 500e6, 24e6, 0, 601, 4000, 0, false));
        Assert.Equal(0, engine.NumOfFailPoints);

        trace[100] = -70;
        trace[425] = -60;
        Assert.False(engine.PerformSpectrumMask(trace, 500e6, 24e6, 0, 601, 4000, 0, false));
        Assert.Equal(2, engine.NumOfFailPoints);
        Assert.Equal(new[] { 505e6, 492e6 }, engine.FailedPointsFreqArray);
        Assert.Equal(13.9, engine.FailedPointsRelPWRArray[0], 6);
    }
}

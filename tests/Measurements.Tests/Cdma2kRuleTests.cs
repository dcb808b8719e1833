using Agilent.Common.MemoryManager;
using Common.DR;
using BriroDor.Measurements.CodeDomainCdma2k;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class Cdma2kRuleTests
{
    // A filter alpha up to 0.2 snaps to the nearest step of 0.05; a larger one is kept.
    [Fact]
    public void FilterAlphaSnapsToStepsOfFiveHundredths()
    {
        var alpha = new DoubleParameter { Value = 0.5 };
        var resolver = new DependencyResolver();
        resolver.Add(new FilterAlphaDepInfo(alpha));

        foreach (var (set, kept) in new[] { (0.08, 0.1), (0.07, 0.05), (0.13, 0.15), (0.12, 0.1), (0.18, 0.2), (0.16, 0.15), (0.3, 0.3) })
        {
            alpha.Value = set;
            Assert.Equal(kept, alpha.Value);
        }
    }

    // Turning the first symbol power trace's X auto scaling back on puts its X reference at its
    // reference position on the trace again.
    [Fact]
    public void SymbolPower1XAutoOnPlacesItsReference()
    {
        var xRef = new DoubleParameter { Value = 0 };
        var xRefPos = new EnumParameter<XRefPosition> { Value = XRefPosition.Center };
        var xAuto = new BooleanParameter { Value = false };
        var trace = new ArraySegmentEx<float> { Length = 144 };
        var resolver = new DependencyResolver();
        resolver.Add(new XScaleAutoSymbolPower1DepInfo(xAuto));
        resolver.Add(new XScaleRefSymbolPower1DepInfo(xRef, xRefPos, xAuto, trace));
        resolver.Add(new XScaleRefPosSymbolPower1DepInfo(xRefPos));

        xRef.Value = 5;
        xAuto.Value = true;
        Assert.Equal(72, xRef.Value);
    }
}

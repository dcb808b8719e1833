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
}

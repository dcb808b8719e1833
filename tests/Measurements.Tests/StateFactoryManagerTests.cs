using BriroDor.Application;
using BriroDor.Measurements.StripChart;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class StateFactoryManagerTests
{
    // A factory built and added as a measurement does it finds the manager's SCPI extender in its
    // constructor, and its keyed parameters are then found in the dictionary under their keys.
    [Fact]
    public void AddedFactoryParametersAreFoundUnderTheirKeys()
    {
        var dd = new DataDictionary();
        var scpi = new ScpiExtender();
        var manager = new StateFactoryManager(dd, scpi);
        manager.Add(new MiscStateFactory(dd, "SCAN"), true);

        var shape = dd.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
        Assert.NotNull(shape);
        Assert.Equal(FilterType.Gaussian, shape.Value);
        Assert.True(scpi.ScpiTable.ContainsKey(shape));
        Assert.True(dd.SafeGetValue<bool>("Clear Traces"));
        manager.Dispose();
    }
}

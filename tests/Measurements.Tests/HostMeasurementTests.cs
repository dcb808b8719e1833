using BriroDor.Application;
using BriroDor.Measurements.Toi;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class HostMeasurementTests
{
    // The host creates a measurement in its application: the measurement's settings are found in its
    // own dictionary, and the host's input settings through it.
    [Fact]
    public void HostCreatesAMeasurementWithItsSettings()
    {
        var app = new ApplicationBase { Name = "SA" };
        var toi = new ToiMeasurement(app, new Xsa.Measurement.Core.MeasConfig());

        var rbw = toi.DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
        Assert.NotNull(rbw);
        Assert.True(rbw.Value > 0);
        Assert.NotNull(toi.DataDictionary.SafeGet<IEnumParameter>("Input Port"));
        Assert.Equal("TOI", toi.ScpiName);
    }
}

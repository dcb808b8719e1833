/*
 * Checks that PowerSensorActiveCalFactorDepInfo turns the center frequency into an active
 * calibration factor. It looks the center up in two parallel lists, where frequency i pairs with
 * data i. A DependencyResolver recomputes PowerSensorActiveCf each time the center frequency is
 * set.
 */
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class PowerSensorRuleTests
{
    // The active calibration factor follows the center frequency through the table: exact points,
    // straight lines between them, and 100 outside the table.
    [Fact]
    public void ActiveCalFactorFollowsCenterFrequencyThroughTable()
    {
        var dd = new DataDictionary();
        var center = new FrequencyParameter();
        var active = new DoubleParameter();
        dd.Add("Center Frequency", center);
        dd.Add("PowerSensorCfFreq", new ListParameter { Value = new ListValue(new[] { 1e9, 2e9, 3e9 }) });
        dd.Add("PowerSensorCfData", new ListParameter { Value = new ListValue(new[] { 90.0, 100.0, 80.0 }) });
        dd.Add("PowerSensorActiveCf", active);
        var resolver = new DependencyResolver();
        resolver.Add(new DataObjDepInfo(center, dd, null, "Center Frequency"));
        resolver.Add(new PowerSensorActiveCalFactorDepInfo(dd));

        // 1.5 GHz lies halfway between 90 and 100, giving 95. 2.5 GHz lies halfway between 100 and
        // 80, giving 90. These interpolated values are compared to 9 digits.
        center.Value = 1.5e9;
        Assert.Equal(95, active.Value, 9);
        center.Value = 2.5e9;
        Assert.Equal(90, active.Value, 9);
        center.Value = 2e9;
        Assert.Equal(100, active.Value);
        // Both 0.5 GHz and 4 GHz fall outside 1-3 GHz and give 100. The last point, 3 GHz, still
        // gives its table value of 80.
        center.Value = 0.5e9;
        Assert.Equal(100, active.Value);
        center.Value = 3e9;
        Assert.Equal(80, active.Value);
        center.Value = 4e9;
        Assert.Equal(100, active.Value);
    }
}

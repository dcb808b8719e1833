using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The tuned RF level job, a session through the start on the simulated carrier (1 GHz, -10 dBm).
public class TunedRfLevelJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();

    // Tuned to the carrier, the absolute level is the carrier's (no power sensor: no cal factor); tuned 100 MHz
    // away, the noise's. The last value is the tuned frequency.
    [Fact]
    public void TunedRfLevelOfTheCarrierIsItsPower()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:TunedRfLvlMeasurement"));
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var tuned = Values(session.Execute(":FETC:TRFL?"));
        Assert.InRange(tuned[0], -10.5, -9.5);
        Assert.Equal(1e9, tuned[5]);

        session.Execute(":FREQ:CENT 1.1 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.True(Values(session.Execute(":FETC:TRFL?"))[0] < -60);
    }

    // A manual calibration with a recalibration pending restarts the measurement and returns when that cycle's
    // results are in, even when the cycle finishes before the restart returns.
    [Fact]
    public void ManualCalibrationReturnsWhenItsCycleIsDone()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:TunedRfLvlMeasurement"));
        session.Execute(":TRFL:RSW MANUAL");
        session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("MeasRecal").Value = true;
        var calibration = System.Threading.Tasks.Task.Run(() => session.Execute(":TRFL:CAL"));
        Assert.True(calibration.Wait(30000));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }
}

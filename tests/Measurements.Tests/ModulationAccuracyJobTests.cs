using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// Issue 26: the modulation accuracy measurements of WLAN, WiMAX, broadcast video, digital demodulation and
// flexible capture, each a session through the start on the simulated carrier (1 GHz, -10 dBm).
public class ModulationAccuracyJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    // Custom OFDM: the error summary of carrier 0 (at 1 GHz, 100 MHz wide) of an ideal signal: the EVM is the
    // noise of the band (well below 1 %), no frequency error.
    [Fact]
    public void CustomOfdmErrorSummaryOfTheSimulatedCarrier()
    {
        var session = new Host.Session();
        session.Execute(":CONF:CustomOfdmMeasurement");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var summary = Values(session.Execute(":FETC:CustomOfdmMeasurement1?"));
        Assert.Equal(15, summary.Length);
        Assert.InRange(summary[0], 0, 0.1);
        Assert.Equal(0, summary[5]);
    }
}

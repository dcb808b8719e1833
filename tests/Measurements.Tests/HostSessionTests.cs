using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class HostSessionTests
{
    // A user's session through the start: channel power of the simulated carrier (1 GHz, -10 dBm) in the
    // default 2 MHz integration bandwidth, then an unknown header left in the error queue.
    [Fact]
    public void ChannelPowerSessionAnswersTheSimulatedCarrier()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:CHP"));
        session.Execute(":FREQ:CENT 1 GHz");
        Assert.Equal("1000000000", session.Execute(":FREQ:CENT?"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var values = session.Execute(":FETC:CHP?").Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        Assert.InRange(values[0], -10.5, -9.5);
        Assert.InRange(values[1], values[0] - 63.5, values[0] - 62.5);

        session.Execute(":FREQ:CENT 1.1 GHz");
        session.Execute(":INIT");
        Assert.True(double.Parse(session.Execute(":FETC:CHP?").Split(',')[0], CultureInfo.InvariantCulture) < -60);

        session.Execute(":NOSuch:HEADer 3");
        string error;
        while ((error = session.Execute(":SYST:ERR?")) != "+0,\"No error\"" && !error.StartsWith("-113")) { }
        Assert.StartsWith("-113", error);
    }
}

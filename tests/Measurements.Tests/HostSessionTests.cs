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
    // The host issues the factory defaults: the monitor spectrum's centre frequency, which its factory gives only a
    // default (1 GHz), holds it before anything sets it.
    [Fact]
    public void ASettingHoldsItsFactoryDefaultUntilSet()
    {
        var session = new Host.Session();
        session.Execute(":CONF:MON");
        Assert.Equal("1000000000", session.Execute(":FREQ:CENT?"));
    }

    // A setting array's command written with a numeric suffix (MARKer<12>) takes the suffix in the header: it picks
    // the element (no suffix is 1), and a suffix past the array is refused.
    [Fact]
    public void ANumericSuffixPicksTheElementOfASettingArray()
    {
        var session = new Host.Session();
        session.Execute(":CONF:MON");
        session.Execute(":CALC:MON:MARK2:FUNC:BAND:SPAN 3 MHz");
        Assert.Equal("3000000", session.Execute(":CALC:MON:MARK2:FUNC:BAND:SPAN?"));
        Assert.Equal("0", session.Execute(":CALC:MON:MARK:FUNC:BAND:SPAN?"));
        Assert.Null(session.Execute(":CALC:MON:MARK13:FUNC:BAND:SPAN?"));
        Assert.StartsWith("-114", session.Execute(":SYST:ERR?"));
    }
}

using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The MSR mode's measurements over its carrier set-up, run through the start on the simulated carrier
// (1 GHz, -10 dBm).
public class MultiCarrierJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    // Channel power of each carrier (FETCh 3) and of each radio format's carriers (FETCh 4): two W-CDMA carriers 5 MHz
    // apart above the reference frequency; the carrier holds the signal that sits on it.
    [Fact]
    public void MsrChannelPowerAnswersEachCarrierAndFormat()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL MSR");
        Assert.Null(session.Execute(":CONF:CHP"));
        session.Execute(":CARR:COUN 2");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var carriers = Values(session.Execute(":FETC:CHP3?"));
        Assert.InRange(carriers[0], -10.5, -9.5);
        Assert.True(carriers[1] < -60);
        session.Execute(":CARR:REF 995 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        carriers = Values(session.Execute(":FETC:CHP3?"));
        Assert.True(carriers[0] < -60);
        Assert.InRange(carriers[1], -10.5, -9.5);
        var formats = Values(session.Execute(":FETC:CHP4?"));
        Assert.InRange(formats[(int)Msr.MsrRadioFormat.WCDMA - 1], -10.5, -9.5);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Occupied bandwidth's auto span over the active carriers: a second carrier 1 MHz below the first, both on the
    // signal, widens the span of one carrier (10 MHz) by the 1 MHz between them, whatever the carriers' order.
    [Fact]
    public void MsrObwSpanCoversALowerLaterCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL MSR");
        session.Execute(":CARR:COUN 2");
        session.Execute(":CARR1:FREQ:OFFS -1 MHz");
        Assert.Null(session.Execute(":CONF:OBW"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(11e6, Values(session.Execute(":FETC:OBW?"))[2]);
    }

    // Spurious emissions in MSR (its range display arrays and results serializer): the carrier is the spur in its ranges.
    [Fact]
    public void MsrSpuriousListsTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL MSR");
        Assert.Null(session.Execute(":CONF:SPUR"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var values = Values(session.Execute(":FETC:SPUR?"));
        Assert.True(values[0] >= 1);
        Assert.Equal(1e9, values[3], 0);
        Assert.InRange(values[4], -10.5, -9.5);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // MSR composite EVM: the carrier set-up reads each W-CDMA carrier's demodulation settings from its parameter
    // set and runs; the licence stand-in refuses every format, so no carrier is measured and the fetch is empty.
    [Fact]
    public void MsrCompositeEvmRunsWithEveryFormatUnlicensed()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL MSR");
        session.Execute(":CONF:MsrCevmMeasurement");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        Assert.Equal("", session.Execute(":FETC:CEVM?"));
    }
}

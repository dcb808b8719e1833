using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// Channel power, occupied bandwidth, CCDF and APD run from the start on the simulated carrier
// (1 GHz, -10 dBm).
public class PowerStatisticsJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    static double[] Run(Host.Session session, string fetch)
    {
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        return Values(session.Execute(fetch));
    }

    // Configuring leaves no error (the trigger source fits the RF input); the power follows the carrier.
    [Fact]
    public void ChannelPowerConfiguresCleanlyAndMeasuresTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":CONF:CHP");
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        Assert.InRange(Run(session, ":FETC:CHP?")[0], -10.5, -9.5);
    }

    // OBW of a CW carrier is the width of the resolution filter: it follows RBW and the percentage; the
    // total power is the carrier's; the x dB (-3 dB) bandwidth of the Gaussian filter is the RBW.
    [Fact]
    public void OccupiedBandwidthFollowsResolutionBandwidthAndPercentage()
    {
        var session = new Host.Session();
        session.Execute(":CONF:OBW");
        session.Execute(":OBW:FREQ:SPAN 1 MHz");
        session.Execute(":OBW:BAND 100 kHz");
        session.Execute(":OBW:XDB -3");
        var wide = Run(session, ":FETC:OBW?");
        Assert.InRange(wide[1], -10.5, -9.5);
        Assert.InRange(wide[6], 95e3, 105e3);
        session.Execute(":OBW:PERC 90");
        var narrow = Run(session, ":FETC:OBW?");
        Assert.True(narrow[0] < wide[0] && narrow[0] > 50e3);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // OBW falls back from the max trace when max hold turns off, and keeps any other trace type: the Bluetooth
    // preset's average, and an average chosen before max hold is turned off.
    [Fact]
    public void OccupiedBandwidthKeepsItsTraceTypeWithMaxHoldOff()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:OBW");
        Assert.Equal("AVERAGE", session.Execute(":TRAC:OBW:TYPE?"));
        session.Execute(":INST:SEL SA");
        session.Execute(":CONF:OBW");
        session.Execute(":OBW:MAXH ON");
        session.Execute(":TRAC:OBW:TYPE AVERAGE");
        session.Execute(":OBW:MAXH OFF");
        Assert.Equal("AVERAGE", session.Execute(":TRAC:OBW:TYPE?"));
    }

    // A CW carrier has no peaks above its average; noise alone (carrier outside the band) follows the
    // Gaussian curve: 36.8 % above average, 3.6 dB at 10 %.
    [Fact]
    public void CcdfOfTheCarrierAndOfNoise()
    {
        var session = new Host.Session();
        session.Execute(":CONF:PST");
        session.Execute(":PST:COUN 100000");
        var carrier = Run(session, ":FETC:PST1?");
        Assert.InRange(carrier[0], -10.5, -9.5);
        Assert.InRange(carrier[2], 0, 0.05);
        session.Execute(":FREQ:CENT 1.1 GHz");
        var noise = Run(session, ":FETC:PST1?");
        Assert.InRange(noise[1], 34, 40);
        Assert.InRange(noise[2], 3.3, 4.0);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // The settings these jobs rest on keep to their limits: the OBW percentage at most 99.99 %, the CCDF
    // counts at least 1000.
    [Fact]
    public void PercentageAndCountsKeepToTheirLimits()
    {
        var session = new Host.Session();
        session.Execute(":CONF:OBW");
        session.Execute(":OBW:PERC 200");
        Assert.Equal("99.99", session.Execute(":OBW:PERC?"));
        session.Execute(":CONF:PST");
        session.Execute(":PST:COUN 10");
        Assert.Equal("1000", session.Execute(":PST:COUN?"));
    }

    // DVB-T/H shoulder attenuation: the carrier at the lower shoulder's inner edge (the start offset, 4.105 MHz, below
    // the centre) is that shoulder's peak, at its power and frequency.
    [Fact]
    public void DvbtShoulderPeakTakesTheShouldersInnerEdge()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL DigitalVideo");
        session.Execute(":CONF:CHP");
        session.Execute(":DISP:CHP:VIEW1 SHOU");
        session.Execute(":FREQ:CENT 1.0041 GHz");
        var shoulder = Run(session, ":FETC:CHP3?");
        Assert.InRange(shoulder[3], -10.05, -9.95);
        Assert.Equal(1e9, shoulder[4], 0);
    }

    // DVB-T/H: each view keeps its own integration bandwidth; one set in the RF spectrum view does not carry over to
    // the shoulder attenuation view, whose power spectral density stays over its 7.61 MHz.
    [Fact]
    public void DvbtShoulderViewRestoresItsIntegrationBandwidth()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL DigitalVideo");
        session.Execute(":CONF:CHP");
        session.Execute(":CHP:BAND:INT 2 MHz");
        session.Execute(":DISP:CHP:VIEW1 SHOU");
        session.Execute(":FREQ:CENT 1 GHz");
        var power = Run(session, ":FETC:CHP1?");
        Assert.Equal(power[0] - 10 * System.Math.Log10(7.61e6), power[1], 2);
    }

    // Stepped buckets: the RBW limit is taken at the current start frequency; a centre moved to 100 MHz (start
    // 50 MHz with a 100 MHz span) holds a manual RBW of 3 MHz to 2 MHz.
    [Fact]
    public void SteppedBucketRbwLimitFollowsTheCentreFrequency()
    {
        var app = new BriroDor.Application.ApplicationBase { Name = "SA" };
        var chp = new ChannelPower.ChpMeasurement(app, new Xsa.Measurement.Core.MeasConfig { SupportSteppedBuckets = true }, MeasMode.SAMS);
        var data = chp.DataDictionary;
        data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Span").Value = 100e6;
        data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Resolution Band Width").Value = 3e6;
        data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency").Value = 100e6;
        Assert.Equal(2e6, data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Resolution Band Width").Value);
    }

    // ISDB-T channel power: a marker's Y list holds its Y value, NaN for a marker that is off.
    [Fact]
    public void IsdbtMarkerYListHoldsTheMarkersY()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL ISDBT");
        session.Execute(":CONF:CHP");
        session.Execute(":CALC:CHP:MARK2:MODE OFF");
        var handler = ((ChannelPower.ISDBTChpMeasurement)session.Measurement).MarkerDataHandler;
        Assert.True(double.IsNaN(handler.GetMarkerScpiYList(1)[0]));
    }
}

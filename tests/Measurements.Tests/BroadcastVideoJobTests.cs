using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The broadcast video modulation analysis, as a user's session through the start on the simulated
// carrier (1 GHz, -10 dBm).
public class BroadcastVideoJobTests
{
    static double[] Fetch(Host.Session session, string query) =>
        session.Execute(query).Split(',').Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();

    static double[] Measure(Host.Session session, string centre, string meas = "EVM")
    {
        session.Execute(":FREQ:CENT " + centre);
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        return Fetch(session, ":FETC:" + meas + "1?");
    }

    // ISDB-T: the modulation error ratio is the carrier's against the noise in the band, the EVM follows it, and the
    // frequency error is the carrier's offset from the tuning; tuned away from the carrier, the ratio falls to nothing.
    [Fact]
    public void IsdbtModulationAnalysisFollowsTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL ISDBT");
        session.Execute(":CONF:EVM");
        var tuned = Measure(session, "1 GHz");
        Assert.InRange(tuned[3], 60, 100);
        Assert.Equal(100 * Math.Pow(10, -tuned[3] / 20), tuned[0], 6);
        Assert.Equal(0, tuned[12]);
        Assert.Equal(-100e3, Measure(session, "1.0001 GHz")[12], 0);
        Assert.InRange(Measure(session, "1.1 GHz")[3], -1, 1);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // DVB-T and DVB-T2 (the digital video mode): each starts at its own channel's centre (474 MHz); the DVB-T analysis
    // gives the carrier's error ratio and EVM, the magnitude error it computes from the cells its engine hands it, and
    // the frequency error of the tuning; the DVB-T2 analysis gives the carrier's error ratio and power in the band.
    [Fact]
    public void DigitalVideoModulationAnalysesFollowTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL DigitalVideo");
        session.Execute(":CONF:EVM");
        Assert.Equal("474000000", session.Execute(":FREQ:CENT?"));
        var tuned = Measure(session, "1 GHz");
        Assert.InRange(tuned[3], 60, 100);
        Assert.Equal(100 * Math.Pow(10, -tuned[3] / 20), tuned[0], 4);
        Assert.Equal(tuned[0] / Math.Sqrt(2), tuned[6], 3);
        Assert.Equal(-100e3, Measure(session, "1.0001 GHz")[12], 0);
        Assert.InRange(Measure(session, "1.1 GHz")[3], -1, 1);
        session.Execute(":CONF:EVMT");
        Assert.Equal("474000000", session.Execute(":FREQ:CENT?"));
        var t2 = Measure(session, "1 GHz", "EVMT");
        Assert.InRange(t2[3], 60, 100);
        Assert.Equal(-10, t2[29], 1);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // DVB-T: the MER monitor's elapsed time fields are double settings shown as whole numbers; from the start they
    // show zero days.
    [Fact]
    public void DigitalVideoMonitorTimeShowsWholeDays()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL DigitalVideo");
        session.Execute(":CONF:EVM");
        Assert.Equal("0", session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("MERTotalTime_D").FormattedValue);
    }

    // Digital cable TV (J.83 QAM): the error ratio is the carrier's against the noise in the symbol-rate band, the EVM
    // follows it, the channel power is the carrier's and the frequency error the tuning's offset; the J.83/B standard's
    // symbol rate narrows the band, so the ratio rises by the ratio of the rates.
    [Fact]
    public void DigitalCatvModulationAnalysisFollowsTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL DigitalCATV");
        session.Execute(":CONF:EVM");
        var tuned = Measure(session, "1 GHz");
        Assert.InRange(tuned[3], 60, 100);
        Assert.Equal(100 * Math.Pow(10, -tuned[3] / 20), tuned[0], 6);
        Assert.Equal(0, tuned[12]);
        Assert.Equal(-10, tuned[18], 1);
        Assert.Equal(-100e3, Measure(session, "1.0001 GHz")[12], 0);
        session.Execute(":RAD:STAN J83B");
        Assert.Equal("5056941", session.Execute(":SRAT?"));
        Assert.Equal(tuned[3] + 10 * Math.Log10(6.9e6 / 5056941), Measure(session, "1 GHz")[3], 3);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // ISDB-T auto-detect: with a display the host hands the measurement its progress dialog, which the auto-detect
    // shows with the ISDB-T text and hides when the pass ends; with no display it hands none.
    [Fact]
    public void IsdbtAutoDetectShowsAndHidesItsProgressDialog()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL ISDBT");
        session.Execute(":CONF:EVM");
        var dialog = (ISDBTEvmMeasurement.AutoDetectProgress)typeof(ISDBTEvmMeasurement.ISDBTEvmMeasurement)
            .GetField("m_AutoDetectProgressDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session.Measurement);
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
        {
            Assert.Null(dialog);
            return;
        }
        var shown = new ConcurrentQueue<bool>();
        dialog.VisibleChanged += (sender, e) => shown.Enqueue(dialog.Visible);
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":EVM:DET:IMM");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        for (int i = 0; i < 100 && !shown.Contains(false); i++) System.Threading.Thread.Sleep(50);
        Assert.Equal(new[] { true, false }, shown.ToArray());
        Assert.StartsWith("In the progress of auto-detecting TMCC parameters", dialog.TextBox1.Text);
    }

    // CMMB: the impulse response's distance scale per division starts at the time scale's default (40.95 us) times
    // the speed of light, inside its 15 m minimum.
    [Fact]
    public void CmmbDistanceScaleDefaultsToTheTimeScaleInMetres()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL CMMB");
        session.Execute(":CONF:EVM");
        Assert.Equal("12285", session.Execute(":DISP:EVM:VIEW4:WIND1:TRAC:X:DIST:PDIV?"));
    }

    // DVB-T/H: with the step state on, the centre frequency step follows every radio bandwidth, 10 MHz and 1.7 MHz too.
    [Fact]
    public void DigitalVideoCentreFrequencyStepFollowsTheRadioBandwidth()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL DigitalVideo");
        session.Execute(":CONF:CHP");
        session.Execute(":RAD:STAN:BAND B10M");
        Assert.Equal("10000000", session.Execute(":FREQ:CENT:STEP?"));
        session.Execute(":RAD:STAN:BAND B1M7");
        Assert.Equal("1700000", session.Execute(":FREQ:CENT:STEP?"));
    }

    // Digital CATV: the six points per decade step provider steps through each decade fraction, six steps a decade.
    [Fact]
    public void DigitalCatvSixPointsPerDecadeStepsSixTimesADecade()
    {
        var provider = new DigitalCATVEvmMeasurement.SixPPDStepProvider();
        var steps = new System.Collections.Generic.List<double> { 100 };
        while (steps.Last() < 999) steps.Add(provider.NextStepValue(steps.Last()));
        Assert.Equal(new[] { 100, 150, 220, 330, 460, 680, 1000.0 }, steps.Select(v => Math.Round(v, 6)));
    }

    // Broadcast EVM markers: moving a marker by its x position (the events connected, as after a preset) sets that
    // marker's subcarrier from its new x.
    [Theory]
    [InlineData("DigitalVideo", "EVM", typeof(EVMDigitalVideoMeasurement.EVMDigitalVideoMeasurement))]
    [InlineData("DigitalVideo", "EVMTtwo", typeof(T2EVMMeasurement.T2EVMMeasurement))]
    [InlineData("CMMB", "EVM", typeof(CMMBEvmMeasurement.CMMBEvmMeasurement))]
    [InlineData("DTMB", "EVM", typeof(DTMBEvmMeasurement.DTMBEvmMeasurement))]
    [InlineData("ISDBT", "EVM", typeof(ISDBTEvmMeasurement.ISDBTEvmMeasurement))]
    public void BroadcastEvmMarkerXPositionSetsItsSubcarrier(string mode, string meas, Type measurement)
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL " + mode);
        session.Execute(":CONF:" + meas);
        var handler = measurement.GetField("m_markerDataHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session.Measurement);
        ((Application.EventConnectionManager)typeof(MarkerDataHandlerBase).GetField("_eventConnectionManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(handler)).ConnectEvents();
        var d = session.Measurement.DataDictionary;
        d.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("MarkerState")[0].Value = true;
        d.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerXPosition")[0].Value = 100;
        Assert.Equal(100, d.SafeGet<Keysight.SA.Data.IIntParameterArray>("MarkerXSubCarrier")[0].Value);
    }

    // ISDB-Tsb: with one segment layer B holds none, so its modulation is disabled; with three it is enabled again.
    [Fact]
    public void IsdbTsbLayerBModulationFollowsItsSegmentCount()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL ISDBT");
        session.Execute(":CONF:EVM");
        session.Execute(":RAD:STAN:ISDB TSB");
        var modulation = session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Layer B Mod Type Tsb");
        session.Execute(":RAD:STAN:TSB:SEGN SEG1");
        Assert.Equal("0", session.Execute(":RAD:STAN:TSB:BLAY:SEGC?"));
        Assert.False(modulation.Enabled);
        session.Execute(":RAD:STAN:TSB:SEGN SEG3");
        Assert.True(modulation.Enabled);
    }

    // ISDB-T auto-detect dialog created shown: its flash timer runs, so its bar moves on its own.
    [Fact]
    public void IsdbtAutoDetectDialogCreatedShownMovesOnItsTimer()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
        using var dialog = new ISDBTEvmMeasurement.AutoDetectProgress(false);
        var bar = dialog.Controls.OfType<System.Windows.Forms.ProgressBar>().Single();
        for (int i = 0; i < 40 && bar.Value == 0; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(50); }
        Assert.True(bar.Value > 0);
    }
}

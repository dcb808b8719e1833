using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The jobs of the EMI receiver mode, each a session through the start on the simulated carrier (1 GHz, -10 dBm).
public class EmiJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();

    // The frequency scan over its default range (30 MHz to 1 GHz), started by INIT: its first trace (frequency, level
    // pairs) reads the carrier's level at its last point, 1 GHz, and the noise at every other point; scanning up to
    // 500 MHz (READ runs the scan and answers its trace), the noise everywhere.
    [Fact]
    public void FrequencyScanTracesTheCarrierOverTheRange()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:FSC"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var trace = Values(session.Execute(":FETC:FSC2?"));
        Assert.Equal(30e6, trace[0]);
        Assert.Equal(1e9, trace[trace.Length - 2]);
        Assert.InRange(trace[trace.Length - 1], -10.5, -9.5);
        Assert.All(Enumerable.Range(0, trace.Length / 2 - 1), i => Assert.True(trace[2 * i + 1] < -60));

        session.Execute(":FREQ:STOP 500 MHz");
        trace = Values(session.Execute(":READ:FSC2?"));
        Assert.Equal(500e6, trace[trace.Length - 2]);
        Assert.All(Enumerable.Range(0, trace.Length / 2), i => Assert.True(trace[2 * i + 1] < -60));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // The scan data query with only trace 3 updating: six header words (the update flags 0, 0, 1 at 2 to 4), a 0 in
    // place of each of traces 1 and 2, then trace 3's points.
    [Fact]
    public void FrequencyScanScanQueryKeepsAPlaceForEachDisabledTrace()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:FSC"));
        session.Execute(":TRAC1:FSC:UPD OFF");
        session.Execute(":TRAC2:FSC:UPD OFF");
        session.Execute(":TRAC3:FSC:UPD ON");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var scan = Values(session.Execute(":TRAC:FSC? SCAN"));
        int points = Values(session.Execute(":TRAC:FSC? TRACE3")).Length;
        Assert.Equal(8 + points, scan.Length);
        Assert.Equal(new double[] { 0, 0, 1, 0, 0, 0 }, scan.Skip(2).Take(6));
        Assert.All(scan.Skip(8), v => Assert.NotEqual(0, v));
    }

    // A signal list file whose signal has no RBW (written as "---", as the export writes it) imports: the signal
    // comes in with its detector level and no RBW.
    [Fact]
    public void SignalListImportTakesASignalWithoutRbw()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        session.Execute(":CONF:FSC");
        var signalList = ((IEMIReceiverApp)session.Application).EmiSignalListStateFactory;
        signalList.ImportSignalListString(-1, string.Join("\r\n", "Signal List", "FSCAN", "B.09.00", "", "Y Axis Unit,dBm", "",
            "SIG,MRK,TRC,FREQ,PEAK AMPL,OFF,OFF,OFF,OFF,OFF,COMPOSITE AMPCOR,RBW,RBW TYPE,TIMESTAMP,COMMENT,USE ANTENNA UNIT",
            "1,False,1,1000000000,-10,---,---,---,---,---,---,---,---,2026/12/14 11:00:00,,False", ""));
        var data = (Keysight.SA.Data.DataDictionary)session.Application.DataDictionary;
        Assert.Equal(1, ((Keysight.SA.Data.IntParameter)data["Signal List Number Of Signal"]).Value);
        Assert.Equal(-10.0, ((Keysight.SA.Data.SAListParameter<double>)data["Signal List Unsorted Det1 Amptd"]).Value[0], 6);
        Assert.True(double.IsNaN(((Keysight.SA.Data.SAListParameter<double>)data["Signal List Unsorted RBW"]).Value[0]));
    }

    // The IF monitor spectrum tuned to the carrier: each detector reads -10 dBm and the trace peaks at 1 GHz; tuned
    // 100 MHz away, the detectors read the noise.
    [Fact]
    public void MonitorSpectrumMeasuresTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:MON"));
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.All(Values(session.Execute(":FETC:MON?")), v => Assert.InRange(v, -10.5, -9.5));
        var trace = Values(session.Execute(":FETC:MON3?"));
        Assert.Equal(1e9, trace[Enumerable.Range(0, trace.Length / 2).OrderByDescending(i => trace[2 * i + 1]).First() * 2]);

        session.Execute(":FREQ:CENT 1.1 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.All(Values(session.Execute(":FETC:MON?")), v => Assert.True(v < -60));
    }

    // A trace loaded into the IF monitor spectrum's trace 3 reads back from trace 3.
    [Fact]
    public void MonitorSpectrumTraceLoadReadsBackFromItsTrace()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        session.Execute(":CONF:MON");
        session.Execute(":TRAC:MON TRACE3," + string.Join(",", Enumerable.Repeat("-50", 2001)));
        Assert.All(Values(session.Execute(":TRAC:MON? TRACE3")), v => Assert.Equal(-50, v));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // The disturbance analyzer dwelling on the carrier: no clicks, and its trace (time, level pairs) at the
    // carrier's level; dwelling 100 MHz away, the trace goes on at the noise.
    [Fact]
    public void DisturbanceAnalysisOfTheCarrierCountsNoClicksAndTracesItsLevel()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:DAN"));
        session.Execute(":DAN:FREQ:MAN 1 GHz");
        Assert.Equal("1000000000", session.Execute(":DAN:FREQ:MAN?"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(0, Values(session.Execute(":FETC:DAN1?"))[1]);
        Assert.InRange(Values(session.Execute(":FETC:DAN4?"))[1], -10.5, -9.5);

        session.Execute(":DAN:FREQ:MAN 1.1 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.True(Values(session.Execute(":FETC:DAN4?")).Last() < -60);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // The strip chart tuned to the carrier: each detector reads the carrier's level; tuned 100 MHz away, the noise.
    [Fact]
    public void StripChartOfTheCarrierReadsItsLevelOnEachDetector()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:SCH"));
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.All(Values(session.Execute(":FETC:SCH?")), v => Assert.InRange(v, -10.5, -9.5));

        session.Execute(":FREQ:CENT 1.1 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.All(Values(session.Execute(":FETC:SCH?")), v => Assert.True(v < -60));
    }
    // A strip chart scale that spans a whole number of dwell times (0.81 s a division, ten divisions of 0.1 s dwells)
    // stays as set, though 8.1 / 0.1 is not exact in floating point.
    [Fact]
    public void StripChartKeepsAScaleThatSpansWholeDwellTimes()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:SCH"));
        session.Execute(":DISP:SCH:VIEW:WIND:TRAC:X:PDIV 0.81");
        Assert.Equal(0.81, Values(session.Execute(":DISP:SCH:VIEW:WIND:TRAC:X:PDIV?"))[0], 9);
    }
    // The amplitude probability distribution tuned to the carrier: the level that half the samples exceed is the
    // carrier's; tuned 100 MHz away, it is the noise's.
    [Fact]
    public void AmplitudeProbabilityOfTheCarrierFallsThroughItsLevel()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:APD"));
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.InRange(MedianLevel(session.Execute(":FETC:APD2?")), -10.5, -9.5);

        session.Execute(":FREQ:CENT 1.1 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.True(MedianLevel(session.Execute(":FETC:APD2?")) < -60);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Starting the APD signal list measurement with an empty list reports the empty list and returns, instead of
    // waiting for a run that never starts.
    [Fact]
    public void AmplitudeProbabilityListStartWithNoSignalsReturns()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:APD"));
        var start = System.Threading.Tasks.Task.Run(() => session.Execute(":INIT:APD:SME"));
        Assert.True(start.Wait(20000));
        Assert.StartsWith("-200,", session.Execute(":SYST:ERR?"));
    }

    // The APD's marker to list as the front panel finds it, under its key in the data dictionary, acts on the
    // selected marker: it turns the marker on (the list itself needs the signal list licence, which is refused).
    [Fact]
    public void AmplitudeProbabilityMarkerToListActsOnTheSelectedMarker()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:APD"));
        Assert.Equal("0", session.Execute(":CALC:APD:MARK1:STAT?"));
        var data = (Keysight.SA.Data.DataDictionary)session.Measurement.DataDictionary;
        Record.Exception(() => ((Keysight.SA.Data.ImmediateAction)data["MarkerToList"]).Execute());
        Assert.Equal("1", session.Execute(":CALC:APD:MARK1:STAT?"));
    }

    // A frequency scan range's step over twice its span (range 2, 150 kHz to 30 MHz, step 1 GHz) in swept scan: the
    // step is rewritten for the minimum of 2 points, the span, not for a single point (a step of span / 0), and the
    // range takes those 2 points.
    [Fact]
    public void FrequencyScanStepOverTwiceTheSpanKeepsTwoPoints()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:FSC"));
        double span = double.Parse(session.Execute(":FSC:SCAN2:STOP?"), CultureInfo.InvariantCulture) - double.Parse(session.Execute(":FSC:SCAN2:STAR?"), CultureInfo.InvariantCulture);
        session.Execute(":FSC:SCAN2:STEP 1 GHz");
        Assert.Equal(span, double.Parse(session.Execute(":FSC:SCAN2:STEP?"), CultureInfo.InvariantCulture));
        Assert.Equal("2", session.Execute(":FSC:SCAN2:POIN?"));
    }

    // The frequency scan's marker zoom as the front panel finds it, under its key in the data dictionary, zooms as its
    // SCPI command does: to a tenth of the span (30 MHz to 1 GHz) around marker 1 at 500 MHz.
    [Fact]
    public void FrequencyScanMarkerZoomFromTheDataDictionaryZooms()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:FSC"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        session.Execute(":CALC:FSC:MARK1:X 500 MHz");
        var data = (Keysight.SA.Data.DataDictionary)session.Measurement.DataDictionary;
        ((Keysight.SA.Data.ImmediateAction)data["Marker Zoom"]).Execute(1);
        Assert.Equal("451500000", session.Execute(":FREQ:STAR?"));
        Assert.Equal("548500000", session.Execute(":FREQ:STOP?"));
    }

    // The first level of the (level, probability) pairs that half the samples or fewer exceed.
    static double MedianLevel(string answer)
    {
        var v = Values(answer);
        Assert.Equal(2048, v.Length);
        return Enumerable.Range(0, v.Length / 2).Where(i => v[2 * i + 1] <= 0.5).Select(i => v[2 * i]).First();
    }

    // The disturbance analyzer with its automatic limit off takes the user limit as its limit.
    [Fact]
    public void DisturbanceAnalysisLimitTakesTheUserLimitWhenNotAutomatic()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:DAN"));
        session.Execute(":CALC:DAN:LIM:AUTO OFF");
        session.Execute(":CALC:DAN:LIM:USER -30");
        Assert.Equal("-30", session.Execute(":CALC:DAN:LIM?"));
    }

    // A READ at once after an INIT of the frequency scan aborts the scan that the INIT started and waits for that abort
    // to end: the READ then runs its own scan and answers its trace (the 1 GHz carrier at its last point), within seconds.
    [Fact]
    public void FrequencyScanReadAtOnceAfterInitAnswers()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL EMI");
        Assert.Null(session.Execute(":CONF:FSC"));
        session.Execute(":INIT");
        var read = System.Threading.Tasks.Task.Run(() => session.Execute(":READ:FSC2?"));
        Assert.True(read.Wait(20000));
        var trace = Values(read.Result);
        Assert.Equal(1e9, trace[trace.Length - 2]);
        Assert.InRange(trace[trace.Length - 1], -10.5, -9.5);
    }
}

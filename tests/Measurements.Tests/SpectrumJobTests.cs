using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// Spectrum, waveform and frequency measurements run from the start on the simulated carrier
// (1 GHz, -10 dBm).
public class SpectrumJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    // Swept spectrum: the trace (frequency, level pairs) over the span shows the carrier at 1 GHz, -10 dBm; its axis
    // follows a centre set before the first sweep and a new span within the session. It runs in a program of its own,
    // as the list sweep does: its dependency rules are built from the types of the project's assembly.
    [Fact]
    public void SweptSpectrumTracesTheCarrier()
    {
        var answers = RunProgram(":CONF:SA\n:FREQ:CENT 1.002 GHz\n:FREQ:SPAN 10 MHz\n:INIT\n*OPC?\n:FETC:SAN1?\n:FREQ:SPAN 20 MHz\n:INIT\n*OPC?\n:FETC:SAN1?\n:CALC:MARK1:MAX\n:CALC:MARK1:STAT?\n:CALC:MARK1:MODE?\n" +
            ":CALC:MARK1:X?\n:CALC:MARK1:Y?\n:CALC:MARK2:REF 1\n:CALC:MARK2:MODE DELT\n:CALC:MARK2:MODE?\n:CALC:MARK2:X?\n:CALC:MARK2:Y?\n");
        Assert.Equal(11, answers.Length);
        foreach (var (trace, first) in new[] { (Values(answers[1]), 997e6), (Values(answers[3]), 992e6) })
        {
            Assert.Equal(first, trace[0]);
            int peak = Enumerable.Range(0, trace.Length / 2).OrderByDescending(i => trace[2 * i + 1]).First();
            Assert.Equal(1e9, trace[2 * peak]);
            Assert.InRange(trace[2 * peak + 1], -10.5, -9.5);
        }
        // A peak search turns the marker it names on, and its mode follows its state.
        Assert.Equal("1", answers[4]);
        Assert.Equal("POS", answers[5]);
        // It sits on the carrier; a delta marker turned on at the centre reads its offset from it.
        Assert.Equal(1e9, Values(answers[6])[0]);
        Assert.InRange(Values(answers[7])[0], -10.5, -9.5);
        Assert.Equal("DELT", answers[8]);
        Assert.Equal(2e6, Values(answers[9])[0]);
        Assert.InRange(Values(answers[10])[0], -110, -80);
    }

    // Swept spectrum: the trigger offset state takes its set command, not only its query.
    [Fact]
    public void SweptSpectrumSetsTheTriggerOffsetState()
    {
        var answers = RunProgram(":CONF:SA\n:TRIG:OFFS:STAT ON\n:TRIG:OFFS:STAT?\n");
        Assert.Equal(new[] { "1" }, answers);
    }

    // Swept spectrum: with demod and analog out off, a detector chosen for one trace leaves the other traces'
    // detectors as they were.
    [Fact]
    public void SweptSpectrumKeepsADetectorForEachTrace()
    {
        var answers = RunProgram(":CONF:SA\n:DET:TRAC1?\n:TRAC3:UPD ON\n:DET:TRAC3 NEGATIVE\n:DET:TRAC1?\n:DET:TRAC3?\n");
        Assert.Equal(3, answers.Length);
        Assert.Equal(answers[0], answers[1]);
        Assert.Equal("NEGATIVE", answers[2]);
    }

    // Frequency counter: tuned 500 Hz off the carrier, it counts the carrier (error -500 Hz, half its power
    // through the 1 kHz filter); tuned far away, the signal is too low to count.
    [Fact]
    public void FrequencyCounterCountsTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FCO");
        session.Execute(":FCO:TFR 1.0000005 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var values = Values(session.Execute(":FETC:FCO?"));
        Assert.Equal(1e9, values[0]);
        Assert.InRange(values[1], -501, -499);
        Assert.InRange(values[4], -13.5, -12.5);

        session.Execute(":FCO:TFR 1.1 GHz");
        session.Execute(":INIT");
        Assert.True(double.IsNaN(Values(session.Execute(":FETC:FCO?"))[0]));
    }

    // Spot frequency: the carrier is found at 1 GHz, -10 dBm; 10 kHz off it the simulated signal has only its noise
    // floor, -174 dBm/Hz plus the 15 dB noise figure, 149 dB below the carrier.
    [Fact]
    public void SpotFrequencyReadsTheNoiseBesideTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":CONF:SFR");
        session.Execute(":FREQ:CARR 1 GHz");
        session.Execute(":SFR:SOFF 10 kHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var values = Values(session.Execute(":FETC:SFR1?"));
        Assert.InRange(values[0], -10.5, -9.5);
        Assert.Equal(1e9, values[1]);
        Assert.InRange(values[4], -150, -148);
    }

    // Spot frequency with carrier tracking off: the delta-frequency trace holds no point, so its auto scaling keeps
    // the scale it has (10 Hz a division).
    [Fact]
    public void SpotFrequencyDeltaScaleStaysWithoutTracking()
    {
        var session = new Host.Session();
        session.Execute(":CONF:SFR");
        session.Execute(":FREQ:CARR:TRAC OFF");
        session.Execute(":DISP:SFR:WIND2:TRAC:Y:COUP ON");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(10, Values(session.Execute(":DISP:SFR:WIND2:TRAC:Y:PDIV?"))[0]);
    }

    // List sweep: each point of the list reads the simulated input at its frequency; the carrier at 1 GHz, the
    // noise floor at 1.1 GHz. It runs in a program of its own, as a user starts it, after the swept SA: both build
    // their dependency rules from the types of the project's assembly, one scan after the other.
    [Fact]
    public void ListSweepMeasuresEachPoint()
    {
        var answers = RunProgram(":CONF:SA\n:CONF:LIST\n:LIST:FREQ 1 GHz,1.1 GHz\n:INIT\n*OPC?\n:FETC:LIST?\n");
        Assert.True(answers.Length >= 2);
        Assert.Equal("1", answers[0]);
        var values = Values(answers[1]);
        Assert.Equal(2, values.Length);
        Assert.InRange(values[0], -10.5, -9.5);
        Assert.True(values[1] < -100);
    }

    // List sweep: the engine triggers on the slope of the slope list, whatever the trigger source is.
    [Fact]
    public void ListSweepTriggersOnTheSlopeSet()
    {
        var session = new Host.Session();
        session.Execute(":CONF:LIST");
        session.Execute(":LIST:FREQ 1 GHz,1.1 GHz");
        session.Execute(":LIST:TRIG:SOUR EXT1");
        session.Execute(":LIST:TRIG:SLOP NEG");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var engine = (BriroDor.GPSA.ListSweepEngine)typeof(ListSweepMeasurement)
            .GetField("m_engine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(session.Measurement);
        Assert.Equal("NEGATIVE", engine.Inputs.TriggerSlope.ToString().ToUpperInvariant());
    }

    // Real-time spectrum: the density map (100 levels, 1 dB each below the 0 dBm reference, the lowest first, by 821
    // points of the 5 MHz span) has its highest hit at the carrier's level and frequency, and follows the centre.
    [Fact]
    public void RealTimeDensityMapShowsTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":CONF:RTSA");
        session.Execute(":FREQ:SPAN 5 MHz");
        foreach (var (centre, column) in new[] { ("1 GHz", 410), ("998 MHz", 738) })
        {
            session.Execute(":FREQ:CENT " + centre);
            session.Execute(":INIT");
            Assert.Equal("1", session.Execute("*OPC?"));
            var map = Values(session.Execute(":CALC:DATA:RTDensity?"));
            Assert.Equal(100 * 821, map.Length);
            int top = Enumerable.Range(0, map.Length).Where(i => map[i] > 0).Max();
            Assert.Equal((90, column), (top / 821, top % 821));
        }
    }

    // Runs the start as a program of its own with the session's lines and gives its answers.
    static string[] RunProgram(string session)
    {
        var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        // The program's own environment, not the test host's runtime settings.
        foreach (var key in start.EnvironmentVariables.Keys.Cast<string>().Where(k => k.StartsWith("MONO_") && k != "MONO_IOMAP").ToList())
            start.EnvironmentVariables.Remove(key);
        using (var program = System.Diagnostics.Process.Start(start))
        {
            try { program.StandardInput.Write(session); program.StandardInput.Close(); }
            catch (System.IO.IOException) { }
            var answers = program.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("Could not load")).ToArray();
            program.StandardError.ReadToEnd();
            program.WaitForExit();
            return answers;
        }
    }
    // Waveform (signal versus time): the mean power of the capture is the carrier's when it falls in the
    // information bandwidth (100 kHz around the centre), the noise of that bandwidth when the centre is tuned away.
    [Fact]
    public void WaveformMeanPowerFollowsTheCarrierInTheBandwidth()
    {
        var session = new Host.Session();
        session.Execute(":CONF:WAV");
        session.Execute(":FREQ:CENT 1.00002 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var inBand = Values(session.Execute(":FETC:WAV?"));
        Assert.InRange(inBand[1], -10.5, -9.5);
        Assert.Equal(8e-6, inBand[0], 9);
        session.Execute(":FREQ:CENT 1.1 GHz");
        session.Execute(":INIT");
        Assert.InRange(Values(session.Execute(":FETC:WAV?"))[1], -112, -105);
    }

    // Waveform: a band power marker on the carrier reads its power; moved with a band that reaches past the capture, it
    // has none, rather than the power of the band before.
    [Fact]
    public void WaveformBandPowerPastTheCaptureIsNotKept()
    {
        var session = new Host.Session();
        session.Execute(":CONF:WAV");
        session.Execute(":FREQ:CENT 1.00002 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        session.Execute(":CALC:WAV:MARK1:STAT ON");
        session.Execute(":CALC:WAV:MARK1:FUNC BPOW");
        Assert.InRange(Values(session.Execute(":CALC:WAV:MARK1:FUNC:RES?"))[0], -10.5, -9.5);
        session.Execute(":CALC:WAV:MARK1:FUNC:BAND:SPAN 100 ms");
        session.Execute(":CALC:WAV:MARK1:X 1.5 ms");
        Assert.Equal("NaN", session.Execute(":CALC:WAV:MARK1:FUNC:RES?"));
    }

    // Complex spectrum: the FFT peak is the carrier's power, at its frequency (within a bin of the 8 across the span);
    // tuned 2 MHz up, the span starts 2 MHz higher and the peak stays at the carrier.
    [Fact]
    public void ComplexSpectrumFindsTheCarrierPeak()
    {
        var session = new Host.Session();
        session.Execute(":CONF:SPEC");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var values = Values(session.Execute(":FETC:SPEC?"));
        Assert.InRange(values[0], -11.5, -9.5);
        Assert.InRange(values[1], 0.998e9, 1.002e9);
        session.Execute(":FREQ:CENT 1.002 GHz");
        session.Execute(":INIT");
        var moved = Values(session.Execute(":FETC:SPEC?"));
        Assert.Equal(values[3] + 2e6, moved[3], 0);
        Assert.InRange(moved[1], 0.999e9, 1.0015e9);
    }

    // Complex spectrum: a band power marker on the carrier spans 5 % of the span; moved to the I trace, its
    // function turns off and its band width goes to 0 with it.
    [Fact]
    public void ComplexSpectrumMarkerMovedToTheITraceDropsItsBand()
    {
        var session = new Host.Session();
        session.Execute(":CONF:SPEC");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        session.Execute(":CALC:SPEC:MARK1:MAX");
        session.Execute(":CALC:SPEC:MARK1:FUNC BPOW");
        Assert.Equal(400e3, Values(session.Execute(":CALC:SPEC:MARK1:FUNC:BAND:SPAN?"))[0]);
        session.Execute(":CALC:SPEC:MARK1:TRAC I");
        Assert.Equal("OFF", session.Execute(":CALC:SPEC:MARK1:FUNC?"));
        Assert.Equal(0, Values(session.Execute(":CALC:SPEC:MARK1:FUNC:BAND:SPAN?"))[0]);
    }
    // Monitor spectrum: the clear-write trace shows the carrier at its frequency in the 1 MHz span around 1 GHz
    // (its middle point of 1001) and the noise floor elsewhere; tuned 200 kHz down, the carrier moves 200 points up.
    // The other modes' monitor spectra read the mode's trigger set-up as well (LTE TDD: its own class, gated set-up).
    [Theory]
    [InlineData("SA")]
    [InlineData("LTEADVTDD")]
    public void MonitorSpectrumShowsTheCarrierInItsTrace(string mode)
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL " + mode);
        session.Execute(":CONF:MON");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var trace = Values(session.Execute(":FETC:MON?"));
        Assert.Equal(1001, trace.Length);
        Assert.Equal(500, System.Array.IndexOf(trace, trace.Max()));
        Assert.InRange(trace.Max(), -10.5, -9.5);
        Assert.True(trace[0] < -100);
        session.Execute(":FREQ:CENT 999.8 MHz");
        session.Execute(":INIT");
        trace = Values(session.Execute(":FETC:MON?"));
        Assert.Equal(700, System.Array.IndexOf(trace, trace.Max()));
    }

    // The WiMAX monitor spectrum's preset gates on the periodic timer, which it syncs to the frame.
    [Fact]
    public void WimaxMonitorSpectrumGatesOnThePeriodicTimer()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WiMAX");
        session.Execute(":CONF:MON");
        Assert.Equal("PERIODICTIMER", session.Execute(":SWE:EGAT:SOUR?"));
    }

    // Log plot (swept phase noise): the carrier is found at 1 GHz, -10 dBm; a clean carrier's phase noise is the
    // noise floor in 1 Hz (-174 dBm/Hz plus the 15 dB noise figure) below it, -149 dBc/Hz at every offset.
    [Fact]
    public void LogPlotReadsTheNoiseRelativeToTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":CONF:LPL");
        session.Execute(":TRAC2:LPL:TYPE SMO");
        session.Execute(":FREQ:CARR 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var values = Values(session.Execute(":FETC:LPL?"));
        Assert.Equal(-10, values[0]);
        Assert.Equal(1e9, values[1]);
        Assert.Equal(-149, values[5]);
        Assert.Equal(-149, values[6]);
    }

    // Swept spectrum: Couple All sets every listed auto on, though a parameter's rule refuses its new value.
    [Fact]
    public void CoupleAllSkipsARefusedAuto()
    {
        var dd = new Keysight.SA.Data.DataDictionary();
        var sweepTimeAuto = new RefusedBoolean();
        var vbwAuto = new Keysight.SA.Data.BooleanParameter();
        var detectorAuto = new Keysight.SA.Data.BooleanParameterArray { Size = 2 };
        dd.Add("Sweep Time Auto", sweepTimeAuto);
        dd.Add("VbwMode", vbwAuto);
        dd.Add("Detector Auto", detectorAuto);
        var action = (BriroDor.GPSA.IAutoCoupleAction)System.Activator.CreateInstance(
            typeof(GPSAMeasurement).Assembly.GetType("BriroDor.GPSA.AutoCoupleAction"), dd);
        dd["SuppressAllAutoMessage"] = true;

        action.DoAutoCouple(BriroDor.Types.CoupleType.CoupleTypeAll);

        Assert.True(vbwAuto.Value);
        Assert.True(detectorAuto[1].Value);
    }

    class RefusedBoolean : Keysight.SA.Data.BooleanParameter
    {
        protected override bool Coerce(bool value) => throw new Keysight.Ccl.Api.UI.ConstraintException();
    }

    // Swept spectrum: with the ADC dither set by hand, FFT sweeps wider than 900 MHz take away its High choice.
    [Fact]
    public void ManualDitherLosesHighInAWideFftSweep()
    {
        var dd = new Keysight.SA.Data.DataDictionary();
        var dither = new BriroDor.GPSA.AdcDitherEnumParam { Value = BriroDor.Types.OnOffHighAuto.High };
        var sweepType = new Keysight.SA.Data.EnumParameter<BriroDor.Types.AcquisitionTech> { Value = BriroDor.Types.AcquisitionTech.swept };
        var fftWidth = new Keysight.SA.Data.FrequencyParameter { Value = 1e6 };
        dd.Add("Adc Dither", dither);
        dd.Add("Adc Dither Auto", new Keysight.SA.Data.BooleanParameter());
        dd.Add("Sweep Type", sweepType);
        dd.Add("FftWidth", fftWidth);
        dd.Add("PlatformDatabase", new System.Collections.Hashtable { ["ADCDitherHighAvail"] = true });
        var rule = new BriroDor.GPSA.Deps.AdcDitherOnDepInfo(dd);
        rule.FirstChange();
        Assert.True(dither.HighEnabled);

        sweepType.Value = BriroDor.Types.AcquisitionTech.fft;
        fftWidth.Value = 1e9;
        rule.Adjust();

        Assert.False(dither.HighEnabled);
    }

    // Swept spectrum: where the platform has stepped buckets, the start and stop defaults of the RF input follow its
    // 1 GHz centre and 160 MHz span defaults.
    [Fact]
    public void SteppedBucketsStartAndStopDefaultsFollowTheirCentreAndSpan()
    {
        var dd = new Keysight.SA.Data.DataDictionary();
        var platform = BriroDor.PlatformDatabase.SimulatedPlatformDatabase.Create();
        platform["CFDefault"] = 1.8e9;
        platform["SteppedBucketsAvailable"] = true;
        dd.Add("PlatformDatabase", platform);
        var active = new Keysight.SA.Data.ActiveDatabase();
        active["CurrentCfUiClipMin"] = 0;
        active["CurrentCfUiClipMax"] = 3.6e9;
        dd.Add("ActiveDB", active);
        dd.Add("Input Port", new Keysight.SA.Data.EnumParameter<BriroDor.Types.SignalInput> { Value = BriroDor.Types.SignalInput.RF });
        dd.Add("RF Input Port", new Keysight.SA.Data.EnumParameter<BriroDor.Types.RfInputPort> { Value = BriroDor.Types.RfInputPort.Input1 });
        dd.Add("Center Frequency UI", new Keysight.SA.Data.InputFreqSetParameter { Value = 1e9 });
        dd.Add("ZeroSpanBoolean", new Keysight.SA.Data.BooleanParameter());
        foreach (var name in new[] { "Center Frequency", "Frequency Offset", "Frequency Offset RF", "Span", "Start Frequency", "Stop Frequency",
            "Start Frequency UI", "Stop Frequency UI", "Center Frequency Step", "ZoneCenter", "LastSpan" })
            dd.Add(name, new Keysight.SA.Data.FrequencyParameter());
        new BriroDor.GPSA.Deps.CurrentCFMinMaxDepInfo(dd).LoadSpanStuff("SpanDefault", "SpanMax");

        Assert.Equal(920e6, dd.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Start Frequency").DefaultValue);
        Assert.Equal(1080e6, dd.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Stop Frequency").DefaultValue);
    }

    // A delta marker read in volts shows the ratio of the two levels.
    [Fact]
    public void DeltaMarkerInVoltsReadsAsARatio()
    {
        var markerY = new Keysight.SA.Data.AmplitudeParameter { AmplitudeUnit = new Keysight.SA.Data.AmplitudeUnitParameter(), FormattedValue = "2.000 V" };
        markerY.AmplitudeUnit.Value = Keysight.SA.Data.AntennaAmplitudeUnit.Volt;
        Assert.EndsWith("(V/V)", MarkerUtilities.ConstructMarkerYReadoutString(markerY, true));
    }

    // A trace export whose data fails to be written reports the failure, though its file then closes.
    [Fact]
    public void TraceExportThatFailsReportsTheFailure()
    {
        var dd = new Keysight.SA.Data.DataDictionary();
        dd.Add("Impedance", new Keysight.SA.Data.ImpedanceParameter());
        dd.Add("Frequency Offset", new Keysight.SA.Data.FrequencyParameter());
        dd.Add("DisplayTitle", new Keysight.SA.Data.StringParameter());
        var file = System.IO.Path.GetTempFileName();
        Assert.False(new FailingTraceExporter(new MetaDataCollection(dd)).ExportTo(file, new TraceResult[0]));
        System.IO.File.Delete(file);
    }

    class FailingTraceExporter : TraceExporterBase
    {
        public FailingTraceExporter(MetaDataCollection metaData) : base(metaData) { }
        protected override void ExportData(TraceResult[] traceResults, BriroDor.Serialize.StreamWriterEx sw) => throw new System.IO.IOException("trace lost");
    }

    // Monitor spectrum gated by the periodic timer (protocol gate) synced to external 1 or 2: the engine syncs to the
    // input whose level it is given.
    [Theory]
    [InlineData(BriroDor.Types.PeriodTrigSyncSource.Ext1)]
    [InlineData(BriroDor.Types.PeriodTrigSyncSource.Ext2)]
    public void MonitorSpectrumGateSyncsToTheChosenInput(BriroDor.Types.PeriodTrigSyncSource sync)
    {
        var session = new Host.Session();
        session.Execute(":CONF:MON");
        session.Execute(":SWE:EGAT ON");
        session.Execute(":SWE:EGAT:SOUR PROTOCOL");
        session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Periodic Timer Sync Source").Value = sync;
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var mac = (BriroDor.MAC.MonitorSpectrum)typeof(MonitorSpectrum.MonitorSpecMeasurement).GetField("m_macMeas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(session.Measurement);
        Assert.Equal(sync, mac.FrameTriggerSyncSource);
    }
}

using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The modulation accuracy measurements of the cellular standards, each job as a user's session
// through the start on the simulated carrier (1 GHz, -10 dBm).
public class ModulationAccuracyJobTests
{
    // The answer's values; one past the range of a double (a -MaxValue "no result" rounded to 15 digits) as NaN.
    static double[] Fetch(Host.Session session, string query) =>
        session.Execute(query).Split(',').Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();

    static Host.Session Run(string mode, params string[] lines)
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL " + mode);
        foreach (var line in lines) session.Execute(line);
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        return session;
    }

    // QPSK EVM: an ideal signal has no error; the frequency error is the carrier's offset from the tuning.
    [Fact]
    public void QpskEvmAnswersNoErrorAndTheCarriersFrequencyOffset()
    {
        var session = Run("SA", ":CONF:EVMQ", ":FREQ:CENT 1.0001 GHz");
        var values = Fetch(session, ":FETC:EVMQ1?");
        Assert.Equal(11, values.Length);
        Assert.Equal(0, values[0]);
        Assert.Equal(-100e3, values[8], 0);
    }

    // EDGE EVM: an ideal 8PSK burst has no error; the frequency error is the carrier's offset from the tuning and
    // fails its 20 kHz off limit test.
    [Fact]
    public void EdgeEvmAnswersNoErrorAndTheCarriersFrequencyOffset()
    {
        var session = Run("GSM", ":CONF:EEVM", ":FREQ:CENT 0.99998 GHz");
        var summary = Fetch(session, ":FETC:EEVM1?");
        Assert.Equal(15, summary.Length);
        Assert.Equal(0, summary[1]);
        Assert.Equal(20e3, summary[10], 0);
        Assert.Equal(1, Fetch(session, ":FETC:EEVM6?")[4]);
    }

    // Combined GSM: the phase and frequency error of an ideal burst at the list's first frequency (1 GHz, the
    // carrier's): no phase error, no frequency error, no I/Q offset; the burst's power and the ORFS carrier power
    // are the carrier's (their places in the results are in the header's section of the frequency).
    [Fact]
    public void CombinedGsmAnswersThePhaseAndFrequencyErrorOfTheCarrier()
    {
        var session = Run("GSM", ":CONF:CGSM");
        var values = Fetch(session, ":FETC:CGSM1?");
        Assert.Equal(new double[] { 0, 0, 0, 0, 0, 0, 0, 0, -100, -100 }, values.Take(10));
        var header = Fetch(session, ":FETC:CGSM2?");
        Assert.Equal(1e9, header[25]);
        Assert.Equal(-10, values[(int)header[21]], 3);
        Assert.Equal(-10, values[(int)header[23] + 2], 3);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // cdma2000 code domain markers: a delta marker on the chip power trace (the carrier's -10 dBm at every chip)
    // whose reference sits at X 0.5 on the code domain trace (point 1, no power) reads the reference's point.
    [Fact]
    public void CodeDomainDeltaMarkerReadsItsReferenceOnTheReferencesTrace()
    {
        var session = Run("SA", ":CONF:CDP", ":FREQ:CENT 1 GHz");
        session.Execute(":CALC:CDP:MARK1:MODE POS");
        session.Execute(":CALC:CDP:MARK1:X 0.5");
        session.Execute(":CALC:CDP:MARK2:TRAC CPOW");
        session.Execute(":CALC:CDP:MARK2:MODE DELT");
        session.Execute(":CALC:CDP:MARK2:REF 1");
        session.Execute(":CALC:CDP:MARK2:X 0");
        Assert.Equal(90, Fetch(session, ":CALC:CDP:MARK2:Y?")[0], 3);
    }

    // Code domain power (cdma2000): an ideal base station signal has all of its power in the pilot (code 0);
    // the total power is the carrier's when it lies in the channel.
    [Fact]
    public void CodeDomainPowerPutsTheCarriersPowerInThePilot()
    {
        var session = Run("SA", ":CONF:CDP", ":FREQ:CENT 1 GHz");
        var scalars = Fetch(session, ":FETC:CDP1?");
        Assert.InRange(scalars[4], -10.5, -9.5);
        Assert.Equal(1, scalars[13]);
        var codes = Fetch(session, ":FETC:CDP2?");
        Assert.Equal(0, codes[0]);
        Assert.True(codes.Skip(1).All(c => c <= -100));

        // 1xEV-DO forward link: the total power and the one active channel.
        session = Run("Cdma1xev", ":CONF:CDP", ":FREQ:CENT 1 GHz");
        scalars = Fetch(session, ":FETC:CDP1?");
        Assert.InRange(scalars[0], -10.5, -9.5);
        Assert.Equal(1, scalars[6]);

        // W-CDMA: the total power by chips and by code domain, and the one active channel.
        session = Run("WCDMA", ":CONF:CDP", ":FREQ:CENT 1 GHz");
        scalars = Fetch(session, ":FETC:CDP1?");
        Assert.InRange(scalars[4], -10.5, -9.5);
        Assert.InRange(scalars[5], -10.5, -9.5);
        Assert.Equal(1, scalars[14]);
    }

    // W-CDMA symbol boundary list: a channel under the INIT entry's code (code 2 at 15 ksps lies in code 1 at
    // 30 ksps) is refused as a conflict; replacing an entry with its own code is not.
    [Fact]
    public void CodeDomainChannelListChecksOverlapsAgainstItsEntries()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WCDMA");
        session.Execute(":CONF:CDP");
        session.Execute(":CDP:SBO:LIST:INIT 30000,1,QPSK");
        session.Execute(":CDP:SBO:LIST:APP 15000,2,QPSK");
        Assert.StartsWith("-200,", session.Execute(":SYST:ERR?"));
        session.Execute(":CDP:SBO:LIST:REPL 1,30000,1,QPSK");
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // cdma2000 code domain markers: a base station's code domain trace has two points a code, so a marker at
    // X 0.5 reads point 1 (no power); a delta marker on top of its reference reads no difference.
    [Fact]
    public void CodeDomainDeltaMarkerOnItsHalfCodeReferenceReadsNoDifference()
    {
        var session = Run("SA", ":CONF:CDP", ":FREQ:CENT 1 GHz");
        session.Execute(":CALC:CDP:MARK1:MODE POS");
        session.Execute(":CALC:CDP:MARK1:X 0.5");
        Assert.Equal(-100, Fetch(session, ":CALC:CDP:MARK1:Y?")[0]);
        session.Execute(":CALC:CDP:MARK2:MODE DELT");
        session.Execute(":CALC:CDP:MARK2:REF 1");
        session.Execute(":CALC:CDP:MARK2:X 0");
        Assert.Equal(0, Fetch(session, ":CALC:CDP:MARK2:Y?")[0]);
    }

    // Modulation accuracy (rho): an ideal signal has rho 1 and no error (cdma2000); the 1xEV-DO reverse link
    // measures the carrier's power in its slots.
    [Fact]
    public void RhoIsOneForTheCarrierInTheChannel()
    {
        var session = Run("SA", ":CONF:RHO", ":FREQ:CENT 1 GHz");
        var values = Fetch(session, ":FETC:RHO1?");
        Assert.Equal(1, values[6]);
        Assert.Equal(0, values[0]);

        session = Run("Cdma1xev", ":CONF:TRHO", ":RAD:STAN:DEV MS", ":FREQ:CENT 1 GHz");
        values = Fetch(session, ":FETC:TRHO1?");
        Assert.Equal(1, values[6]);
        Assert.InRange(values[20], -10.5, -9.5);

        // 1xEV-DO forward link (I and Q bars combined, the default): rho 1, the carrier's offset from the tuning as
        // frequency error, no result (NaN) for the results over all channels, which a display of one channel type leaves
        // out, and a code domain display that takes one field a code.
        session = Run("Cdma1xev", ":CONF:RHO", ":FREQ:CENT 1.00001 GHz");
        values = Fetch(session, ":FETC:RHO1?");
        Assert.Equal(1, values[6]);
        Assert.Equal(-10e3, values[5], 0);
        Assert.Equal("NaN", session.Execute(":FETC:RHO1?").Split(',')[9]);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));

        // W-CDMA: rho 1 and the carrier's power; off the channel nothing synchronises.
        session = Run("WCDMA", ":CONF:RHO", ":FREQ:CENT 1 GHz");
        values = Fetch(session, ":FETC:RHO1?");
        Assert.Equal(1, values[6]);
        Assert.InRange(values[12], -10.5, -9.5);
        session = Run("WCDMA", ":CONF:RHO", ":FREQ:CENT 1.1 GHz");
        Assert.NotEqual(1, Fetch(session, ":FETC:RHO1?")[6]);
    }

    // W-CDMA rho: when the capture's first slot is inactive (its PCG index the -999 marker), the published slot
    // numbers count on from the first active slot's index, within the 15-slot frame.
    [Fact]
    public void WcdmaRhoSlotNumbersCountFromTheFirstActiveSlot()
    {
        var session = Run("WCDMA", ":CONF:RHO", ":FREQ:CENT 1 GHz");
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        var generator = typeof(WcdmaRho.RhoWcdmaMeasurement).GetField("m_ResultsGenerator", flags).GetValue(session.Measurement);
        var slots = (double[])generator.GetType().GetMethod("CreateSlotIndexArray", flags).Invoke(generator, new object[] { new double[] { -999, 14, 0 }, 3 });
        Assert.Equal(new double[] { 13, 14, 0 }, slots);
    }

    // 1xEV-DO rho markers: a marker that is off has no X (NaN); moving another marker to another trace refreshes
    // every marker's X step and leaves it so (forward and reverse link).
    [Fact]
    public void RhoMarkerThatIsOffKeepsNoXWhenAnotherMarkerChangesTrace()
    {
        var session = Run("Cdma1xev", ":CONF:RHO", ":FREQ:CENT 1 GHz");
        session.Execute(":CALC:RHO:MARK1:TRAC MERR");
        Assert.Equal("NaN", session.Execute(":CALC:RHO:MARK2:X?"));

        session = Run("Cdma1xev", ":CONF:TRHO", ":RAD:STAN:DEV MS", ":FREQ:CENT 1 GHz");
        session.Execute(":CALC:TRHO:MARK1:MODE POS");
        session.Execute(":CALC:TRHO:MARK1:TRAC MERR");
        Assert.Equal("NaN", session.Execute(":CALC:TRHO:MARK3:X?"));
    }

    // 1xEV-DO forward link rho: a limit preset other than the default sets the data channel's lower active power
    // limit to the standard's -15.55 dB, its default.
    [Fact]
    public void RhoLimitPresetSetsTheStandardsDataActivePowerLimit()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Cdma1xev");
        session.Execute(":CONF:RHO");
        session.Execute(":CALC:RHO:LIM:PRES ANOR");
        Assert.Equal(-15.55, Fetch(session, ":CALC:RHO:LIM:DATA:LOW?")[0]);
    }

    // TD-SCDMA modulation: an ideal signal in the channel has rho 1, at the carrier's power.
    [Fact]
    public void TdscdmaModulationAnswersRhoAndTheCarriersPower()
    {
        var values = Fetch(Run("TD-SCDMA", ":CONF:EVM", ":FREQ:CENT 1 GHz"), ":FETC:EVM1?");
        Assert.Equal(1, values[1]);
        Assert.InRange(values[33], -10.5, -9.5);
    }

    // Combined W-CDMA: with its rho part on, rho 1 and the carrier's power at each frequency measured.
    [Fact]
    public void CombinedWcdmaAnswersRhoAndPowerOfTheCarrier()
    {
        var session = Run("WCDMA", ":CONF:CWCD", ":FREQ:CENT 1 GHz", ":CWCD:RHO ON");
        var values = Fetch(session, ":FETC:CWCD1?");
        Assert.Equal(1, values[6]);
        Assert.InRange(values[11], -10.5, -9.5);
    }

    // Combined W-CDMA: leaving Range acquisition with ACP on widens the capture interval to ACP's calc length.
    [Fact]
    public void CombinedWcdmaCaptureIntervalCoversAcpAfterLeavingRangeAcquisition()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WCDMA");
        session.Execute(":CONF:CWCD");
        var method = session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<BriroDor.MAC.CombinedWcdma.AcqMethod>>("AcquisitionMethod");
        method.Value = BriroDor.MAC.CombinedWcdma.AcqMethod.Range;
        session.Execute(":CWCD:ACP:SWE:LENG 8 ms");
        Assert.Equal(0.005, Fetch(session, ":CWCD:CAPT?")[0]);
        method.Value = BriroDor.MAC.CombinedWcdma.AcqMethod.OneFrame;
        Assert.Equal(0.008, Fetch(session, ":CWCD:CAPT?")[0]);
    }

    // Combined W-CDMA: its display settings take their remote commands, e.g. the I/Q chips of the constellation.
    [Fact]
    public void CombinedWcdmaDisplaySettingsTakeTheirCommands()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WCDMA");
        session.Execute(":CONF:CWCD");
        session.Execute(":DISP:CWCD:VIEW1:WIND2:TRAC:IQCH 1000");
        Assert.Equal("1000", session.Execute(":DISP:CWCD:VIEW1:WIND2:TRAC:IQCH?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Capture buffer (the I/Q capture that the code domain and modulation measurements share): recalling a file that
    // is not a capture fails and keeps the capture the application holds.
    [Fact]
    public void CaptureBufferRecallOfABadFileKeepsTheCapture()
    {
        var app = new BriroDor.Application.IQCaptureApplication();
        var capture = new Keysight.NativeMemory.Arrays.SingleArray(4);
        app.IQDataTable["DataFloat"] = capture;
        var path = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(path, "not a capture");
        try
        {
            Assert.False(new CaptureRecall(app).Recall(path));
        }
        finally
        {
            System.IO.File.Delete(path);
        }
        Assert.Same(capture, app.IQDataTable["DataFloat"]);
    }

    class CaptureRecall : BriroDor.Application.CaptureBufferSerializerBase
    {
        public CaptureRecall(BriroDor.Application.IIQCaptureApplication application) : base("CDMA1XEV", application, "DataFloat") { }
        public bool Recall(string path) => DoImport(path, 0);
    }

    // EDGE EVM limits: a GMSK normal burst whose peak phase error (30 degrees) is over its 20 degree limit fails the
    // limit test, though its RMS phase error (1 degree) passes.
    [Fact]
    public void EdgeEvmGmskPeakPhaseErrorOverItsLimitFails()
    {
        var session = Run("GSM", ":CONF:EEVM", ":FREQ:CENT 1 GHz", ":CALC:EEVM:LIM:TEST ON");
        var d = session.Measurement.DataDictionary;
        d.SafeGet<Keysight.SA.Data.IEnumParameter>("BurstType").Value = BriroDor.Types.GsmBurstType.N;
        d.SafeGet<Keysight.SA.Data.IEnumParameter>("ModScheme").Value = BriroDor.Types.GsmModSchemeType.Gmsk;
        d.SafeGet<Keysight.SA.Data.IDoubleParameter>("SresPhaseErrRmsMax").Value = 1;
        d.SafeGet<Keysight.SA.Data.IDoubleParameter>("SresPhaseErrPeakMax").Value = 30;
        var limitCheck = typeof(EdgeEvm.EdgeEvmMeasurement).GetMethod("LimitCheck", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.True((bool)limitCheck.Invoke(session.Measurement, null));
    }
}

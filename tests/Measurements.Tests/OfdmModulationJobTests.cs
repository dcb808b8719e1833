using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The modulation accuracy measurements of WLAN, WiMAX, broadcast video, digital demodulation and
// flexible capture, each a session through the start on the simulated carrier (1 GHz, -10 dBm).
public class OfdmModulationJobTests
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
        // Configuring and running it on the RF input left no conflict (the trigger source suits the input).
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Custom OFDM filter coefficients saved and loaded again where the decimal separator is a comma: the sample
    // ratio and the coefficients come back as they were.
    [Fact]
    public void CustomOfdmFilterCoefficientsRoundTripUnderACommaDecimalCulture()
    {
        var session = new Host.Session();
        session.Execute(":CONF:CustomOfdmMeasurement");
        var set = session.Measurement.DataDictionary.SafeGet<BriroDor.InstInterfaces.IDataDictionary>("DemodFlexOfdmParamSet0");
        var coefs = set.SafeGet<Keysight.SA.Data.ListParameter>("DemodFlexOfdmMulticarrierFiltArbCoefs");
        var ratio = set.SafeGet<Keysight.SA.Data.DoubleParameter>("DemodFlexOfdmMulticarrierFiltArbCoefsSmpRatio");
        coefs.Value = new Keysight.Ccl.Api.UI.ListValue(new double[] { 0.75, 0.25 });
        ratio.Value = 0.5;
        var serializer = new CustomOfdm.CustomOfdmFilterCoefSerializer(session.Measurement);
        var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".csv");
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        try
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Assert.True(serializer.Export(path, 0));
            coefs.Value = new Keysight.Ccl.Api.UI.ListValue(new double[] { 1.0 });
            ratio.Value = 1;
            Assert.True(serializer.Import(path, 0));
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            System.IO.File.Delete(path);
        }
        Assert.Equal(0.5, ratio.Value);
        Assert.Equal(new[] { 0.75, 0.25 }, ((Keysight.Ccl.Api.UI.ListValue)coefs.Value).ToArray<double>());
    }
    // A Custom OFDM carrier setup file (setx) read where the decimal separator is a comma: a decimal value keeps
    // its point, and an empty string list does not swallow the value after it.
    [Fact]
    public void CustomOfdmCarrierSetupFileIsReadUnderACommaDecimalCulture()
    {
        var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".setx");
        System.IO.File.WriteAllText(path, "<Setup><Measurement><State><Double key=\"Span\" value=\"1.5\" />" +
            "<StringArray key=\"Names\" /><Int32 key=\"Count\" value=\"3\" /></State></Measurement></Setup>");
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Collections.Hashtable data;
        try
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            data = VsaSetupSerializerBase.Deserialize(path, null);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            System.IO.File.Delete(path);
        }
        Assert.Equal(1.5, data["Span"]);
        Assert.Equal(3, data["Count"]);
    }

    // WiMAX OFDMA modulation analysis in the mode's 802.16e-2005 10 MHz set-up: the RCE of the simulated carrier against
    // the noise of the band, its power, and its frequency error against the tuning (10 kHz below it: 10 kHz).
    [Fact]
    public void WimaxOfdmaModAnalysisFollowsTheCarrierAndTheTuning()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WiMAX");
        session.Execute(":CONF:WimaxOfdmaModAnalysisMeasurement");
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        // The run's limit test read its limits (a parameter per element of each limit array) and left no error.
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        var results = Values(session.Execute(":FETC:EVM1?"));
        Assert.InRange(results[0], -90, -60);
        Assert.Equal(0, results[26], 3);
        Assert.Equal(-10, results[44], 1);
        session.Execute(":FREQ:CENT 999.99 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(10000, Values(session.Execute(":FETC:EVM1?"))[26], 0);
    }

    // WiMAX OFDMA modulation analysis tuned 10 kHz above the carrier: the frequency error is -10 kHz, well past the
    // 2 ppm limit (about 2 kHz at 1 GHz), so its limit test fails whatever the sign of the error.
    [Fact]
    public void WimaxOfdmaModAnalysisFailsALargeNegativeFrequencyError()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WiMAX");
        session.Execute(":CONF:WimaxOfdmaModAnalysisMeasurement");
        session.Execute(":FREQ:CENT 1000.01 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(-10000, Values(session.Execute(":FETC:EVM1?"))[26], 0);
        var limit = session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("LimitTestFreqErr");
        Assert.Equal(WimaxOfdmaModAnalysisMeasurement.LimitTestResult.Fail, limit.Value);
    }

    // WiMAX OFDMA absolute flatness upper mask of offset 1 sloped from 2 dB at subcarrier 1 to 4 dB at subcarrier
    // 210: the mask rises 2/209 dB a subcarrier, so subcarrier 209 sits at 2 + 2*208/209 dB.
    [Fact]
    public void WimaxOfdmaModAnalysisSlopedFlatnessMaskReachesItsStopAtTheStopSubcarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WiMAX");
        session.Execute(":CONF:WimaxOfdmaModAnalysisMeasurement");
        var dd = session.Measurement.DataDictionary;
        foreach (var row in new[] { 0, 1 })
        {
            dd.SafeGet<Keysight.SA.Data.IListParameterArray>("SetupAbsSpecUpperMaskStopAuto")[row].Value = new Keysight.Ccl.Api.UI.ListValue(Enumerable.Repeat(WimaxOfdmaModAnalysisMeasurement.ManualAuto.Manual, 6).ToArray());
            dd.SafeGet<Keysight.SA.Data.IListParameterArray>("SetupAbsSpecUpperMaskStop")[row].Value = new Keysight.Ccl.Api.UI.ListValue(new double[] { 4.0, 2.0, 0.0, 0.0, 0.0, 0.0 });
        }
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var mask = dd.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ResAbsSpecFlatnesUpperMaskVec").Value.ToArray();
        Assert.Equal(2 + 2.0 * 208 / 209, mask[mask.Length / 2 + 209], 3);
    }

    // WLAN combined: transmit power of two bursts and modulation accuracy of burst 1. Burst 1's frequency
    // (`:CWLan:CAPT:BURS:FREQ`) is 10 kHz below the carrier: its power is the carrier's, its mod accuracy row that of
    // an ideal signal (its frequency error the carrier's offset, spectral flatness passes); burst 2 holds only noise,
    // and the average of the two is 3 dB below the carrier.
    [Fact]
    public void WlanCombinedAnswersPowerAndModulationOfBurstOne()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WLAN");
        session.Execute(":CONF:CWLan");
        session.Execute(":CWLan:CAPT:BURS:NUMB 2");
        session.Execute(":CWLan:CAPT:BURS:FREQ 999.99 MHz, 1.1 GHz");
        session.Execute(":CWLan:TXP:BURS:STOP 2");
        session.Execute(":CWLan:EVM ON");
        Assert.Equal("1", session.Execute(":CWLan:EVM?"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var all = Values(session.Execute(":FETC:CWLan1?"));
        Assert.Equal(904, all.Length);
        Assert.Equal(-10, all[0], 1);
        Assert.InRange(all[2], -100, -60);
        Assert.Equal(-13, all[72], 1);
        Assert.Equal(10000, all[508], 0);
        Assert.Equal(1, all[508 + 4]);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // WLAN combined: with the result length in auto, the modulation accuracy offset is capped at the maximum result
    // length (60 symbols) less the interval, so offset and interval stay inside the result.
    [Fact]
    public void WlanCombinedCapsTheOffsetAtTheMaximumResultLengthLessTheInterval()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WLAN");
        session.Execute(":CONF:CWLan");
        session.Execute(":CWLan:EVM:TIME:INT 40");
        session.Execute(":CWLan:EVM:TIME:OFFS 100");
        Assert.Equal("20", session.Execute(":CWLan:EVM:TIME:OFFS?"));
    }

    // WLAN EVM: view number 1 is the first view (the polar graph), which every standard shows, so a run posts
    // no error.
    [Fact]
    public void WlanEvmRunsOnItsFirstViewWithoutError()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WLAN");
        session.Execute(":CONF:EVM");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Digital demodulation (ZigBee's offset QPSK): the power of the carrier tuned to, and the EVM of an ideal
    // signal, which is the noise of the band (well below 1 %).
    [Fact]
    public void DigitalDemodulationAnswersTheCarrierPowerAndItsEvm()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL ZigBee");
        session.Execute(":CONF:ZigBeeDDemod");
        session.Execute(":FREQ:CENT 1 GHz");
        // The preset at configure resets the equalizer, whose first pass publishes nothing (its own rule).
        session.Execute(":INIT");
        Assert.Equal("-999", session.Execute(":FETC:ZigBeeDDemod1?").Split(',')[0]);
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var scalars = Values(session.Execute(":FETC:ZigBeeDDemod1?"));
        Assert.InRange(scalars[0], -10.5, -9.5);
        Assert.InRange(scalars[1], 0, 0.1);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Spectral flatness (WLAN): the captured IQ holds the carrier (its magnitude is the -10 dBm into 50 ohm),
    // and an ideal signal is flat, inside both segments' limits: the result is 0 dB at most and least, a pass.
    [Fact]
    public void SpectralFlatnessAnswersTheCapturedCarrierAndAPass()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WLAN");
        session.Execute(":CONF:FLAT");
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var iq = Values(session.Execute(":FETC:FLAT0?"));
        Assert.InRange(System.Math.Sqrt(iq[0] * iq[0] + iq[1] * iq[1]), 0.068, 0.073);
        Assert.Equal(new[] { 0.0, 0.0, 1.0 }, Values(session.Execute(":FETC:FLAT1?")));
    }

    // Spectral flatness: a sync training sequence that the radio standard (802.11a at preset) does not take is put
    // back once, with one error.
    [Fact]
    public void SpectralFlatnessPutsBackARefusedSyncTrainingSequenceOnce()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WLAN");
        session.Execute(":CONF:FLAT");
        session.Execute(":FLAT:STS LONG");
        Assert.Equal("SHOR", session.Execute(":FLAT:STS?"));
        Assert.StartsWith("-200,", session.Execute(":SYST:ERR?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Transmit analysis (Bluetooth), tuned 10 kHz below the carrier. Its packet type detected (at preset): the basic
    // rate results, the burst's power and carrier frequency offset the carrier's, the EDR ones not given; an EDR
    // packet type set: the EDR results instead, the initial offset the carrier's, the DEVM the noise of the band.
    [Fact]
    public void TransmitAnalysisAnswersTheBurstPowerAndOffset()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:TX");
        session.Execute(":FREQ:CENT 999.99 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var basic = Values(session.Execute(":FETC:TX1?"));
        Assert.Equal(-10, basic[0], 1);
        Assert.Equal(10000, basic[10], 0);
        Assert.True(double.IsNaN(basic[13]));
        // The basic rate summary holds the power's maximum, minimum and average slots.
        Assert.Equal(-10, Values(session.Execute(":FETC:TX6?"))[4], 1);
        session.Execute(":TX:PACK:TYPE _2DH1");
        Assert.Equal("EDR", session.Execute(":RAD:STAN?"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var edr = Values(session.Execute(":FETC:TX1?"));
        Assert.True(double.IsNaN(edr[0]));
        Assert.Equal(10000, edr[13], 0);
        Assert.InRange(edr[16], 0, 0.1);
        Assert.Equal(-10, edr[19], 1);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Transmit analysis (Bluetooth) in France, whose channel 0 is at 2454 MHz: a centre above the band reads the
    // top channel of that geography, 26 (2480 MHz).
    [Fact]
    public void TransmitAnalysisChannelAboveTheBandIsTheGeographysTopChannel()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:TX");
        session.Execute(":FREQ:GEOG FRAN");
        session.Execute(":FREQ:CENT 2.5 GHz");
        Assert.Equal(26, Values(session.Execute(":CHAN?"))[0]);
    }

    // Transmit analysis (Bluetooth) over a 75 dBm carrier, its detected peak above 50: Y auto scaling of the RF
    // envelope searches the reference level up to the peak, ends, and holds it at its 30 dBm maximum.
    [Fact]
    public void TransmitAnalysisYAutoScaleOverAVeryStrongCarrierEnds()
    {
        var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        foreach (var key in start.EnvironmentVariables.Keys.Cast<string>().Where(k => k.StartsWith("MONO_") && k != "MONO_IOMAP").ToList())
            start.EnvironmentVariables.Remove(key);
        start.EnvironmentVariables["SIMULATED_CARRIER"] = "2.402e9,75";
        using (var program = System.Diagnostics.Process.Start(start))
        {
            var scale = ":DISP:TX:VIEW1:WIND1:TRAC:Y:";
            program.StandardInput.Write(":INST:SEL Bluetooth\n:CONF:TX\n:FREQ:CENT 2.402 GHz\n:INIT\n*OPC?\n" + scale + "COUP OFF\n" + scale + "COUP ON\n" + scale + "RLEV?\n");
            program.StandardInput.Close();
            var ended = program.WaitForExit(60000);
            if (!ended) program.Kill();
            Assert.True(ended);
            var answers = program.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("Could not load")).ToArray();
            Assert.Equal(new[] { "1", "30" }, answers);
        }
    }

    // Transmit analysis (Bluetooth) on the unmodulated carrier: Y auto scaling of the demod view over its flat zero
    // trace (a range of 0) takes the smallest scale, held at its 1 Hz per division minimum.
    [Fact]
    public void TransmitAnalysisDemodYAutoScaleOverAFlatTraceTakesTheSmallestScale()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:TX");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        session.Execute(":DISP:TX:VIEW2:WIND1:TRAC:Y:COUP OFF");
        session.Execute(":DISP:TX:VIEW2:WIND1:TRAC:Y:COUP ON");
        Assert.Equal(1, Values(session.Execute(":DISP:TX:VIEW2:WIND1:TRAC:Y:PDIV?"))[0]);
    }

    // WLAN in-band spurious (FFT method, a TV-band standard): the channels of 6 MHz from the start frequency hold
    // the carrier in the first (998-1004 MHz) and noise beside it; the total follows the carrier; with the
    // channel number outside the span, the strongest channel is the reference.
    [Fact]
    public void WlanInBandSpuriousAnswersTheChannelPowers()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WLAN");
        session.Execute(":RAD:STAN WLAN_802_11_40MHzChBw");
        session.Execute(":CONF:ACLR");
        session.Execute(":ACLR:FREQ:STAR 997 MHz");
        session.Execute(":ACLR:FREQ:STOP 1015 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var channels = Values(session.Execute(":FETC:ACLR1?"));
        Assert.InRange(channels[0], -10.6, -9.4);
        Assert.InRange(channels[1], -10.6, -9.4);
        Assert.InRange(channels[2], -95, -85);
        var adjacent = Values(session.Execute(":FETC:ACLR2?"));
        Assert.Equal(channels[1], adjacent[1], 6);
        Assert.Equal(channels[2], adjacent[2], 6);
    }

    // WLAN flexible capture (the list sequence, `:CONF:WLS`): burst 1's transmit power, modulation accuracy and combined
    // SEM, as its all-results list gives them (its length, then 3 power, 19 modulation and 46 SEM values a burst), with
    // the burst on the carrier and 10 kHz below it.
    [Fact]
    public void WlanFlexibleCaptureAnswersTheBurstPowerModulationAndMask()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WLAN");
        session.Execute(":CONF:WLS");
        // The second burst frequency is set in the same session: the next run captures at it.
        foreach (var (frequency, error) in new[] { ("1e9", 0.0), ("999.99e6", 10000.0) })
        {
            session.Execute(":WLS:CAPT:BURS:FREQ " + frequency);
            session.Execute(":INIT");
            Assert.Equal("1", session.Execute("*OPC?"));
            var results = Values(session.Execute(":FETC:WLS?"));
            Assert.Equal(69, results.Length);
            Assert.Equal(69, results[0]);
            Assert.Equal(-10, results[1], 1);
            Assert.InRange(results[4], 0, 0.1);
            Assert.Equal(error, results[18], 0);
            Assert.Equal(-10, results[23], 1);
            Assert.InRange(results[32], -100, 0);
            Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        }
    }
}

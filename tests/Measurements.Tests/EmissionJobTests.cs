using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The adjacent channel, emission mask, spurious, harmonics, intercept and in-band emission jobs,
// each a user's session through the start on the simulated carrier (1 GHz, -10 dBm).
public class EmissionJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    static double[] Run(Host.Session session, string fetch)
    {
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        return Values(session.Execute(fetch));
    }

    // Third-order intercept: the tone search finds the carrier as the upper tone; with the tones given, the
    // tones are read where they are set.
    [Fact]
    public void ToiFindsTheCarrierAsATone()
    {
        var session = new Host.Session();
        session.Execute(":CONF:TOI");
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":TOI:FREQ:SPAN 10 MHz");
        var r = Run(session, ":FETC:TOI2?");
        Assert.Equal(13, r.Length);
        Assert.InRange(r[5], 0.9999e9, 1.0001e9);
        Assert.InRange(r[6], -10.5, -9.5);

        session.Execute(":TOI:FREQ:BASE:LOW:AUTO OFF");
        session.Execute(":TOI:FREQ:BASE:LOW 999 MHz");
        session.Execute(":TOI:FREQ:BASE:UPP 1 GHz");
        r = Run(session, ":FETC:TOI2?");
        Assert.Equal(999e6, r[3], 0);
        Assert.True(r[4] < -60);
        Assert.InRange(r[6], -10.5, -9.5);
    }

    // Adjacent channel power: the carrier's power in its integration bandwidth, the first offset's far below it.
    [Fact]
    public void AcpMeasuresTheCarrierAndItsOffsets()
    {
        var session = new Host.Session();
        session.Execute(":CONF:ACP");
        session.Execute(":FREQ:CENT 1 GHz");
        var r = Run(session, ":FETC:ACP?");
        Assert.InRange(r[1], -10.5, -9.5);
        Assert.True(r[4] < -60 && r[5] < -70);

        session.Execute(":FREQ:CENT 1.1 GHz");
        r = Run(session, ":FETC:ACP?");
        Assert.True(r[1] < -60);

        // A second offset, 10 MHz out, turned on through the offset lists: it holds the carrier 10 MHz above the centre.
        session.Execute(":ACP:OFFS:LIST 3 MHz,10 MHz,0,0,0,0");
        session.Execute(":ACP:OFFS:LIST:STAT ON,ON,OFF,OFF,OFF,OFF");
        Assert.Equal("1,1,0,0,0,0", session.Execute(":ACP:OFFS:LIST:STAT?"));
        session.Execute(":FREQ:CENT 990 MHz");
        r = Run(session, ":FETC:ACP?");
        Assert.InRange(r[11], -10.5, -9.5);
        Assert.True(r[1] < -60 && r[9] < -60);
    }

    // Digital cable TV ACP, preset to its J.83/A standard as the host creates it: its 8 MHz offsets, defined edge to
    // edge, are the adjacent 8 MHz channels; with the centre 8 MHz below the carrier the first upper offset holds it.
    [Fact]
    public void DigitalCatvAcpMeasuresTheAdjacentChannelsOfItsStandard()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL DigitalCATV");
        session.Execute(":CONF:ACP");
        session.Execute(":FREQ:CENT 1 GHz");
        var r = Run(session, ":FETC:ACP?");
        Assert.InRange(r[1], -10.5, -9.5);
        Assert.True(r[5] < -70 && r[7] < -70);

        session.Execute(":FREQ:CENT 992 MHz");
        r = Run(session, ":FETC:ACP?");
        Assert.InRange(r[7], -10.5, -9.5);
        Assert.True(r[1] < -60);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Harmonics: with the fundamental given (search off), the simulated input has no harmonics: the
    // distortion is the noise floor's, far below the carrier.
    [Fact]
    public void HarmonicsFindNoDistortionOnAPureCarrier()
    {
        var session = new Host.Session();
        session.Execute(":CONF:HARM");
        session.Execute(":HARM:FREQ:FUND 1 GHz");
        session.Execute(":HARM:FREQ:FUND:AUTO OFF");
        session.Execute(":HARM:BAND:AUTO OFF");
        Assert.Equal("1000000000", session.Execute(":HARM:FREQ:FUND?"));
        var percent = Run(session, ":FETC:HARM1?");
        Assert.InRange(percent[0], 0, 0.1);
        Assert.True(Values(session.Execute(":FETC:HARM2?"))[0] < -60);
    }

    // Harmonics: configured, the fundamental starts at its 1 GHz default.
    [Fact]
    public void HarmonicsFundamentalStartsAtItsDefault()
    {
        var session = new Host.Session();
        session.Execute(":CONF:HARM");
        Assert.Equal("1000000000", session.Execute(":HARM:FREQ:FUND?"));
    }

    // Harmonics: with the range table on and every tone switched off, the centre and span stay where they were.
    [Fact]
    public void HarmonicsRangeTableWithNoToneKeepsCentreAndSpan()
    {
        var session = new Host.Session();
        session.Execute(":CONF:HARM");
        session.Execute(":HARM:RTAB:STAT ON");
        for (int i = 2; i <= 10; i++)
            session.Execute(":HARM:TONE" + i + ":STAT OFF");
        var data = session.Measurement.DataDictionary;
        var centre = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency").Value;
        var span = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Span").Value;
        session.Execute(":HARM:TONE1:STAT OFF");
        Assert.Equal(centre, data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency").Value);
        Assert.Equal(span, data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Span").Value);
    }

    // Harmonics with the fundamental searched: the search runs in the background and the results wait for it;
    // it moves the fundamental from where it was set to the carrier.
    [Fact]
    public void HarmonicsSearchFindsTheCarrierAsTheFundamental()
    {
        var session = new Host.Session();
        session.Execute(":CONF:HARM");
        session.Execute(":HARM:FREQ:FUND 500 MHz");
        session.Execute(":HARM:FREQ:FUND:AUTO ON");
        var percent = Run(session, ":FETC:HARM1?");
        Assert.Equal(1e9, Values(session.Execute(":HARM:FREQ:FUND?"))[0], 0);
        Assert.InRange(percent[0], 0, 0.1);
    }

    // Spectrum emission mask: the reference channel holds the carrier; moved 3 MHz off the centre, the carrier
    // leaves the reference channel and its power is the lower offset B's (the third offset result).
    [Fact]
    public void SemFindsTheCarrierInTheReferenceOrTheOffset()
    {
        var session = new Host.Session();
        session.Execute(":CONF:SEM");
        session.Execute(":FREQ:CENT 1 GHz");
        var r = Run(session, ":FETC:SEM?");
        Assert.InRange(r[1], -10.5, -9.5);
        Assert.True(r[11] < -60 && r[21] < -60);

        session.Execute(":FREQ:CENT 1.003 GHz");
        r = Run(session, ":FETC:SEM?");
        Assert.True(r[1] < -60);
        Assert.InRange(r[21], -10.5, -9.5);

        // With a reference resolution of 3 kHz, narrower than the carrier trace's point spacing, the power is the same.
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":SEM:BAND 3 kHz");
        r = Run(session, ":FETC:SEM?");
        Assert.InRange(r[1], -10.5, -9.5);
    }

    // Spurious emissions: of the default ranges, the one from 800 MHz to 1 GHz holds the carrier, listed as its one
    // spur at its frequency and level, over the range's -50 dBm limit.
    [Fact]
    public void SpuriousListsTheCarrierAsASpur()
    {
        var session = new Host.Session();
        session.Execute(":CONF:SPUR");
        var r = Run(session, ":FETC:SPUR?");
        Assert.Equal(7, r.Length);
        Assert.Equal(new double[] { 1, 1, 5, 1e9 }, r.Take(4));
        Assert.InRange(r[4], -10.5, -9.5);
        Assert.Equal(0, r[6]);

        // The fifth range set through the range lists, 900.1234 MHz to 1.1 GHz at 100 kHz: its points miss 1 GHz, and the
        // point whose bucket holds the carrier shows it at its level.
        session.Execute(":SPUR:FREQ:STAR 1920 MHz,1893.5 MHz,2100 MHz,2175 MHz,900.1234 MHz");
        session.Execute(":SPUR:FREQ:STOP 1980 MHz,1919.6 MHz,2101.5 MHz,2180 MHz,1100 MHz");
        session.Execute(":SPUR:BAND 1.2 MHz,510 kHz,100 kHz,100 kHz,100 kHz");
        r = Run(session, ":FETC:SPUR?");
        Assert.Equal(7, r.Length);
        Assert.InRange(r[3], 0.9998e9, 1.0002e9);
        Assert.InRange(r[4], -10.5, -9.5);
    }

    // In-band emission (Bluetooth): the power of each 1 MHz channel around the transmit channel (channel 0, 2402 MHz).
    // The carrier is put there, at -20 dBm, in a program of its own (the simulated carrier is set once a process):
    // it fills the middle channel, then the channel 2 MHz below when the transmit channel moves up one; no channel
    // breaks its limit. The Bluetooth ACP finds it in the transmit channel, none 1 MHz either side, and no exception.
    [Fact]
    public void InBandEmissionMeasuresTheChannelsAroundTheTransmitChannel()
    {
        var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        foreach (var key in start.EnvironmentVariables.Keys.Cast<string>().Where(k => k.StartsWith("MONO_") && k != "MONO_IOMAP").ToList())
            start.EnvironmentVariables.Remove(key);
        start.EnvironmentVariables["SIMULATED_CARRIER"] = "2.402e9,-20";
        using (var program = System.Diagnostics.Process.Start(start))
        {
            program.StandardInput.Write(":INST:SEL Bluetooth\n:CONF:IBEM\n:INIT\n*OPC?\n:FETC:IBEM1?\n:FETC:IBEM2?\n:CHAN 1\n:INIT\n*OPC?\n:FETC:IBEM1?\n:SYST:ERR?\n:CHAN 0\n:CONF:ACP\n:INIT\n*OPC?\n:FETC:ACP2?\n");
            program.StandardInput.Close();
            var answers = program.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("Could not load")).ToArray();
            var errors = program.StandardError.ReadToEnd();
            program.WaitForExit();
            Assert.True(answers.Length == 8, errors);
            var channels = Values(answers[1]);
            Assert.InRange(channels[4], -20.5, -19.5);
            Assert.True(channels[3] < -60 && channels[5] < -60);
            Assert.InRange(Values(answers[2])[1], -20.5, -19.5);
            Assert.Equal(0, Values(answers[2])[4]);
            channels = Values(answers[4]);
            Assert.InRange(channels[2], -20.5, -19.5);
            Assert.True(channels[4] < -60);
            Assert.Equal("+0,\"No error\"", answers[5]);
            var acp = Values(answers[7]);
            Assert.InRange(acp[1], -20.5, -19.5);
            Assert.True(acp[2] < -60 && acp[3] < -60);
            Assert.Equal(0, acp[4]);
        }
    }

    // Bluetooth ACP by its FFT method: the 1 MHz channels around the centre, the carrier in the middle one.
    [Fact]
    public void BluetoothAcpFftMethodMeasuresTheChannelsAroundTheCentre()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:ACP");
        session.Execute(":ACP:METH FFT");
        session.Execute(":FREQ:CENT 1 GHz");
        var channels = Run(session, ":FETC:ACP?");
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        Assert.InRange(channels[4], -10.5, -9.5);
        Assert.True(channels[3] < -60 && channels[5] < -60);
    }

    // Bluetooth ACP by its FFT method, on its first run: the channels past those it measured hold no power (NaN).
    [Fact]
    public void BluetoothAcpFftMethodLeavesTheChannelsItDidNotMeasureEmpty()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:ACP");
        session.Execute(":ACP:METH FFT");
        var channels = Run(session, ":FETC:ACP?");
        Assert.Equal(79, channels.Length);
        Assert.True(double.IsNaN(channels[78]));
    }

    // ACP switched to its FFT method with a 100 kHz RBW: the RBW comes down to the method's 30 kHz.
    [Fact]
    public void AcpFftMethodBringsTheRbwDownTo30kHz()
    {
        var session = new Host.Session();
        session.Execute(":CONF:ACP");
        session.Execute(":ACP:BAND 100 kHz");
        session.Execute(":ACP:METH FFT");
        Assert.Equal("30000", session.Execute(":ACP:BAND?"));
    }

    // In-band spurious (Bluetooth): its display rule runs on each INIT with no error, and the channel at the
    // centre holds the carrier while the channels beside it hold noise, by its FFT method and by its sweep.
    [Fact]
    public void BluetoothInBandSpuriousRunsWithoutAnErrorAndFindsTheCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:IBSP");
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        var channels = Values(session.Execute(":FETC:IBSP?"));
        Assert.InRange(channels[4], -10.5, -9.5);
        Assert.True(channels[3] < -60 && channels[5] < -60);

        // By its sweep method: the channels of the span that the FFT method left (9 MHz), one at a time.
        session.Execute(":IBSP:METH SWE");
        channels = Run(session, ":FETC:IBSP?");
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        Assert.InRange(channels[4], -10.5, -9.5);
        Assert.True(channels[3] < -60 && channels[5] < -60);
    }

    // Y auto scaling of the in-band emission and spurious views over a 55 dBm carrier at the transmit channel:
    // the reference level is searched above the carrier, ends, and is held at its 30 dBm maximum.
    [Theory]
    [InlineData("IBEM", "VIEW1")]
    [InlineData("IBEM", "VIEW2")]
    [InlineData("IBSP", "VIEW1")]
    [InlineData("IBSP", "VIEW2")]
    public void YAutoScaleOverAStrongCarrierEnds(string meas, string view)
    {
        var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        foreach (var key in start.EnvironmentVariables.Keys.Cast<string>().Where(k => k.StartsWith("MONO_") && k != "MONO_IOMAP").ToList())
            start.EnvironmentVariables.Remove(key);
        start.EnvironmentVariables["SIMULATED_CARRIER"] = "2.402e9,55";
        using (var program = System.Diagnostics.Process.Start(start))
        {
            var scale = ":DISP:" + meas + ":" + view + ":WIND1:TRAC:Y:";
            program.StandardInput.Write(":INST:SEL Bluetooth\n:CONF:" + meas + "\n:FREQ:CENT 2.402 GHz\n:INIT\n*OPC?\n" + scale + "COUP OFF\n" + scale + "COUP ON\n" + scale + "RLEV?\n");
            program.StandardInput.Close();
            var ended = program.WaitForExit(60000);
            if (!ended) program.Kill();
            Assert.True(ended);
            var answers = program.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("Could not load")).ToArray();
            Assert.Equal(new[] { "1", "30" }, answers);
        }
    }

    // Transmit band spurs (GSM mode, E-GSM base station at its middle channel, 942.6 MHz): a carrier of -30 dBm at
    // 950 MHz, inside the transmit band, is the worst spur, 7.4 MHz above the centre and 6 dB over the -36 dBm limit.
    // It runs in a program of its own, for the simulated carrier is a setting of the program.
    [Fact]
    public void TxBandSpursFindTheCarrierInTheBand()
    {
        var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        foreach (var key in start.EnvironmentVariables.Keys.Cast<string>().Where(k => k.StartsWith("MONO_") && k != "MONO_IOMAP").ToList())
            start.EnvironmentVariables.Remove(key);
        start.EnvironmentVariables["SIMULATED_CARRIER"] = "950e6,-30";
        using (var program = System.Diagnostics.Process.Start(start))
        {
            try { program.StandardInput.Write(":INST:SEL GSM\n:CONF:TSP\n:FREQ:CENT 942.6 MHz\n:INIT\n*OPC?\n:FETC:TSP1?\n"); program.StandardInput.Close(); }
            catch (System.IO.IOException) { }
            var answers = program.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("Could not load")).ToArray();
            var errors = program.StandardError.ReadToEnd();
            program.WaitForExit();
            Assert.True(answers.Length >= 2, errors);
            Assert.Equal("1", answers[0]);
            var values = Values(answers[1]);
            Assert.InRange(values[0], 7.3, 7.5);
            Assert.InRange(values[1], 5.5, 6.5);
        }
    }

    // In-band emission with the pre-ADC filter on: its bandwidth follows the filter shape, 2.5 times the information
    // bandwidth for Gaussian and 1.25 times for flat top.
    [Fact]
    public void BluetoothInBandEmissionPreAdcFilterFollowsTheShape()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:IBEM");
        var d = session.Measurement.DataDictionary;
        d.SafeGet<Keysight.SA.Data.IBooleanParameter>("PreAdcFilterBwOnOff").Value = true;
        double infoBw = d.SafeGet<Keysight.SA.Data.IFrequencyParameter>("InfoBw").Value;
        var preAdc = d.SafeGet<Keysight.SA.Data.IFrequencyParameter>("PreAdcFilterBw");
        Assert.Equal(2.5 * infoBw, preAdc.Value);
        session.Execute(":IBEM:BAND:SHAP FLAT");
        Assert.Equal(1.25 * infoBw, preAdc.Value);
    }

    // In-band spurious by its sweep, gated by the periodic timer synced to external 1 or 2: the engine syncs to the
    // input whose level it is given.
    [Theory]
    [InlineData(BriroDor.Types.PeriodTrigSyncSource.Ext1)]
    [InlineData(BriroDor.Types.PeriodTrigSyncSource.Ext2)]
    public void BluetoothInBandSpuriousGateSyncsToTheChosenInput(BriroDor.Types.PeriodTrigSyncSource sync)
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL Bluetooth");
        session.Execute(":CONF:IBSP");
        session.Execute(":IBSP:METH SWE");
        session.Execute(":SWE:EGAT ON");
        session.Execute(":SWE:EGAT:SOUR PERIODICTIMER");
        session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Periodic Timer Sync Source").Value = sync;
        Run(session, ":FETC:IBSP?");
        var mac = (BriroDor.MAC.Ibsp.IbspSweep)typeof(IbspMeasurement.IbspMeasurement).GetField("m_sweepMacMeas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(session.Measurement);
        Assert.Equal(sync, mac.FrameTriggerSyncSource);
    }
}

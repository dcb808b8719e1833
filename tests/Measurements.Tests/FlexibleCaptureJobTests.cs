using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The flexible capture (list sequencer) of the SA mode, a session through the start on the simulated
// carrier (1 GHz, -10 dBm).
public class FlexibleCaptureJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    // Its default sequence, one acquisition with one analysis step measuring the basic transmit power: the results of
    // all the sequence (length, valid, sequence integrity, acquisitions; the acquisition's integrity and steps; the
    // step's integrity and measurement bits; the measurement's integrity, result count and results). Tuned to the
    // carrier the step's power is the carrier's; at the acquisition's default 2.412 GHz it is the noise.
    [Fact]
    public void BasicTransmitPowerFollowsTheAcquisitionFrequency()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var noise = Values(session.Execute(":FETC:LSEQ?"));
        Assert.Equal(new double[] { 14, 1, 0, 1, 0, 1, 0, 1, 0, 4 }, noise.Take(10));
        Assert.InRange(noise[12], -120, -60);
        session.Execute(":LSEQ:ACQ1:SET:FREQ 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var carrier = Values(session.Execute(":FETC:LSEQ?"));
        Assert.Equal(-10, carrier[12], 0);
        // The sequence passed: no first failing acquisition.
        Assert.Equal("0", session.Execute(":FETC:LSEQ2?"));
        // The step's measurement bits set remotely are kept by the run (transmit power and frequency error).
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 3");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(3, Values(session.Execute(":FETC:LSEQ?"))[7]);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // A W-CDMA acquisition's step with modulation accuracy: the flexible capture leases the W-CDMA mode's measurements
    // (the start creates that mode's application for it) and reads the step's results under that mode: after the
    // basic transmit power, the modulation accuracy's integrity, result count, rho, peak code domain error, ..., EVM,
    // frequency error.
    [Fact]
    public void WcdmaStepMeasuresModulationAccuracyOfTheLeasedMode()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:FREQ 1 GHz");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN WCDMA");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 4097");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var results = Values(session.Execute(":FETC:LSEQ?"));
        Assert.Equal(4097, results[7]);
        Assert.Equal(-10, results[12], 0);
        Assert.Equal(new double[] { 0, 25 }, results.Skip(14).Take(2));
        Assert.Equal(1, results[16], 3);
        Assert.Equal(0, results[24]);
        session.Execute(":LSEQ:ACQ1:SET:FREQ 999.99 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(10000, Values(session.Execute(":FETC:LSEQ?"))[24], 0);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // A W-CDMA step's ACP and SEM, over the leased measurements' channel and offsets: tuned to the carrier, the channel
    // holds its power, the offsets A (5 MHz) below and above it the noise, the mask's reference is the channel's power
    // and the sequence passes; tuned 5 MHz below it, the carrier lies in the upper offset A and in the mask's offsets,
    // and the sequence fails.
    [Fact]
    public void WcdmaStepMeasuresAcpAndSemOfTheLeasedMode()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:FREQ 1 GHz");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN WCDMA");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 1537");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var results = Values(session.Execute(":FETC:LSEQ?"));
        Assert.Equal(new double[] { 0, 75 }, results.Skip(14).Take(2));
        Assert.Equal(-10, results[17], 0);
        Assert.InRange(results[21], -100, -60);
        Assert.InRange(results[59], -100, -60);
        Assert.Equal(-10, Values(session.Execute(":FETC:LSEQ:ACQ1:AST1:MEAS? SEM,\"TOTALPOWERREF\""))[0], 0);
        Assert.Equal("0", session.Execute(":FETC:LSEQ2?"));
        session.Execute(":LSEQ:ACQ1:SET:FREQ 995 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        results = Values(session.Execute(":FETC:LSEQ?"));
        Assert.Equal(-10, results[60], 0);
        Assert.Equal("1", session.Execute(":FETC:LSEQ2?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // The W-CDMA step follows the leased mode's radio device: with the sequence analyzer's licences refused, a mobile
    // station's step is refused.
    [Fact]
    public void WcdmaStepOfAMobileStationIsRefusedWithoutItsLicence()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL WCDMA");
        session.Execute(":RAD:STAN:DEV MS");
        session.Execute(":INST:SEL SA");
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN WCDMA");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 4097");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Contains("not supported", session.Execute(":SYST:ERR?"));
    }

    // A standard whose mode the start cannot lease (GSM: its phase and frequency error has no measurement class) is
    // refused as not loaded; a leased one is taken.
    [Fact]
    public void StandardOfAModeNotLeasedIsRefused()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN GSM");
        Assert.Contains("not loaded", session.Execute(":SYST:ERR?"));
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN WCDMA");
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // A Bluetooth acquisition's step with ACP (bit 512): the powers of the 1 MHz channels around the acquisition (after
    // the integrity, result count, failed, passed, the transmit channel's power, ..., the first lower channel's), which
    // follow the tuning: at 1 GHz the carrier is in the middle channel, at 1.002 GHz two channels below it. Its transmit
    // analysis (bit 4096) reads the carrier's frequency offset.
    [Fact]
    public void BluetoothStepMeasuresChannelPowersAndFrequencyOffset()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:FREQ 1 GHz");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN BLUETOOTH");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 512");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var centred = Values(session.Execute(":FETC:LSEQ?"));
        Assert.Equal(new double[] { 512, 0, 85, 0, 1 }, centred.Skip(7).Take(5));
        Assert.Equal(-10, centred[12], 0);
        var channels = centred.Skip(16).ToArray();
        int middle = channels.Length / 2;
        Assert.Equal(-10, channels[middle], 0);
        session.Execute(":LSEQ:ACQ1:SET:FREQ 1.002 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        channels = Values(session.Execute(":FETC:LSEQ?")).Skip(16).ToArray();
        Assert.Equal(-10, channels[middle - 2], 0);
        Assert.InRange(channels[middle], -120, -60);
        session.Execute(":LSEQ:ACQ1:SET:FREQ 999.99 MHz");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 4096");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(10000, Values(session.Execute(":FETC:LSEQ?"))[11], 0);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // A cdma2000 step's ACP, rho and QPSK EVM (bits 512, 4096, 8192) over the leased cdma2000 measurements, and a 1xEV-DO
    // step's rho: the carrier's power in the ACP's channel, rho of the signal to noise, the frequency error against the
    // tuning, read by name.
    [Fact]
    public void CdmaStepsMeasureAcpAndRhoOfTheLeasedModes()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:FREQ 1 GHz");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN CDMA2K");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 12801");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(-10, Values(session.Execute(":FETC:LSEQ:ACQ1:AST1:MEAS? ACP,\"TOTALAVGPOWER\""))[0], 0);
        Assert.Equal(new double[] { 1, 0 }, Values(session.Execute(":FETC:LSEQ:ACQ1:AST1:MEAS? MODACC,\"RHO,FREQERROR\"")).Select(v => System.Math.Round(v, 3)));
        session.Execute(":LSEQ:ACQ1:SET:FREQ 999.99 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(10000, Values(session.Execute(":FETC:LSEQ:ACQ1:AST1:MEAS? QPSKEVM,\"FREQERROR\""))[0], 0);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:FREQ 999.99 MHz");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN EVDO");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 4097");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(new double[] { 1, 10000 }, Values(session.Execute(":FETC:LSEQ:ACQ1:AST1:MEAS? MODACC,\"RHO,FREQERROR\"")).Select(v => System.Math.Round(v, 3)));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // An LTE TDD step, leased from the LTE-Advanced TDD mode (the code's LTE mode without the legacy LTE licence): its
    // power vs time (on power the carrier's; the carrier is continuous, so the off power too, over its limit: the
    // sequence fails) and its modulation accuracy under the mode's results (an ideal signal's small EVM, then the
    // frequency error of a tuning 10 kHz below the carrier).
    [Fact]
    public void LteTddStepMeasuresPowerVsTimeAndModulationAccuracyOfTheLeasedMode()
    {
        var session = new Host.Session();
        session.Execute(":CONF:FlexibleCaptureMeasurement");
        session.Execute(":LSEQ:ACQ1:SET:FREQ 1 GHz");
        session.Execute(":LSEQ:ACQ1:SET:RAD:STAN LTE_TDD");
        session.Execute(":LSEQ:ACQ1:AST1:SET:MBIT 4113");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var results = Values(session.Execute(":FETC:LSEQ?"));
        Assert.Equal(new double[] { 0, 36 }, results.Skip(14).Take(2));
        Assert.Equal(-10, results[18], 0);
        Assert.Equal("1", session.Execute(":FETC:LSEQ2?"));
        Assert.Equal(new double[] { 0, 31 }, results.Skip(34).Take(2));
        Assert.InRange(results[43], 0, 0.1);
        session.Execute(":LSEQ:ACQ1:SET:FREQ 999.99 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(10000, Values(session.Execute(":FETC:LSEQ?"))[54], 0);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }
}

using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// Power vs time, transmit power, power steps, timing and ORFS, each run as a user runs it through
// the start on the simulated carrier (1 GHz, -10 dBm).
public class PowerTimingJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    static Host.Session Run(string mode, string meas)
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL " + mode);
        Assert.Null(session.Execute(":CONF:" + meas));
        session.Execute(":FREQ:CENT 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        return session;
    }

    // Transmit power: the mean power of the carrier in the information bandwidth.
    [Fact]
    public void TransmitPowerAnswersTheCarrierPower()
    {
        var values = Values(Run("SA", "TXP").Execute(":FETC:TXP1?"));
        Assert.InRange(values[1], -10.5, -9.5);
    }

    // Transmit power with an absolute threshold: the relative threshold is the level measured from the peak.
    [Fact]
    public void TransmitPowerRelativeThresholdOfAnAbsoluteLevelIsFromThePeak()
    {
        var session = Run("SA", "TXP");
        session.Execute(":TXP:THR:TYPE ABS");
        session.Execute(":TXP:THR -40");
        var d = session.Measurement.DataDictionary;
        Assert.Equal(-40 - d.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_CurrentMaxPoint").Value, d.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("TXP_RelAmpThreshold").Value, 6);
    }

    // RF power: the simulated USB power meter at its address is found and selected; a run reads the carrier's
    // power from it and refers it back through the external loss (10 dB of loss reads 10 dB more).
    [Fact]
    public void RfPowerReadsThePowerMeter()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL SA");
        Assert.Null(session.Execute(":CONF:RFP"));
        session.Execute(":SYST:COMM:PMET:ADDR \"USB0::4660::4096::SIM0001::0::INSTR\"");
        Assert.Equal("\"N1911A\"", session.Execute(":SYST:COMM:PMET:MOD?"));
        var power = session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("RfPower");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.InRange(power.Value, -10.01, -9.99);
        session.Execute(":CORR:LOSS 10");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.InRange(power.Value, -0.01, 0.01);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // RF power on a system whose culture writes a decimal comma: the meter's reading, written with a dot, is still
    // the carrier's power.
    [Fact]
    public void RfPowerReadsThePowerMeterUnderADecimalCommaCulture()
    {
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var session = new Host.Session();
            session.Execute(":INST:SEL SA");
            Assert.Null(session.Execute(":CONF:RFP"));
            session.Execute(":SYST:COMM:PMET:ADDR \"USB0::4660::4096::SIM0001::0::INSTR\"");
            var power = session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("RfPower");
            session.Execute(":INIT");
            Assert.Equal("1", session.Execute("*OPC?"));
            Assert.InRange(power.Value, -10.01, -9.99);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    // Timing: an unmodulated carrier peaks at its power, with no modulation and no on/off ratio.
    [Fact]
    public void TimingAnswersAnUnmodulatedCarrier()
    {
        var values = Values(Run("SA", "TIM").Execute(":FETC:TIM1?"));
        Assert.Equal(1.0, values[0], 6);
        Assert.Equal(0.0, values[3], 6);
        Assert.InRange(values[8], -10.5, -9.5);
    }

    // Timing: the internal preamp takes the standard sense commands, as in the other measurements.
    [Fact]
    public void TimingTakesTheInternalPreampCommands()
    {
        var session = Run("SA", "TIM");
        session.Execute(":POW:GAIN ON");
        Assert.Equal("1", session.Execute(":POW:GAIN?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Timing: the capture takes the information bandwidth (10 MHz by default), so a carrier 2 MHz off the tuning
    // is in it.
    [Fact]
    public void TimingCapturesItsInformationBandwidth()
    {
        var session = Run("SA", "TIM");
        session.Execute(":FREQ:CENT 1.002 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.InRange(Values(session.Execute(":FETC:TIM1?"))[8], -10.5, -9.5);
    }

    // Timing on an instrument with the internal trigger: with the internal source chosen, the trigger delay follows
    // the internal trigger delay the user sets.
    [Fact]
    public void TimingTriggerDelayFollowsTheInternalDelay()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL SA");
        session.Application.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase")["Internal Trigger Available"] = true;
        Assert.Null(session.Execute(":CONF:TIM"));
        session.Execute(":SENS:TIM:TRIG:SOUR INTERNAL");
        session.Execute(":TRIG:INT:DEL 1 ms");
        Assert.Equal(1e-3, session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Trigger Delay").Value, 9);
    }

    // Timing on an instrument with a third external trigger input: with it chosen, the trigger delay state follows
    // that input's delay state.
    [Fact]
    public void TimingTriggerDelayStateFollowsTheThirdExternalInput()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL SA");
        session.Application.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase")["External3 Trigger Available"] = true;
        Assert.Null(session.Execute(":CONF:TIM"));
        session.Execute(":SENS:TIM:TRIG:SOUR EXTERNAL3");
        session.Execute(":TRIG:EXT3:DEL:STAT ON");
        Assert.True(session.Measurement.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Trigger Delay State").Value);
    }

    // Power steps: 10 ms of a steady carrier is 15 WCDMA slots of -10 dBm with no step between them.
    [Fact]
    public void PowerStepsAnswerTheSlotPowers()
    {
        var session = Run("WCDMA", "PCON");
        Assert.Equal(15, Values(session.Execute(":FETC:PCON1?"))[0]);
        Assert.All(Values(session.Execute(":FETC:PCON3?")), p => Assert.InRange(p, -10.5, -9.5));
        Assert.All(Values(session.Execute(":FETC:PCON5?")), d => Assert.InRange(d, -0.01, 0.01));
    }

    // Power steps with the pre-ADC filter on: a Gaussian filter shape widens it from 1.25 to 2.5 times the info bandwidth.
    [Fact]
    public void PowerStepsPreAdcFilterFollowsTheFilterShape()
    {
        var session = Run("WCDMA", "PCON");
        var d = session.Measurement.DataDictionary;
        d.SafeGet<Keysight.SA.Data.IBooleanParameter>("Pre ADC FilterBwO nOff").Value = true;
        session.Execute(":PCON:BAND:TYPE GAUS");
        Assert.Equal(2.5 * d.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Info BW").Value, d.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Pre ADC Filter BW").Value);
    }

    // Power vs time: the idle slot of a steady carrier holds its power all through the captured 182 us burst.
    [Fact]
    public void PowerVsTimeAnswersTheCarrierEnvelope()
    {
        var values = Values(Run("Cdma1xev", "PVT").Execute(":FETC:PVT1?"));
        Assert.InRange(values[1], -10.5, -9.5);
        Assert.InRange(values[7], 180e-6, 185e-6);
    }

    // ORFS: the transmit power is the carrier's power in zero span; the multi-offset results give the carrier
    // at offset 0 and the noise floor of the 30 kHz bandwidth at the 100 kHz offset, tested against the
    // standard's limits (-30 dB at 200 kHz, -60 dB at 400 kHz). Tuned 200 kHz above the
    // carrier, the carrier shows at the lower 200 kHz offset instead.
    [Fact]
    public void OrfsAnswersTheCarrierAndTheOffsetPowers()
    {
        var session = Run("GSM", "ORFS");
        Assert.InRange(Values(session.Execute(":FETC:ORFS7?"))[0], -10.5, -9.5);
        var offsets = Values(session.Execute(":FETC:ORFS1?"));
        Assert.Equal(120, offsets.Length);
        Assert.InRange(offsets[1], -10.5, -9.5);
        Assert.InRange(offsets[5], -120, -100);
        // The limits of the GSM standard's table at each offset (four values an offset: margins, relative, absolute).
        var limits = Values(session.Execute(":FETC:ORFS6?"));
        Assert.Equal(-30, limits[2 * 4 + 2]);
        Assert.Equal(-60, limits[4 * 4 + 2]);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        session.Execute(":FREQ:CENT 1.0002 GHz");
        session.Execute(":INIT");
        offsets = Values(session.Execute(":FETC:ORFS1?"));
        Assert.InRange(offsets[1], -120, -100);
        Assert.InRange(offsets[9], -10.5, -9.5);
    }
}

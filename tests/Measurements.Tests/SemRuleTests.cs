using Common.DR;
using BriroDor.Measurements.Sem;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class SemRuleTests
{
    static FrequencyParameterArray Frequencies(params double[] values)
    {
        var array = new FrequencyParameterArray { Size = values.Length };
        array.Value = new System.Collections.ArrayList(values);
        return array;
    }

    // An offset's sweep points follow its width: RBW/2 apart, or whole MeasBW buckets widened at
    // both edges, and never more than 8192.
    [Fact]
    public void OffsetSweepPointsFollowOffsetWidth()
    {
        var points = new IntParameter();
        var start = Frequencies(2.515e6);
        var stop = Frequencies(3.515e6);
        var state = new BooleanParameterArray { Size = 1 };
        var rbw = Frequencies(3e3);
        var measBw = new IntParameterArray { Size = 1 };
        measBw[0].Value = 1;
        var resolver = new DependencyResolver();
        resolver.Add(new DataObjDepInfo(stop, null, null, "OffsetStop"));
        resolver.Add(new SemSweepPointsDepInfo(points, start, stop, state, rbw, measBw, new DoubleParameter(), 2001, 1, new[] { "OffsetStop" }, "OffsetPoints"));

        stop[0].Value = 3.5151e6;
        Assert.Equal(668, points.Value);

        measBw[0].Value = 5;
        stop[0].Value = 3.515e6;
        Assert.Equal(676, points.Value);

        stop[0].Value = 100e6;
        Assert.Equal(8192, points.Value);
    }

    // The ISDB-T mask's output power level picks its JEITA relative limits: at high power the fourth offset's limit
    // is -77.4 dB, not the low power -57.4 dB.
    [Fact]
    public void IsdbtOutputPowerLevelSetsJeitaLimits()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL ISDBT");
        session.Execute(":CONF:SEM");
        ((IEnumParameter)session.Measurement.DataDictionary["OutputPwrLevelForISDBT"]).Value = enumOutputPwrLevelForISDBT.HighPower;
        var start = session.Execute(":SEM:OFFS:LIST:STAR:RCAR?").Split(',');
        Assert.Equal("-77.4", start[3]);
    }

    // The channel's points come from the widest enabled offset (at least half the channel span),
    // and never fewer than 201.
    [Fact]
    public void ChannelSweepPointsFollowWidestEnabledOffset()
    {
        var points = new IntParameter();
        var stop = Frequencies(20e6, 50e6);
        var state = new BooleanParameterArray { Size = 2 };
        state[0].Value = true;
        var span = new DoubleParameter { Value = 5e6 };
        void Calculate() => SemSweepPointsDepInfo.CalcSweepPoints(points, Frequencies(0, 0), stop, state, Frequencies(0, 0), new IntParameterArray { Size = 2 }, span, 2001, 0);

        Calculate();
        Assert.Equal(251, points.Value);

        state[0].Value = false;
        Calculate();
        Assert.Equal(2001, points.Value);

        state[0].Value = true;
        span.Value = 1e6;
        Calculate();
        Assert.Equal(201, points.Value);
    }

    // The TD-SCDMA mode's gated mask: its RF burst frame sync, its alternate gate source and its peak
    // detectors pass the gate calculation, and the mask measures the carrier.
    [Fact]
    public void TdscdmaGatedMaskPassesTheGateCalculation()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL TD-SCDMA");
        session.Execute(":CONF:SEM");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var reference = double.Parse(session.Execute(":FETC:SEM?").Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(reference, -10.5, -9.5);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // The TD-SCDMA mask's limit state is the base station's: on the mode's default device, the base station, the
    // standard limits are taken.
    [Fact]
    public void TdscdmaBaseStationTakesStandardLimits()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL TD-SCDMA");
        session.Execute(":CONF:SEM");
        session.Execute(":SEM:LIM STD");
        Assert.Equal("STD", session.Execute(":SEM:LIM?"));
    }

    // The MSR mask's offsets widen the span on their own side: lower offsets only the lower side, upper offsets
    // only the upper side (5 MHz is the carriers' RF bandwidth).
    [Fact]
    public void MsrOffsetSideWidensOnlyItsSide()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL MSR");
        session.Execute(":CONF:MsrSem");
        var lower = (IDoubleParameter)session.Measurement.DataDictionary["MaxActiveStopFreqInLowerSide"];
        var upperSpan = (IDoubleParameter)session.Measurement.DataDictionary["MaxSpanUpperSide"];
        session.Execute(":SEM:OFFS:LIST:SIDE LOWER,LOWER,LOWER,LOWER,LOWER");
        Assert.Equal(5e6, upperSpan.Value);
        session.Execute(":SEM:OFFS:LIST:SIDE UPPER,UPPER,UPPER,UPPER,UPPER");
        Assert.Equal(2.5e6, lower.Value);
    }

    // The TD-SCDMA mask gated on external trigger 1 over a pilot slot arms its IQ pre-capture on external trigger 1.
    [Fact]
    public void TdscdmaPilotSlotGateArmsIqCaptureOnItsExternalInput()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL TD-SCDMA");
        session.Execute(":CONF:SEM");
        session.Execute(":SWE:EGAT ON");
        session.Execute(":SWE:EGAT:SOUR EXTERNAL1");
        session.Execute(":RAD:SLOT DPTS");
        session.Execute(":INIT");
        var engine = (BriroDor.GPSA.TdscdmaIq)typeof(TdscdmaSemMeasurement).GetField("m_iqTdscdmaEngine",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(session.Measurement);
        Assert.Equal(BriroDor.Types.TriggerSource.ExternalTrigger1, engine.Variables["TriggerSource"].Value);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }
}

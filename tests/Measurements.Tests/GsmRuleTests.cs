using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Xunit;

namespace BriroDor.Measurements.Tests;

public class GsmRuleTests
{
    // Four carriers, three intervals; the second interval is coupled to the first.
    static (DataDictionary, ListParameter, FrequencyParameterArray, BooleanParameterArray, IntParameter) Carriers()
    {
        var dd = new DataDictionary();
        var list = new ListParameter();
        var intervals = new FrequencyParameterArray { Size = 3 };
        var coupling = new BooleanParameterArray { Size = 3 };
        var selected = new IntParameter { Value = 1 };
        dd.Add("CarrierIntervalList", list);
        dd.Add("CarrierIntervalArray", intervals);
        dd.Add("NumOfCarriers", new IntParameter { Value = 4 });
        dd.Add("CarrierCouplingArray", coupling);
        dd.Add("SelectedCarrier", selected);
        intervals.Value = new System.Collections.ArrayList { 600e3, 600e3, 800e3 };
        coupling[1].Value = true;
        var resolver = new DependencyResolver();
        resolver.Add(new GsmCarrierIntervalListDepInfo(dd));
        resolver.Add(new GsmCarrierIntervalArrayDepInfo(dd));
        return (dd, list, intervals, coupling, selected);
    }

    // A short interval list from SCPI fills coupled cells with the first interval and keeps the
    // others; a differing value for a coupled cell uncouples it.
    [Fact]
    public void IntervalListFillsCoupledCellsAndUncouplesEditedOnes()
    {
        var (_, list, intervals, coupling, _) = Carriers();

        list.Value = new ListValue(300e3);
        Assert.Equal(new[] { 300e3, 300e3, 800e3 }, list.Value.ToArray());
        Assert.Equal(new object[] { 300e3, 300e3, 800e3 }, new object[] { intervals[0].Value, intervals[1].Value, intervals[2].Value });

        list.Value = new ListValue(new[] { 300e3, 400e3 });
        Assert.False(coupling[1].Value);
        Assert.Equal(new[] { 300e3, 400e3, 800e3 }, list.Value.ToArray());
    }

    // Editing the first interval cell mirrors it to coupled cells and into the list; editing a
    // later cell uncouples it.
    [Fact]
    public void IntervalCellEditMirrorsFirstAndUncouplesOthers()
    {
        var (_, list, intervals, coupling, selected) = Carriers();

        intervals[0].Value = 200e3;
        Assert.Equal(new[] { 200e3, 200e3, 800e3 }, list.Value.ToArray());

        selected.Value = 2;
        intervals[1].Value = 250e3;
        Assert.False(coupling[1].Value);
        Assert.Equal(new[] { 200e3, 250e3, 800e3 }, list.Value.ToArray());
    }

    // GSM power vs time measures each slot of its capture: four slots of the steady carrier hold its
    // power, the slots not captured answer -999.
    [Fact]
    public void PowerVsTimeMeasuresEachCapturedSlot()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL GSM");
        session.Execute(":CONF:PVT");
        session.Execute(":PVT:SWE:TIME 4");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var slots = System.Array.ConvertAll(session.Execute(":FETC:PVT7?").Split(','), v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
        Assert.All(System.Linq.Enumerable.Take(slots, 4), p => Assert.InRange(p, -10.5, -9.5));
        Assert.All(System.Linq.Enumerable.Skip(slots, 4), p => Assert.Equal(-999, p));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Combined GSM: a new burst interval caps the burst count at what the longest cycle holds; the
    // slots left after the whole intervals (4 here) take only the continuous bursts (2) of the next.
    [Fact]
    public void BurstIntervalCapsTheBurstsOfTheCyclesTail()
    {
        var dd = new DataDictionary();
        var interval = new TimeParameter { Value = 4.615e-3 };
        var bursts = new IntParameter { MaxValue = 16, Value = 16 };
        dd.Add("MeasCycleTime", new TimeParameter { MaxValue = 7.5e-3 });
        dd.Add("MeasOffset", new TimeParameter());
        dd.Add("NumOfBursts", bursts);
        dd.Add("NumOfContBursts", new IntParameter { Value = 2 });
        dd.Add("BurstInterval", interval);
        new DependencyResolver().Add(new CombinedGsm.BurstIntervalDepInfo(dd));

        interval.Value = 4.616e-3;
        Assert.Equal(4, bursts.Value);
    }
}

using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The noise figure job, a session through the start: the noise source straight at the analyzer's input (no
// device under test), on the simulated input (its noise figure 15 dB).
public class NoiseFigureJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();

    // The host presets the measurement it creates, which resolves the amplifier's frequency list; with the spot ENR the
    // sweep is valid and runs: the uncorrected noise figure is the analyzer's, the corrected one (its own noise taken out)
    // 0 dB, and the cold power follows the resolution bandwidth (a third of it: 4.8 dB less). At a fixed frequency on
    // the carrier, the carrier's power swamps the noise: the noise figure goes up past 90 dB.
    [Fact]
    public void NoiseFigureOfTheAnalyzerFollowsItsNoiseAndBandwidth()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:NFIG"));
        session.Execute(":NFIG:CORR:ENR:MODE SPOT");
        session.Execute(":NFIG:BWID 3 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var wide = Values(session.Execute(":FETC:NFIG?"));
        Assert.Equal(13, wide.Length);
        Assert.InRange(wide[7], 14.9, 15.1);
        Assert.InRange(wide[1], -0.1, 0.1);

        session.Execute(":NFIG:BWID 1 MHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        var narrow = Values(session.Execute(":FETC:NFIG?"));
        Assert.InRange(wide[12] - narrow[12], 4.7, 4.85);
        Assert.InRange(narrow[7], 14.9, 15.1);

        session.Execute(":NFIG:FREQ:MODE FIX");
        session.Execute(":NFIG:FREQ:FIX 1 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.True(Values(session.Execute(":FETC:NFIG?"))[7] > 90);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // READ and MEASure run a sweep of their own, in continuous mode as in single: READ follows a bandwidth change
    // without an INIT (the cold power a third lower), and MEASure answers after its preset of the measurement.
    [Fact]
    public void ReadAndMeasureRunASweepOfTheirOwn()
    {
        var session = new Host.Session();
        session.Execute(":CONF:NFIG");
        session.Execute(":NFIG:FREQ:STOP 2 GHz");
        session.Execute(":NFIG:CORR:ENR:MODE SPOT");
        session.Execute(":NFIG:BWID 3 MHz");
        var wide = Values(session.Execute(":READ:NFIG?"));
        Assert.InRange(wide[7], 14.9, 15.1);

        session.Execute(":INIT:CONT OFF");
        session.Execute(":NFIG:BWID 1 MHz");
        var narrow = Values(session.Execute(":READ:NFIG?"));
        Assert.InRange(wide[12] - narrow[12], 4.7, 4.85);
        Assert.InRange(Values(session.Execute(":MEAS:NFIG?"))[7], 14.9, 15.1);
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // Sweep averaging takes every average in one sweep's set points and counts one at each pass over the frequency
    // list, in the done state after each set point: over three sweeps FETCh answers after INIT.
    [Fact]
    public void SweepAveragingOverThreeSweepsCompletes()
    {
        var session = new Host.Session();
        session.Execute(":CONF:NFIG");
        session.Execute(":NFIG:CORR:ENR:MODE SPOT");
        session.Execute(":NFIG:AVER ON");
        session.Execute(":NFIG:AVER:COUN 3");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.InRange(Values(session.Execute(":FETC:NFIG?"))[7], 14.9, 15.1);
    }

    // An upconverter with a 2 GHz LO measures at 2.01 to 5 GHz, partly above the analyzer's 3.6 GHz: only a list
    // wholly outside its range is refused, so the sweep runs and FETCh answers (it waits for a skipped sweep).
    [Fact]
    public void UpconverterListPartlyInRangeRuns()
    {
        var session = new Host.Session();
        session.Execute(":CONF:NFIG");
        session.Execute(":NFIG:CORR:ENR:MODE SPOT");
        session.Execute(":NFIG:MODE:DUT UPC");
        session.Execute(":NFIG:MODE:UPC:LOSC:FREQ 2 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        var fetch = System.Threading.Tasks.Task.Run(() => session.Execute(":FETC:NFIG?"));
        Assert.True(fetch.Wait(60000));
        Assert.Equal(13, Values(fetch.Result).Length);
    }

    // A down-converter's IF range, set in the IF context, gives the RF range its span and centre as well as its start
    // and stop: with the LO at 30 GHz, the IF 30.1 to 30.3 GHz is the RF 100 to 300 MHz.
    [Fact]
    public void IfRangeOfADownConverterResolvesTheRfRange()
    {
        var session = new Host.Session();
        session.Execute(":CONF:NFIG");
        session.Execute(":NFIG:MODE:DUT DOWN");
        session.Execute(":NFIG:MODE:FREQ:CONT IF");
        session.Execute(":NFIG:FREQ:STAR 30.1 GHz");
        session.Execute(":NFIG:FREQ:STOP 30.3 GHz");
        session.Execute(":NFIG:MODE:FREQ:CONT RF");
        Assert.InRange(Values(session.Execute(":NFIG:FREQ:STAR?"))[0], 99.9e6, 100.1e6);
        Assert.InRange(Values(session.Execute(":NFIG:FREQ:SPAN?"))[0], 199.9e6, 200.1e6);
    }

    // In list mode a down-converter's IF list, entered in the IF context, gives the RF list: with the LO at 30 GHz,
    // the IF 30.1 and 30.3 GHz are the RF 100 and 300 MHz.
    [Fact]
    public void IfListOfADownConverterResolvesTheRfList()
    {
        var session = new Host.Session();
        session.Execute(":CONF:NFIG");
        session.Execute(":NFIG:MODE:DUT DOWN");
        session.Execute(":NFIG:FREQ:MODE LIST");
        session.Execute(":NFIG:MODE:FREQ:CONT IF");
        session.Execute(":NFIG:FREQ:LIST:DATA 30.1 GHz,30.3 GHz");
        session.Execute(":NFIG:MODE:FREQ:CONT RF");
        var rf = Values(session.Execute(":NFIG:FREQ:LIST:DATA?"));
        Assert.Equal(2, rf.Length);
        Assert.InRange(rf[0], 99.9e6, 100.1e6);
        Assert.InRange(rf[1], 299.9e6, 300.1e6);
    }

    // The system LO path takes the multiplier's numerator and denominator under their own keywords, as the sense path.
    [Fact]
    public void SystemLoPathSetsTheMultiplierNumeratorAndDenominator()
    {
        var session = new Host.Session();
        session.Execute(":CONF:NFIG");
        session.Execute(":NFIG:MODE:DUT DOWN");
        session.Execute(":SYST:CONF:LOSC:PAR:MULT:NUM 4");
        session.Execute(":SYST:CONF:LOSC:PAR:MULT:DEN 5");
        Assert.Equal(4, Values(session.Execute(":NFIG:MODE:LOSC:PAR:MULT:NUM?"))[0]);
        Assert.Equal(5, Values(session.Execute(":NFIG:MODE:LOSC:PAR:MULT:DEN?"))[0]);
    }

    // The cold temperature mode and its user flag follow each other: the user mode turns the flag on, the default
    // mode off, and the flag set on gives the user mode.
    [Fact]
    public void ColdTemperatureModeAndUserFlagAgree()
    {
        var session = new Host.Session();
        session.Execute(":CONF:NFIG");
        session.Execute(":NFIG:CORR:TCOL USER");
        Assert.Equal("1", session.Execute(":NFIG:CORR:TCOL:USER?"));
        session.Execute(":NFIG:CORR:TCOL DEF");
        Assert.Equal("0", session.Execute(":NFIG:CORR:TCOL:USER?"));
        session.Execute(":NFIG:CORR:TCOL:USER ON");
        Assert.Equal("USER", session.Execute(":NFIG:CORR:TCOL?"));
    }
}

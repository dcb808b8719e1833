using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The LTE-Advanced and NR5G modes' measurements, each run as a user runs it through the start on the
// simulated carrier (1 GHz, -10 dBm), which sits in the mode's one 20 MHz component carrier.
public class LteJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    static Host.Session Run(string mode, string meas)
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL " + mode);
        Assert.Null(session.Execute(":CONF:" + meas));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        return session;
    }

    // Power vs time: the steady carrier's mean power over the frame.
    [Fact]
    public void LteAdvancedPowerVsTimeAnswersTheCarrierPower()
    {
        var values = Values(Run("LTEADVFDD", "PVT").Execute(":FETC:PVT1?"));
        Assert.InRange(values[2], -10.5, -9.5);
    }

    // Channel power of each component carrier (FETCh 3), beside the total (FETCh 1).
    [Fact]
    public void LteAdvancedChannelPowerAnswersEachCarrier()
    {
        var session = Run("LTEADVFDD", "CHP");
        Assert.InRange(Values(session.Execute(":FETC:CHP1?"))[0], -10.5, -9.5);
        Assert.InRange(Values(session.Execute(":FETC:CHP3?")).Single(), -10.5, -9.5);
    }

    // ACP with the inner offsets of the carrier aggregation: the bars of every inner offset are numbered
    // once, and the carrier's power is reported, measured over the 20 MHz carrier's transmission bandwidth.
    [Fact]
    public void LteAdvancedAcpAnswersTheCarrierPower()
    {
        var session = Run("LTEADVFDD", "ACP");
        var values = Values(session.Execute(":FETC:ACP?"));
        Assert.InRange(values[1], -10.5, -9.5);
        Assert.Equal("18015000", session.Execute(":ACP:CARR:LIST:BAND?"));
        Assert.Equal("20000000", session.Execute(":ACP:CARR:LIST:WIDT?"));
    }

    // CCDF with the LTE-Advanced frame trigger set-up: the carrier's average power.
    [Fact]
    public void LteAdvancedCcdfAnswersTheAveragePower()
    {
        var values = Values(Run("LTEADVFDD", "PST").Execute(":FETC:PST1?"));
        Assert.InRange(values[0], -10.5, -9.5);
    }

    // NR5G ACP (its carrier allocation read through the mode's parameters adapter): the carrier's power, the offsets at the
    // noise floor; with the carrier reference frequency 10 MHz lower, the signal falls in the upper offset B.
    [Fact]
    public void Nr5gAcpAnswersTheCarrierAndFollowsTheReferenceFrequency()
    {
        var session = Run("NR5G", "ACP");
        var values = Values(session.Execute(":FETC:ACP?"));
        Assert.InRange(values[1], -10.5, -9.5);
        Assert.True(values[4] < -60);
        session.Execute(":CCAR:REF 990 MHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        values = Values(session.Execute(":FETC:ACP?"));
        Assert.True(values[1] < -60);
        Assert.InRange(values[11], -10.5, -9.5);
    }

    // NR5G modulation analysis: the first carrier's error summary of the ideal carrier at its reference
    // frequency (no EVM, no frequency error).
    [Fact]
    public void Nr5gModulationAnalysisAnswersTheCarrierErrorSummary()
    {
        var values = Values(Run("NR5G", "EVM").Execute(":FETC:EVM1?"));
        Assert.Equal(13, values.Length);
        Assert.Equal(0.0, values[0], 6);
        Assert.InRange(values[5], -1.0, 1.0);
    }

    // Emission mask with the TDD frame trigger set-up (its periodic timer synced to the frame trigger): the
    // carrier is the reference channel's power, the offsets hold the noise floor.
    [Fact]
    public void LteAdvancedTddSemAnswersTheCarrierInTheReference()
    {
        var values = Values(Run("LTEADVTDD", "SEM").Execute(":FETC:SEM?"));
        Assert.InRange(values[0], -10.5, -9.5);
        Assert.True(values[10] < -60);
    }

    // Spurious emissions with the TDD range table (twenty ranges): the carrier is listed as a spur at its frequency.
    [Fact]
    public void LteAdvancedTddSpuriousListsTheCarrier()
    {
        var values = Values(Run("LTEADVTDD", "SPUR").Execute(":FETC:SPUR?"));
        Assert.Equal(1e9, values[3], 0);
        Assert.InRange(values[4], -10.5, -9.5);
    }

    // Composite EVM: the first carrier's error summary of the ideal carrier (no EVM), its symbol power (OSTP) the
    // carrier's and its frequency error none, at the carrier reference frequency the user sets.
    [Fact]
    public void LteAdvancedCompositeEvmAnswersTheCarrierErrorSummary()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL LTEADVFDD");
        Assert.Null(session.Execute(":CONF:CEVM"));
        session.Execute(":CCAR:REF 1 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var values = Values(session.Execute(":FETC:CEVM?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        Assert.Equal(0.0, values[0], 6);
        Assert.InRange(values[11], -10.5, -9.5);
        Assert.Equal(0.0, values[12], 3);
    }

    // Composite EVM in the RF envelope view, whose engine gives no pre-demod time vector: the run still ends cleanly.
    [Fact]
    public void LteAdvancedCompositeEvmRunsInTheRfEnvelopeView()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL LTEADVFDD");
        Assert.Null(session.Execute(":CONF:CEVM"));
        session.Execute(":DISP:CEVM:VIEW RFEN");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
    }

    // The composite EVM's carrier settings are parameter sets, one per component carrier, which the measurement
    // joins under :CCARrier<n> itself: a value set for one carrier leaves the others'.
    [Fact]
    public void CompositeEvmCarrierSettingsAreKeptPerCarrier()
    {
        var session = new Host.Session();
        session.Execute(":INST:SEL LTEADVFDD");
        Assert.Null(session.Execute(":CONF:CEVM"));
        session.Execute(":CEVM:CCAR2:DLIN:SYNC:CID 7");
        Assert.Equal("7", session.Execute(":CEVM:CCAR2:DLIN:SYNC:CID?"));
        Assert.Equal("0", session.Execute(":CEVM:CCAR0:DLIN:SYNC:CID?"));
        Assert.Equal("\"LTE-A FDD CC 1\"", session.Execute(":CEVM:CCAR1:PSET:NAME?"));
    }

    // The modulation analysis of each duplex mode is made with its engine and settings; it does not run here (its trace
    // views make COM data vectors, README), so its configuration is what is checked.
    [Fact]
    public void LteAdvancedModulationAnalysisConfiguresInBothDuplexModes()
    {
        foreach (var mode in new[] { "LTEADVFDD", "LTEADVTDD" })
        {
            var session = new Host.Session();
            session.Execute(":INST:SEL " + mode);
            Assert.Null(session.Execute(":CONF:EVM"));
            Assert.Equal("+0,\"No error\"", session.Execute(":SYST:ERR?"));
        }
    }
}

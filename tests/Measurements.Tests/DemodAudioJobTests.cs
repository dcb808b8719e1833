using System.Globalization;
using System.Linq;
using Xunit;

namespace BriroDor.Measurements.Tests;

// The jobs of analog demodulation and audio analysis, each a session through the start on the simulated
// carrier (1 GHz, -10 dBm).
public class DemodAudioJobTests
{
    static double[] Values(string answer) => answer.Split(',').Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();

    // FM demodulation tuned 10 kHz above the carrier: the carrier's power in the channel and its frequency
    // error; tuned 100 MHz away, no carrier in the channel.
    [Fact]
    public void FmDemodulationMeasuresTheCarrierPowerAndFrequencyError()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:FM"));
        session.Execute(":FM:BAND:CHAN 100 kHz");
        Assert.Equal("100000", session.Execute(":FM:BAND:CHAN?"));
        session.Execute(":FREQ:CENT 1.00001 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var metrics = Values(session.Execute(":FETC:FM1?"));
        Assert.Equal(1.00001e9, metrics[0], 0);
        Assert.InRange(metrics[1], -10.5, -9.5);
        Assert.InRange(metrics[2], -10000.5, -9999.5);

        session.Execute(":FREQ:CENT 1.1 GHz");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.True(Values(session.Execute(":FETC:FM1?"))[1] < -60);
    }

    // The audio input sees no tone from a 1 GHz carrier: the counter reads nothing, the level is the noise
    // of the audio band, all of it noise (100 % distortion).
    [Fact]
    public void AudioAnalysisOfACarrierOutsideTheAudioBandReadsOnlyNoise()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:AUDF"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.Equal(0, Values(session.Execute(":FETC:AUDF1?"))[0]);

        session.Execute(":CONF:AUDL");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.InRange(Values(session.Execute(":FETC:AUDL1?"))[0], 1e-9, 1e-5);

        session.Execute(":CONF:AUDD");
        session.Execute(":INIT");
        session.Execute("*OPC?");
        Assert.InRange(Values(session.Execute(":FETC:AUDD1?"))[0], -0.1, 0.1);
    }

    // The audio level with a 20 dB attenuation: averaging on reads the same corrected level as averaging off.
    [Fact]
    public void AudioLevelAveragedKeepsTheAttenuationCorrection()
    {
        var session = new Host.Session();
        session.Execute(":CONF:AUDL");
        session.Execute(":MREC:AUD:ATT 20");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        double single = Values(session.Execute(":FETC:AUDL1?"))[0];
        session.Execute(":AUDL:AVER ON");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        Assert.InRange(Values(session.Execute(":FETC:AUDL1?"))[0] / single, 0.9, 1.1);
    }

    // Pulse analysis of the always-on carrier: no pulse edge, so no pulse; the levels are the carrier's.
    [Fact]
    public void PulseAnalysisOfTheCarrierFindsNoPulseAndItsLevel()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:PULS"));
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var summary = Values(session.Execute(":FETC:PULS1?"));
        Assert.Equal(0, summary[0]);
        Assert.InRange(summary[1], -10.5, -9.5);
        Assert.InRange(summary[2], -10.5, -9.5);
    }

    // Pulse playback of a recording saved as a MAT-file elsewhere: its segments are a cell array of unnamed complex
    // arrays, and every sample of both segments reaches the reader's handler.
    [Fact]
    public void PulseRecordingReaderStreamsEverySegmentOfAMatFile()
    {
        static byte[] Element(int type, byte[] data) =>
            System.BitConverter.GetBytes(type).Concat(System.BitConverter.GetBytes(data.Length)).Concat(data)
                .Concat(new byte[(8 - data.Length % 8) % 8]).ToArray();
        static byte[] Matrix(int flags, int columns, string name, params byte[][] parts) =>
            Element(14, Element(6, System.BitConverter.GetBytes(flags).Concat(new byte[4]).ToArray())
                .Concat(Element(5, System.BitConverter.GetBytes(1).Concat(System.BitConverter.GetBytes(columns)).ToArray()))
                .Concat(Element(1, System.Text.Encoding.ASCII.GetBytes(name))).Concat(parts.SelectMany(p => p)).ToArray());
        static byte[] Doubles(params double[] values) => Element(9, values.SelectMany(v => System.BitConverter.GetBytes(v)).ToArray());

        string path = System.IO.Path.GetTempFileName();
        try
        {
            System.IO.File.WriteAllBytes(path, new byte[128].Concat(Matrix(1, 2, "Segments",
                Matrix(0x0806, 2, "", Doubles(1, 2), Doubles(-1, -2)), Matrix(0x0806, 1, "", Doubles(3), Doubles(-3)))).ToArray());
            using (var reader = new Pulse.MatlabFileReader())
            {
                reader.Open(path);
                var samples = new System.Collections.Generic.List<double>();
                reader.ComplexDataReadAction = (i, q) => samples.AddRange(new[] { (double)i, (double)q });
                reader.ReadData("Segments");
                Assert.Equal(new double[] { 1, -1, 2, -2, 3, -3 }, samples);
            }
        }
        finally
        {
            System.IO.File.Delete(path);
        }
    }

    // The rule the demodulations share their results by: AM reports the carrier's power but no frequency
    // error, where FM, tuned the same, reports one.
    [Fact]
    public void AmDemodulationReportsNoCarrierFrequencyError()
    {
        var session = new Host.Session();
        Assert.Null(session.Execute(":CONF:AM"));
        session.Execute(":AM:BAND:CHAN 100 kHz");
        session.Execute(":FREQ:CENT 1.00002 GHz");
        session.Execute(":INIT");
        Assert.Equal("1", session.Execute("*OPC?"));
        var metrics = Values(session.Execute(":FETC:AM1?"));
        Assert.InRange(metrics[1], -10.5, -9.5);
        Assert.Equal(0, metrics[2]);
    }
}

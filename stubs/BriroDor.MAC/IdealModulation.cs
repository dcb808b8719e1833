// Stand-in helper of the demodulator and EVM engine stand-ins (BriroDor.MAC): what an ideal signal of the
// configured format gives a demodulator (constellation points, zero error traces), and what the simulated
// input gives it where it can (frequency error of the carrier against the tuned frequency, its power).
namespace BriroDor.MAC
{
    internal static class IdealModulation
    {
        // An I/Q origin offset of an ideal signal, in dB relative to the signal: none, at the engines' floor.
        internal const double NoOffsetDb = -100.0;

        // The frequency error the demodulator locks to: the simulated carrier against the tuned frequency.
        internal static double FrequencyErrorHz(double centerHz) => SimulatedInput.CarrierHz - centerHz;

        // The power of the carrier when it lies within the band around the tuned frequency, else the noise.
        internal static double PowerDbm(double centerHz, double bandHz) =>
            System.Math.Abs(SimulatedInput.CarrierHz - centerHz) <= bandHz / 2 ? SimulatedInput.CarrierDbm : SimulatedInput.NoiseDbm(bandHz);

        // Interleaved I/Q of ideal symbols of an M-point PSK constellation (unit magnitude), a known sequence.
        internal static float[] PskSymbols(int count, int points, double rotation = System.Math.PI / 4)
        {
            count = System.Math.Max(count, 1);
            var iq = new float[2 * count];
            for (int i = 0; i < count; i++)
            {
                double a = rotation + 2 * System.Math.PI * ((i * 7 + i / 3) % points) / points;
                iq[2 * i] = (float)System.Math.Cos(a);
                iq[2 * i + 1] = (float)System.Math.Sin(a);
            }
            return iq;
        }

        // The same symbols at samplesPerSymbol points each (held between symbols).
        internal static float[] Oversampled(float[] symbols, int samplesPerSymbol)
        {
            samplesPerSymbol = System.Math.Max(samplesPerSymbol, 1);
            var iq = new float[symbols.Length * samplesPerSymbol];
            for (int i = 0; i < iq.Length / 2; i++)
            {
                iq[2 * i] = symbols[2 * (i / samplesPerSymbol)];
                iq[2 * i + 1] = symbols[2 * (i / samplesPerSymbol) + 1];
            }
            return iq;
        }

        // I/Q samples in volts (50 ohms) of the given power from unit-magnitude points.
        internal static float[] Scaled(float[] unit, double powerDbm)
        {
            double volts = System.Math.Sqrt(System.Math.Pow(10, powerDbm / 10) / 1000 * 50);
            var iq = new float[unit.Length];
            for (int i = 0; i < iq.Length; i++) iq[i] = (float)(unit[i] * volts);
            return iq;
        }

        // I/Q samples in peak volts of the given power (into 50 ohms, 10 dB above a squared volt) from unit-magnitude
        // points, as the broadcast video analyses take their raw data.
        internal static float[] ScaledPeak(float[] unit, double powerDbm) => Scaled(unit, powerDbm + 10 * System.Math.Log10(2));

        internal static Agilent.Common.MemoryManager.ArraySegmentEx<float> Segment(Agilent.Common.MemoryManager.ArraySegmentEx<float> segment, float[] values)
        {
            segment = segment ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            segment.CopyFrom(values);
            return segment;
        }

        // The modulation error ratio the receiver sees: the power in the band around the tuned frequency against the
        // noise in that band (0 dB when the carrier lies outside the band).
        internal static double MerDb(double centerHz, double bandHz) => PowerDbm(centerHz, bandHz) - SimulatedInput.NoiseDbm(bandHz);

        // The EVM (% rms) of a signal at that modulation error ratio; its magnitude error (%) and phase error (degrees),
        // the noise's share of each.
        internal static double EvmPercent(double merDb) => 100 * System.Math.Pow(10, -merDb / 20);
        internal static double MagErrorPercent(double merDb) => EvmPercent(merDb) / System.Math.Sqrt(2);
        internal static double PhaseErrorDeg(double merDb) => EvmPercent(merDb) / 100 / System.Math.Sqrt(2) * 180 / System.Math.PI;

        // A segment of the given length, each element at the value.
        internal static Agilent.Common.MemoryManager.ArraySegmentEx<float> Filled(Agilent.Common.MemoryManager.ArraySegmentEx<float> segment, int count, double value)
        {
            var values = new float[System.Math.Max(count, 0)];
            for (int i = 0; i < values.Length; i++) values[i] = (float)value;
            return Segment(segment, values);
        }

        internal static Agilent.Common.MemoryManager.ArraySegmentEx<float> Zeros(Agilent.Common.MemoryManager.ArraySegmentEx<float> segment, int count) =>
            Segment(segment, new float[System.Math.Max(count, 0)]);
    }
}

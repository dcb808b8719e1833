/*
 * Derives demodulation facts from the ModulationFormat setting in the data dictionary and builds
 * the float arrays handed to the demodulation engine. Every format predicate reads the setting
 * through one private lookup, so each call sees the current value. The bit count from
 * GetNumberOfBitsPerSymbol drives the state counts, the state-bit arrays and the ideal
 * constellation. Ideal points are generated here, then either normalized to peak or RMS magnitude,
 * or reduced to a peak-to-RMS ratio. All segment-returning helpers build a plain float array first
 * and wrap it through ToSegment.
 */
namespace BriroDor.Measurements.DDemod
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using Agilent.Common.MemoryManager;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using Keysight.SA.Data;

    /// <summary>
    /// Helpers over the DDemod settings held in the data dictionary: format classes, bit counts,
    /// filter classes and the bit/coefficient arrays passed to the engine.
    /// </summary>
    public static class DDemodMeasUtils
    {
        // Raised-cosine pulse (alpha 0.2, 8 points per symbol, 16 symbols long) for the HDQPSK reference filter.
        public static IArraySegmentEx<float> Apco25HdqpskRcFilterCoefs { get; set; } = RaisedCosine(0.2, 8, 16);

        /// <summary>
        /// The filter has n = pointsPerSymbol * symbols + 1 taps centred on the middle tap, with t
        /// counted in symbols. For 8 points per symbol and 16 symbols that is 129 taps, with t
        /// running from -8 to +8 in steps of 1/8. At t = 0 the sinc takes its limit of 1. Where 1 -
        /// 4α²t² is zero (t = ±2.5 symbols for α = 0.2) the window takes its limit π/4. The 1e-9
        /// tolerance catches this, since float rounding leaves d only near zero there.
        /// </summary>
        private static IArraySegmentEx<float> RaisedCosine(double alpha, int pointsPerSymbol, int symbols)
        {
            int n = pointsPerSymbol * symbols + 1;
            float[] h = new float[n];
            for (int k = 0; k < n; k++)
            {
                double t = (k - (n - 1) / 2.0) / pointsPerSymbol;
                double sinc = t == 0 ? 1.0 : Math.Sin(Math.PI * t) / (Math.PI * t);
                double d = 1 - 4 * alpha * alpha * t * t;
                double win = Math.Abs(d) < 1e-9 ? Math.PI / 4 : Math.Cos(Math.PI * alpha * t) / d;
                h[k] = (float)(sinc * win);
            }
            return ToSegment(h);
        }

        /// <summary>
        /// Casts the enum parameter's integer value to ModulationFormat. The format predicates
        /// below all come through here.
        /// </summary>
        private static ModulationFormat Format(IDataDictionary dict)
        {
            return (ModulationFormat)dict.SafeGet<IEnumParameter>("ModulationFormat").Value;
        }

        public static bool IsFskFormat(IDataDictionary dict)
        {
            ModulationFormat f = Format(dict);
            return f == ModulationFormat.Fsk2 || f == ModulationFormat.Fsk4 || f == ModulationFormat.Fsk8 || f == ModulationFormat.Fsk16;
        }

        public static bool Is2FskFormat(IDataDictionary dict) { return Format(dict) == ModulationFormat.Fsk2; }
        public static bool IsCpmFmFormat(IDataDictionary dict) { return Format(dict) == ModulationFormat.CpmFM; }
        public static bool IsAskFormat(IDataDictionary dict) { ModulationFormat f = Format(dict); return f == ModulationFormat.Ask2 || f == ModulationFormat.Ask4; }
        public static bool IsEdgeFormat(IDataDictionary dict) { return Format(dict) == ModulationFormat.Edge; }
        public static bool IsBpskFormat(IDataDictionary dict) { ModulationFormat f = Format(dict); return f == ModulationFormat.Bpsk || f == ModulationFormat.DifferentialBpsk; }
        public static bool IsOffsetQpskFormat(IDataDictionary dict) { return Format(dict) == ModulationFormat.OffsetQpsk; }
        public static bool IsShapedOqpskFormat(IDataDictionary dict) { return Format(dict) == ModulationFormat.ShapedOffsetQpsk; }
        public static bool IsMskType1Format(IDataDictionary dict) { return Format(dict) == ModulationFormat.Msk; }

        public static bool IsQamFormat(IDataDictionary dict)
        {
            switch (Format(dict))
            {
                case ModulationFormat.Qam16: case ModulationFormat.Qam32: case ModulationFormat.Qam64:
                case ModulationFormat.Qam128: case ModulationFormat.Qam256: case ModulationFormat.Qam512:
                case ModulationFormat.Qam1024: case ModulationFormat.Qam2048: case ModulationFormat.Qam4096:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This range test relies on DvbQam16 through DvbQam256 being declared consecutively in
        /// ModulationFormat. Any member placed between them would also count as DVB QAM.
        /// </summary>
        public static bool IsDvbQamFormat(IDataDictionary dict)
        {
            ModulationFormat f = Format(dict);
            return f >= ModulationFormat.DvbQam16 && f <= ModulationFormat.DvbQam256;
        }

        // FSK, CPM (FM) and ASK are demodulated from a real (single-sided) signal; all others from I/Q.
        public static bool IsIqModulation(IDataDictionary dict) { return !(IsFskFormat(dict) || IsCpmFmFormat(dict) || IsAskFormat(dict)); }
        public static bool IsSupportEqualizer(IDataDictionary dict) { return IsIqModulation(dict) && !IsCpmFmFormat(dict); }
        /// <summary>
        /// The magnitude-error trace exists for every format except ASK, while the phase-error
        /// trace exists only for I/Q formats. So FSK and CPM (FM) get magnitude error but no phase
        /// error.
        /// </summary>
        public static bool HasMagErrorTrace(IDataDictionary dict) { return !IsAskFormat(dict); }
        public static bool HasPhaseErrorTrace(IDataDictionary dict) { return IsIqModulation(dict); }

        public static int GetBitsPerSymbol(IDataDictionary dict) { return GetNumberOfBitsPerSymbol(Format(dict)); }

        /// <summary>
        /// Any format not listed, including an integer cast to an undeclared enum value, falls
        /// through to 1 bit. The state count 2^bits used by the helpers below comes from this
        /// value.
        /// </summary>
        public static int GetNumberOfBitsPerSymbol(ModulationFormat format)
        {
            switch (format)
            {
                case ModulationFormat.Bpsk: case ModulationFormat.DifferentialBpsk: case ModulationFormat.Msk: case ModulationFormat.Msk2:
                case ModulationFormat.Fsk2: case ModulationFormat.Ask2: case ModulationFormat.CpmFM:
                    return 1;
                case ModulationFormat.Qpsk: case ModulationFormat.DifferentialQpsk: case ModulationFormat.Pi4DifferentialQpsk:
                case ModulationFormat.OffsetQpsk: case ModulationFormat.ShapedOffsetQpsk: case ModulationFormat.Fsk4: case ModulationFormat.Ask4:
                    return 2;
                case ModulationFormat.Psk8: case ModulationFormat.DifferentialPsk8: case ModulationFormat.Pi8DifferentialPsk8:
                case ModulationFormat.Vsb8: case ModulationFormat.Fsk8: case ModulationFormat.Edge:
                    return 3;
                case ModulationFormat.Qam16: case ModulationFormat.DvbQam16: case ModulationFormat.Vsb16: case ModulationFormat.Fsk16: case ModulationFormat.Apsk16:
                    return 4;
                case ModulationFormat.Qam32: case ModulationFormat.DvbQam32: case ModulationFormat.Apsk32:
                    return 5;
                case ModulationFormat.Qam64: case ModulationFormat.DvbQam64: return 6;
                case ModulationFormat.Qam128: case ModulationFormat.DvbQam128: return 7;
                case ModulationFormat.Qam256: case ModulationFormat.DvbQam256: return 8;
                case ModulationFormat.Qam512: return 9;
                case ModulationFormat.Qam1024: return 10;
                case ModulationFormat.Qam2048: return 11;
                case ModulationFormat.Qam4096: return 12;
            }
            return 1;
        }

        // State files are written in lines of at most 16 states.
        public static int GetNumberOfLines(ModulationFormat format)
        {
            // Rounds up to whole lines. 8PSK has 8 states and needs one line, 32QAM needs two, and
            // 256QAM needs sixteen.
            int states = 1 << GetNumberOfBitsPerSymbol(format);
            return (states + 15) / 16;
        }

        /// <summary>
        /// Every line holds 16 states except possibly a shorter last one. 32 states give {16, 16}
        /// and 8 states give {8}.
        /// </summary>
        public static int[] GetNumberOfStatesPerLine(ModulationFormat format)
        {
            int states = 1 << GetNumberOfBitsPerSymbol(format);
            int[] counts = new int[GetNumberOfLines(format)];
            for (int i = 0; i < counts.Length; i++) counts[i] = Math.Min(16, states - i * 16);
            return counts;
        }

        /// <summary>
        /// Expands each state number into codeWordLength floats of 0 or 1, laid out state after
        /// state. With no dictionary, no entry for the format or a null entry, the states fall back
        /// to the natural order 0 … 2^bits − 1. With isLsbFirst false the most significant bit
        /// comes first, so state 6 at length 3 gives 1,1,0; with true it gives 0,1,1. A length
        /// longer than the state's bit count pads with leading zeros.
        /// </summary>
        public static IArraySegmentEx<float> GetStateBits(ModulationFormat format, int codeWordLength, Dictionary<ModulationFormat, int[]> stateDefs, bool isLsbFirst)
        {
            int[] states;
            if (stateDefs == null || !stateDefs.TryGetValue(format, out states) || states == null)
            {
                states = new int[1 << GetNumberOfBitsPerSymbol(format)];
                for (int i = 0; i < states.Length; i++) states[i] = i;
            }
            float[] bits = new float[states.Length * codeWordLength];
            for (int s = 0; s < states.Length; s++)
                for (int b = 0; b < codeWordLength; b++)
                {
                    int shift = isLsbFirst ? b : codeWordLength - 1 - b;
                    bits[s * codeWordLength + b] = (states[s] >> shift) & 1;
                }
            return ToSegment(bits);
        }

        /// <summary>
        /// Null or empty input is rejected, but a string of only whitespace passes, since no
        /// character fails the test.
        /// </summary>
        public static bool IsOnlyBinaryInString(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            foreach (char c in s)
                if (c != '0' && c != '1' && !char.IsWhiteSpace(c)) return false;
            return true;
        }

        /// <summary>
        /// Keeps only '0' and '1' and silently drops every other character. So "10 1x1" yields
        /// 1,0,1,1, and a null pattern yields an empty segment.
        /// </summary>
        private static IArraySegmentEx<float> BitsOf(string pattern)
        {
            List<float> bits = new List<float>();
            if (pattern != null)
                foreach (char c in pattern)
                    if (c == '0' || c == '1') bits.Add(c - '0');
            return ToSegment(bits.ToArray());
        }

        public static IArraySegmentEx<float> GetSyncPatternWordBits(IDataDictionary dict)
        {
            // A missing SyncPattern parameter gives an empty bit array rather than an exception
            // here.
            IStringParameter p = dict.SafeGet<IStringParameter>("SyncPattern");
            return BitsOf(p == null ? null : p.Value);
        }

        public static IArraySegmentEx<float> GetClientSyncPatternWordBits(IDataDictionary dict) { return GetSyncPatternWordBits(dict); }

        public static IArraySegmentEx<float> GetClientCodeWordBits(IDataDictionary dict)
        {
            IEnumParameter f = dict.SafeGet<IEnumParameter>("ModulationFormat");
            ModulationFormat format = (ModulationFormat)f.Value;
            // ConstlnStateDefs is read with "as", so a value of any other type behaves like having
            // no custom definitions. The code word length equals the format's bit count, and bits
            // go out most significant first.
            return GetStateBits(format, GetNumberOfBitsPerSymbol(format), dict["ConstlnStateDefs"] as Dictionary<ModulationFormat, int[]>, false);
        }

        /// <summary>
        /// Each list element is converted with Convert.ToSingle, so an element that cannot be
        /// converted throws. When the key does not hold an IListParameter, or its value is not
        /// enumerable, the result is an empty segment.
        /// </summary>
        private static IArraySegmentEx<float> ListOf(IDataDictionary dict, string key)
        {
            List<float> values = new List<float>();
            IEnumerable list = (dict[key] as IListParameter)?.Value as IEnumerable;
            if (list != null)
                foreach (object v in list) values.Add(Convert.ToSingle(v));
            return ToSegment(values.ToArray());
        }

        public static IArraySegmentEx<float> GetClientMeasFilterCoef(IDataDictionary dict) { return ListOf(dict, "UserDefinedMeasFilterCoef"); }
        public static IArraySegmentEx<float> GetClientRefFilterCoef(IDataDictionary dict) { return ListOf(dict, "UserDefinedRefFilterCoef"); }

        // The engine receives the per-ring values as given.
        public static IArraySegmentEx<float> GenerateApskRelMagArray(int rings, float[] values) { return Rings(rings, values); }
        public static IArraySegmentEx<float> GenerateApskInitPhasePerRingArray(int rings, float[] values) { return Rings(rings, values); }

        /// <summary>
        /// The result always has exactly rings entries. Extra values are dropped and missing ones
        /// stay 0, so rings = 3 with {1, 2.5} gives {1, 2.5, 0}.
        /// </summary>
        private static IArraySegmentEx<float> Rings(int rings, float[] values)
        {
            float[] r = new float[rings];
            Array.Copy(values, r, Math.Min(rings, values.Length));
            return ToSegment(r);
        }

        /// <summary>
        /// Every segment-returning method in this class builds a plain array first and passes it
        /// through here.
        /// </summary>
        private static ArraySegmentEx<float> ToSegment(float[] values)
        {
            ArraySegmentEx<float> seg = new ArraySegmentEx<float>();
            seg.CopyFrom(values);
            return seg;
        }

        // The engine has no FSK reference-deviation or decode inputs to receive these settings.
        public static void ConfigFskReferenceDeviation(DigitalDemod macMeas, IDataDictionary dict) { }
        public static void ConfigMacDecodeParameters(DigitalDemod macMeas, IDataDictionary dict) { }

        // Offset QPSK needs an even number of points per symbol (the Q branch is offset by half a symbol).
        public static void DoCouplingForOffsetQpsk(IDataDictionary dict)
        {
            IIntParameter pps = dict.SafeGet<IIntParameter>("PointsPerSymbol");
            // An odd value is bumped up to the next even one, so 5 becomes 6. Even values, and a
            // missing parameter, are left unchanged.
            if (pps != null && pps.Value % 2 != 0) pps.Value = pps.Value + 1;
        }

        /// <summary>
        /// Only root raised cosine counts as a cosine measurement filter. On the reference side,
        /// both raised and root raised cosine count.
        /// </summary>
        public static bool IsCosineMeasFilter(MeasFilterType t) { return t == MeasFilterType.RootRaisedCosine; }
        public static bool IsGaussianMeasFilter(MeasFilterType t) { return t == MeasFilterType.Gaussian; }
        public static bool IsCosineRefFilter(RefFilterType t) { return t == RefFilterType.RaisedCosine || t == RefFilterType.RootRaisedCosine; }
        public static bool IsGaussianRefFilter(RefFilterType t) { return t == RefFilterType.Gaussian; }

        /// <summary>
        /// Both edges are inclusive. With center 1 GHz and span 10 MHz, frequencies from 995 MHz to
        /// 1005 MHz are accepted.
        /// </summary>
        public static bool IsInTheFrequencyRange(double freq, double center, double span) { return freq >= center - span / 2 && freq <= center + span / 2; }

        public static bool IsSpectrumTrace(MarkerTrace t)
        {
            return t == MarkerTrace.RfSpectrum || t == MarkerTrace.IqMeasSpectrum || t == MarkerTrace.IqRefSpectrum || t == MarkerTrace.EvmSpectrum;
        }

        public static bool IsRfSpectrumTrace(MarkerTrace t) { return t == MarkerTrace.RfSpectrum; }

        /// <summary>
        /// Atan2 of (Q, I) converted to degrees, between -180 and 180. For example, I = 0, Q = 1
        /// gives 90 and I = -1, Q = 0 gives 180.
        /// </summary>
        public static double CalcPhase(float i, float q) { return Math.Atan2(q, i) * 180.0 / Math.PI; }

        // RMS magnitude of interleaved I/Q data.
        public static double CalcRms(ArraySegmentEx<float> iq, bool resample)
        {
            // Values are read as (I, Q) pairs; a trailing odd value is ignored and an empty
            // segment returns 0. Example: {3, 4, 0, 0} gives sqrt((9 + 16 + 0) / 2) ≈ 3.54.
            int n = iq.Length / 2;
            if (n == 0) return 0;
            double sum = 0;
            for (int k = 0; k < n; k++) sum += iq[2 * k] * iq[2 * k] + iq[2 * k + 1] * iq[2 * k + 1];
            return Math.Sqrt(sum / n);
        }

        /// <summary>
        /// Returns the peak-to-RMS magnitude ratio of the ideal constellation, which is 1 for the
        /// constant-magnitude circles. For 16QAM the squared magnitudes are 2, 10 and 18 with an
        /// average of 10, giving sqrt(18 / 10) ≈ 1.34. It returns 1 when there are no points or all
        /// of them sit at the origin.
        /// </summary>
        public static double GetNormalizationScaleFactor(IDataDictionary dict)
        {
            float[] pts = IdealPoints(Format(dict));
            int n = pts.Length / 2;
            double max = 0, sum = 0;
            for (int k = 0; k < n; k++)
            {
                double m = pts[2 * k] * pts[2 * k] + pts[2 * k + 1] * pts[2 * k + 1];
                sum += m;
                max = Math.Max(max, m);
            }
            return n == 0 || max == 0 ? 1.0 : Math.Sqrt(max / (sum / n));
        }

        /// <summary>
        /// PeakMag divides by the largest magnitude; any other type divides by the RMS magnitude,
        /// with Math.Max keeping an empty array from dividing by zero. For 16QAM the divisor is
        /// sqrt(18) or sqrt(10), so the corner (3, 3) becomes about (0.71, 0.71) or (0.95, 0.95).
        /// </summary>
        public static float[] GetRefConstlnIqPoints(IDataDictionary dict, ConstlnNormalizeType normalizeType)
        {
            float[] pts = IdealPoints(Format(dict));
            int n = pts.Length / 2;
            double max = 0, sum = 0;
            for (int k = 0; k < n; k++)
            {
                double m = pts[2 * k] * pts[2 * k] + pts[2 * k + 1] * pts[2 * k + 1];
                sum += m;
                max = Math.Max(max, m);
            }
            double scale = normalizeType == ConstlnNormalizeType.PeakMag ? Math.Sqrt(max) : Math.Sqrt(sum / Math.Max(1, n));
            if (scale > 0) for (int k = 0; k < pts.Length; k++) pts[k] = (float)(pts[k] / scale);
            return pts;
        }

        /// <summary>
        /// Multiplies each (I, Q) pair by e^(j·radians), so (1, 0) rotated by π/2 becomes about (0,
        /// 1). The input array is left unchanged. A trailing odd value is not rotated and stays 0
        /// in the returned array.
        /// </summary>
        public static float[] PhaseRotate(float[] iq, double radians)
        {
            float[] r = new float[iq.Length];
            double c = Math.Cos(radians), s = Math.Sin(radians);
            for (int k = 0; k + 1 < iq.Length; k += 2)
            {
                r[k] = (float)(iq[k] * c - iq[k + 1] * s);
                r[k + 1] = (float)(iq[k] * s + iq[k + 1] * c);
            }
            return r;
        }

        // Ideal constellation points (interleaved I/Q, unnormalized): square grid for QAM, a circle for PSK.
        private static float[] IdealPoints(ModulationFormat format)
        {
            // Grid formats use odd coordinates centred on zero, filled row by row and stopped
            // after 2^bits points. 16QAM uses -3, -1, 1, 3 on each axis, and 32QAM takes the first
            // 32 points of a 6×6 grid. Every other format, ASK, FSK, VSB and APSK included, gets
            // 2^bits unit-circle points shifted by half a step; 4 states sit at 45°, 135°, 225°
            // and 315°.
            int bits = GetNumberOfBitsPerSymbol(format);
            int states = 1 << bits;
            List<float> pts = new List<float>();
            if (IsSquareish(format))
            {
                int side = (int)Math.Ceiling(Math.Sqrt(states));
                for (int y = 0; y < side; y++)
                    for (int x = 0; x < side; x++)
                    {
                        if (pts.Count / 2 >= states) break;
                        pts.Add(2 * x - side + 1);
                        pts.Add(2 * y - side + 1);
                    }
            }
            else
            {
                for (int k = 0; k < states; k++)
                {
                    double a = 2 * Math.PI * k / states + Math.PI / states;
                    pts.Add((float)Math.Cos(a));
                    pts.Add((float)Math.Sin(a));
                }
            }
            return pts.ToArray();
        }

        /// <summary>
        /// Matching by enum name means every member whose name contains "Qam", the DvbQam ones
        /// included, gets the grid layout. Renaming an enum member can therefore change the layout
        /// it receives.
        /// </summary>
        private static bool IsSquareish(ModulationFormat f)
        {
            return f.ToString().Contains("Qam");
        }
    }
}

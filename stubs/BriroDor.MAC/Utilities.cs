// Stand-in for the host platform's measurement engines' helpers: Utilities (BriroDor.MAC) — power unit
// conversion, array sizing, the choice of LO mode from frequency span and phase noise option, and the
// sequence analyzer licence check (no licence is ever granted here).
namespace BriroDor.MAC
{
    public static class Utilities
    {
        private const double ImpedanceOhm = 50.0;

        // An absolute value is a power in dBm: across the input impedance, or by the given dB per volt squared.
        public static double TranslateVoltSqrToDb(double voltSqr, bool relative = false, double offset = 0, double dbmPerVoltSqr = double.NaN)
        {
            if (voltSqr <= 0) return double.NegativeInfinity;
            double db = 10 * System.Math.Log10(voltSqr);
            if (!relative) db += double.IsNaN(dbmPerVoltSqr) ? -10 * System.Math.Log10(ImpedanceOhm * 1e-3) : dbmPerVoltSqr;
            return db + offset;
        }

        // Each point of the merged traces that falls inside the region takes the region trace's point at that frequency.
        public static void AddRegionTraceToMergedTrace(BriroDor.Dsp.RegionTraceHolder region, BriroDor.Dsp.RegionTraceHolder merged)
        {
            for (int k = 0; k < region.Traces.Length && k < merged.Traces.Length; k++)
            {
                var src = region.Traces[k]; var dst = merged.Traces[k];
                if (src == null || dst == null || src.Length == 0) continue;
                if (dst.Length == 0) dst.Resize(src.Length);
                for (int j = 0; j < dst.Length; j++)
                {
                    double f = dst.Length > 1 ? merged.TraceStartFreq + (merged.TraceStopFreq - merged.TraceStartFreq) * j / (dst.Length - 1) : merged.TraceStartFreq;
                    if (f < region.StartFreq || f > region.StopFreq) continue;
                    double span = region.TraceStopFreq - region.TraceStartFreq;
                    int i = span > 0 ? (int)System.Math.Round((f - region.TraceStartFreq) / span * (src.Length - 1)) : 0;
                    dst[j] = src[System.Math.Max(0, System.Math.Min(src.Length - 1, i))];
                }
            }
        }

        public static void AllocateArray<T>(ref T[] array, int length)
        {
            if (length < 0) length = 0;
            if (array == null || array.Length != length) array = new T[length];
        }

        public static global::BriroDor.MAC.PhysicsEnums.LOMode GetSemLOMode(double closestOffset, double farthestOffset, BriroDor.Types.AcquisitionTech tech, bool dynamicRange, System.Collections.Hashtable platformDatabase)
        {
            return ByOffset(System.Math.Min(System.Math.Abs(closestOffset), System.Math.Abs(farthestOffset)), dynamicRange);
        }

        public static global::BriroDor.MAC.PhysicsEnums.LOMode GetSemLOMode(double centerFreq, double span, double rbw, BriroDor.Types.AcquisitionTech tech, bool dynamicRange, System.Collections.Hashtable platformDatabase)
        {
            return ByOffset(span / 2, dynamicRange);
        }

        public static global::BriroDor.MAC.PhysicsEnums.LOMode GetLoMode(global::BriroDor.MAC.PhysicsEnums.LOMode requested, double startFreq, double stopFreq, double rbw, BriroDor.Types.AcquisitionTech tech, System.Collections.Hashtable platformDatabase, bool dynamicRange)
        {
            return IsAutomatic(requested) ? ByOffset(System.Math.Abs(stopFreq - startFreq) / 2, dynamicRange) : requested;
        }

        public static global::BriroDor.MAC.PhysicsEnums.LOMode GetLoMode(global::BriroDor.MAC.PhysicsEnums.LOMode requested, int phaseNoiseOption, double span, BriroDor.Types.AcquisitionTech tech, System.Collections.Hashtable platformDatabase)
        {
            if (!IsAutomatic(requested)) return requested;
            // Option 1 optimises close-in phase noise, option 2 the noise far out; otherwise the span decides.
            if (phaseNoiseOption == 1) return global::BriroDor.MAC.PhysicsEnums.LOMode.NARROW;
            if (phaseNoiseOption == 2) return global::BriroDor.MAC.PhysicsEnums.LOMode.Wide;
            return ByOffset(span / 2, false);
        }

        public static bool CheckSequenceAnalyzerLicense(BriroDor.LogicalLicenseInterfaces.SequenceAnalyzerType type) => false;

        private static bool IsAutomatic(global::BriroDor.MAC.PhysicsEnums.LOMode mode) =>
            mode == global::BriroDor.MAC.PhysicsEnums.LOMode.UseGlobalSetting || mode == global::BriroDor.MAC.PhysicsEnums.LOMode.DEFAULT || mode == global::BriroDor.MAC.PhysicsEnums.LOMode.Legacy;

        // Offsets closer than 1 MHz need the narrow loop's close-in phase noise; a dynamic range sweep
        // keeps it out to 3 MHz.
        private static global::BriroDor.MAC.PhysicsEnums.LOMode ByOffset(double offset, bool dynamicRange) =>
            offset < (dynamicRange ? 3e6 : 1e6) ? global::BriroDor.MAC.PhysicsEnums.LOMode.NARROW : global::BriroDor.MAC.PhysicsEnums.LOMode.Wide;

        // The physics layer's LO mode names the same modes as the engine's; the two convert by name.
        public static global::Agilent.Physics.LOMode GetLoMode(global::Agilent.Physics.LOMode requested, int phaseNoiseOption, double span, BriroDor.Types.AcquisitionTech tech, System.Collections.Hashtable platformDatabase)
        {
            var mode = (global::BriroDor.MAC.PhysicsEnums.LOMode)System.Enum.Parse(typeof(global::BriroDor.MAC.PhysicsEnums.LOMode), requested.ToString());
            return (global::Agilent.Physics.LOMode)System.Enum.Parse(typeof(global::Agilent.Physics.LOMode), GetLoMode(mode, phaseNoiseOption, span, tech, platformDatabase).ToString());
        }
    }
}

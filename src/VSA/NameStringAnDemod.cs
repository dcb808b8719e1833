/*
 * Holds the string keys that AnDemodStateFactory assigns to each analog-demodulation parameter.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.VSA
{
    [DesignerCategory("")]
    public class NameStringAnDemod
    {
        /// <summary>
        /// Static readonly rather than const, so these values are read at run time instead of being
        /// copied into callers when they compile.
        /// </summary>
        public static readonly string AM = "AnDemodAM";
        public static readonly string AMUnits = "AnDemodAMUnits";
        public static readonly string AutoFreq = "AnDemodAutoFreq";
        public static readonly string AutoPhase = "AnDemodAutoPhase";
        public static readonly string FM = "AnDemodFM";
        public static readonly string PM = "AnDemodPM";
        /// <summary>
        /// Unlike the other keys, this value has no AnDemod prefix.
        /// </summary>
        public static readonly string DemodType = "DemodType";
        public static readonly string PresetView = "AnDemodPresetView";
    }
}

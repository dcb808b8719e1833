/*
 * Holds the string keys of the seven stereo ratio-reference parameters, which
 * ViewDisplayStateFactory assigns as parameter keys instead of repeating the literals.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    public class NameStrings
    {
        public const string MPXRatioRef = "MPXRatioRef";
        public const string MonoRatioRef = "MonoRatioRef";
        public const string StereoRatioRef = "StereoRatioRef";
        public const string LRatioRef = "LRatioRef";
        public const string RRatioRef = "RRatioRef";
        public const string PilotRatioRef = "PilotRatioRef";
        public const string RDSRatioRef = "RDSRatioRef";
    }
}

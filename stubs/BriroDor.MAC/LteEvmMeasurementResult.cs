// Stand-in for the host platform's measurement engines and signal processing: LteEvmMeasurementResult (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LteEvmMeasurementResult
    {
        public static int InbandEmissionMarginArray { get; set; }
        public static int InbandEmissionMaxNumberOfRb { get; set; }
        public static int InbandEmissionNumberOfRb { get; set; }
        public static int LteTimingOffsetPerAntennaV { get; set; }
        public static int SpectrumFlatnessInbandPortion { get; set; }
        public static int SpectrumFlatnessRange12Position { get; set; }
        public static int SpectrumFlatnessRange12Ripple { get; set; }
        public static int SpectrumFlatnessRange12RippleLimit { get; set; }
        public static int SpectrumFlatnessRange1Position { get; set; }
        public static int SpectrumFlatnessRange1Ripple { get; set; }
        public static int SpectrumFlatnessRange1RippleLimit { get; set; }
        public static int SpectrumFlatnessRange21Position { get; set; }
        public static int SpectrumFlatnessRange21Ripple { get; set; }
        public static int SpectrumFlatnessRange21RippleLimit { get; set; }
        public static int SpectrumFlatnessRange2Position { get; set; }
        public static int SpectrumFlatnessRange2Ripple { get; set; }
        public static int SpectrumFlatnessRange2RippleLimit { get; set; }
        public static int SpectrumFlatnessTrace { get; set; }
    }
}

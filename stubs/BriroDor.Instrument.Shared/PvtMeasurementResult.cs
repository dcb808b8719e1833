// Stand-in for the host platform's physics and hardware layer: PvtMeasurementResult (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class PvtMeasurementResult
    {
        public static int BurstSignalArray { get; set; }
        public static int LowerMargin { get; set; }
        public static int LowerMarginTime { get; set; }
        public static int UpperLimitArray { get; set; }
        public static int UpperMargin { get; set; }
        public static int UpperMarginTime { get; set; }
        public static int UsefulLowerMargin { get; set; }
        public static int UsefulLowerMarginTime { get; set; }
        public static int UsefulUpperMargin { get; set; }
        public static int UsefulUpperMarginTime { get; set; }
    }
}

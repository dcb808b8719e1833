// Stand-in for the host platform's services: RFCalibrator (BriroDor.Application).
namespace BriroDor.Application
{
    public class RFCalibrator
    {
        public static global::BriroDor.Application.RFCalibrator OFF { get; set; }
        public static global::BriroDor.Application.RFCalibrator Off { get; set; }
        public static global::BriroDor.Application.RFCalibrator Ref000 { get; set; }
        public static global::BriroDor.Application.RFCalibrator Ref080 { get; set; }
        public static global::BriroDor.Application.RFCalibrator Ref64 { get; set; }
    }
}

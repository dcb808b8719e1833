// Stand-in for the host platform's services: PowerMeterError (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public class PowerMeterError
    {
        public static global::BriroDor.Application.ResourceCatalog.files.PowerMeterError NeedsCalibration { get; set; }
        public static global::BriroDor.Application.ResourceCatalog.files.PowerMeterError NeedsZero { get; set; }
        public static global::BriroDor.Application.ResourceCatalog.files.PowerMeterError NeedsZeroAndCalibrationParsed { get; set; }
        public static global::BriroDor.Application.ResourceCatalog.files.PowerMeterError None { get; set; }
        public static global::BriroDor.Application.ResourceCatalog.files.PowerMeterError Other { get; set; }
    }
}

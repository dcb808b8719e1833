// Stand-in for the host platform's services: PowerMeterError (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public enum PowerMeterError
    {
        NeedsCalibration,
        NeedsZero,
        NeedsZeroAndCalibrationParsed,
        None,
        Other,
    }
}

// Stand-in for the host platform's data model: LowPowerMeasurementResultType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum LowPowerMeasurementResultType
    {
        AveragePower,
    }
}

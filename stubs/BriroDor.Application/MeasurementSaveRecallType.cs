// Stand-in for the host platform's services: MeasurementSaveRecallType (BriroDor.Application).
namespace BriroDor.Application
{
    public enum MeasurementSaveRecallType
    {
        AlwaysOnEveryPreset,
        Saved,
        SysRecallOnOnly,
    }
}

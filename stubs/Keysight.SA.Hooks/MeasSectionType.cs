// Stand-in for the host platform's services: MeasSectionType (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum MeasSectionType
    {
        kMeasMainPath,
        kMeasTrace,
    }
}

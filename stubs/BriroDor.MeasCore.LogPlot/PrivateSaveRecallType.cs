// Stand-in for the host platform's services: PrivateSaveRecallType (BriroDor.MeasCore.LogPlot).
namespace BriroDor.MeasCore.LogPlot
{
    public enum PrivateSaveRecallType
    {
        IncludeWithModeTrace,
        IncludeWithMode,
    }
}

// Stand-in for the host platform's command (SCPI) and UI layer: ExportTraces (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum ExportTraces
    {
        CorrelatedAnalysisTrace,
        T1,
    }
}

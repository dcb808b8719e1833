// Stand-in for the host platform's data model: TrigOutMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TrigOutMode
    {
        None,
        Off,
        OutputTriggerOff,
        AnalyzerND,
        AnalyzerPausePulse,
        AnalyzerResume,
        AnalyzerResPulse,
        AnalyzerMeasAqdStatus,
        AnalyzerMeasCompleteStatus,
        SourceNDone,
        SourceDwell,
        SourcePausePulse,
        SourceResumePulse,
        Trigger,
        Pass,
        Int,
        Hardware,
    }
}

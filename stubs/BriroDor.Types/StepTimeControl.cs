// Stand-in for the host platform's data model: StepTimeControl (BriroDor.Types).
namespace BriroDor.Types
{
    public enum StepTimeControl
    {
        Time,
        On,
        stepDwell,
        scanTimePoints,
        Auto,
        AutoStep,
        Dwell,
        Points,
        Smart,
        Manual,
        Sweep,
    }
}

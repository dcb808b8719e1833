// Stand-in for the host platform's measurement engines and signal processing: AverageModeSelection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum AverageModeSelection
    {
        Exponential,
        Cumulative,
        Repeat,
        TraceAverage,
        Expanding,
        AverageModeRepeat,
        AverageModeExponential,
    }
}

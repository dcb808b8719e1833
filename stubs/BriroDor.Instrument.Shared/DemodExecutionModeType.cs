// Stand-in for the host platform's physics and hardware layer: DemodExecutionModeType (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum DemodExecutionModeType
    {
        normal,
        EXEC_FULL,
        EXEC_POSTPROCESS,
        Long,
        Quick,
    }
}

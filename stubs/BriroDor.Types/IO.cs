// Stand-in for the host platform's data model: IO (BriroDor.Types).
namespace BriroDor.Types
{
    public enum IO
    {
        INST_ERROR_MEAS_ENGINE_ERROR,
        INST_ERROR_MEASUREMENT_NOT_CURRENT,
        INST_ERROR_SUFFIX_TOO_LARGE,
    }
}

// Stand-in for the host platform's data model: ScpiError (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ScpiError
    {
        ERROR_CAL_SIGNAL_PROCESSING_INCOMPLETE,
        ERROR_MISSING_FILE,
        ERROR_INVALID_BLOCK_DATA,
        ERROR_CORRUPT_DATA_IN_FILE,
    }
}

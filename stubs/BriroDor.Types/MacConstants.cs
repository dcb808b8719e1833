// Stand-in for the host platform's data model: MacConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MacConstants
    {
        public const string TDSCDMA_ACTIVE_ID_MODE = "TDSCDMA_ACTIVE_ID_MODE";
        public const string TDSCDMA_MIDAMBLE_SHIFT_USE_FLAG_MODE = "TDSCDMA_MIDAMBLE_SHIFT_USE_FLAG_MODE";
    }
}

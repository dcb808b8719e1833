// Stand-in for the host platform's data model: MacConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MacConstants
    {
        public enum TDSCDMA_ACTIVE_ID_MODE { TDSCDMA_USE_ACTIVE_ID_AUTO = 0, TDSCDMA_USE_ACTIVE_ID_USER_ENTRY = 9 }
        public enum TDSCDMA_MIDAMBLE_SHIFT_USE_FLAG_MODE { TDSCDMA_USE_MIDAMBLE_SHIFT_AUTO, TDSCDMA_USE_MIDAMBLE_SHIFT_USER_ENTRY }
    }
}

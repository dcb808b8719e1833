// Stand-in for the host platform's measurement engines and signal processing: ModFormatIDModeType (BriroDor.MAC.Cdma2kDemodCommon).
namespace BriroDor.MAC.Cdma2kDemodCommon
{
    public enum ModFormatIDModeType
    {
        INACTIVE,
        AUTO,
        USER_ENTRY,
    }
}

// Stand-in for the host platform's services: MeasEnumSupportLevel (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum MeasEnumSupportLevel
    {
        DoesNotExist,
        Drawing,
        FULLY_SUPPORT,
        Independent,
        InvisibleImposing,
        MODE_NO_SUPPORT,
        NotSupported,
        PossiblyUnsupported,
        PwrOn,
        PwrOnError,
        Supported,
        Unsupported,
        Visible,
    }
}

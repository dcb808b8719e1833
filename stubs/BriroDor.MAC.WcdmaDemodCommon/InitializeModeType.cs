// Stand-in for the host platform's measurement engines and signal processing: InitializeModeType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum InitializeModeType
    {
    }
}

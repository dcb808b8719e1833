// Stand-in for the host platform's measurement engines and signal processing: ModFormatIDModeType (BriroDor.MAC.SenseEnums).
namespace BriroDor.MAC.SenseEnums
{
    public enum ModFormatIDModeType
    {
    }
}

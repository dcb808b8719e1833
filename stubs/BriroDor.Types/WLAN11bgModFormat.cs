// Stand-in for the host platform's data model: WLAN11bgModFormat (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLAN11bgModFormat
    {
        Unknown,
        Cck,
        ModeOFDM,
        Std_unknown,
    }
}

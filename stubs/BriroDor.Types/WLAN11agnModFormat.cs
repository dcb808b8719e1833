// Stand-in for the host platform's data model: WLAN11agnModFormat (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLAN11agnModFormat
    {
        Auto,
        Std_unknown,
        QAMModeAc1024,
    }
}

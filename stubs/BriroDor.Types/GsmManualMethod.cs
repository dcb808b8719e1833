// Stand-in for the host platform's data model: GsmManualMethod (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmManualMethod
    {
        NotSelective,
        Selective,
        Automatic,
        Manual,
        SSM,
        AutoDetect,
        ModScheme,
        Test,
    }
}

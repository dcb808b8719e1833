// Stand-in for the host platform's data model: ManualAuto (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ManualAuto
    {
        Auto,
        Automatic,
        Manual,
    }
}

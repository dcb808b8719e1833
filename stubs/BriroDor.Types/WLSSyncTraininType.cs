// Stand-in for the host platform's data model: WLSSyncTraininType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLSSyncTraininType
    {
        Auto,
    }
}

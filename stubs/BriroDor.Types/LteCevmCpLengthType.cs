// Stand-in for the host platform's data model: LteCevmCpLengthType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteCevmCpLengthType
    {
        Normal,
        Auto,
        Extended,
    }
}

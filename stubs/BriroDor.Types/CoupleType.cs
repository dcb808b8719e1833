// Stand-in for the host platform's data model: CoupleType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum CoupleType
    {
    }
}

// Stand-in for the host platform's data model: GsmModSchemeType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmModSchemeType
    {
    }
}

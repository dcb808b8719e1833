// Stand-in for the host platform's data model: GsmHsrModSchemeType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmHsrModSchemeType
    {
    }
}

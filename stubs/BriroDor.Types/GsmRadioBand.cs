// Stand-in for the host platform's data model: GsmRadioBand (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmRadioBand
    {
    }
}

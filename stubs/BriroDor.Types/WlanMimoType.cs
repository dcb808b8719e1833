// Stand-in for the host platform's data model: WlanMimoType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WlanMimoType
    {
    }
}

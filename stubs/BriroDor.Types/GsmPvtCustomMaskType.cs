// Stand-in for the host platform's data model: GsmPvtCustomMaskType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmPvtCustomMaskType
    {
    }
}

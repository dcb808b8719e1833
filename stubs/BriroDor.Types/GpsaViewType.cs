// Stand-in for the host platform's data model: GpsaViewType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GpsaViewType
    {
    }
}

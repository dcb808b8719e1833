// Stand-in for the host platform's data model: LPS_ViewType (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum LPS_ViewType
    {
    }
}

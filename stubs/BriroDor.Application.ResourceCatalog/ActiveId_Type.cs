// Stand-in for the host platform's services: ActiveId_Type (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public enum ActiveId_Type
    {
        ACTIVE_ID_AUTO,
        ACTIVE_ID_THRESHOLD_USER,
        ACTIVE_USER_ENTRY,
    }
}

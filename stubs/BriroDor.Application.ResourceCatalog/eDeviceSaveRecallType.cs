// Stand-in for the host platform's services: eDeviceSaveRecallType (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public enum eDeviceSaveRecallType
    {
        State,
        Volatile,
    }
}

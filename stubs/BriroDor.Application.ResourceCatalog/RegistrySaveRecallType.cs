// Stand-in for the host platform's services: RegistrySaveRecallType (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public enum RegistrySaveRecallType
    {
        Instrument,
    }
}

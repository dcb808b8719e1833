// Stand-in for the host platform's services: YAxisUnits (BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other).
namespace BriroDor.Application.ResourceCatalog.EnumDisplayNames.Other
{
    public enum YAxisUnits
    {
    }
}

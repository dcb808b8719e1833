// Stand-in for the host platform's data model: ILoMappingPathType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ILoMappingPathType
    {
        WBIF,
    }
}

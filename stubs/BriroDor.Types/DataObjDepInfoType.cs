// Stand-in for the host platform's data model: DataObjDepInfoType (BriroDor.Types).
namespace BriroDor.Types
{
    public static class DataObjDepInfoType
    {
        public const DependencyResolveType PostRun = DependencyResolveType.PostRun;
    }
}

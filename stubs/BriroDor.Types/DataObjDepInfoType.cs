// Stand-in for the host platform's data model: DataObjDepInfoType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataObjDepInfoType
    {
        PostRun,
    }
}

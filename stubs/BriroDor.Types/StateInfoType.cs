// Stand-in for the host platform's data model: StateInfoType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum StateInfoType
    {
        InstrStateFile,
    }
}

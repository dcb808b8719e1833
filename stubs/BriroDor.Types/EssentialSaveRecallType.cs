// Stand-in for the host platform's data model: EssentialSaveRecallType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum EssentialSaveRecallType
    {
        Measurement,
        All,
    }
}

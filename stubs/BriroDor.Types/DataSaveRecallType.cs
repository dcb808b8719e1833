// Stand-in for the host platform's data model: DataSaveRecallType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DataSaveRecallType
    {
        DoNotSave,
        DoNotSaveOrRecall,
    }
}

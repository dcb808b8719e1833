// Stand-in for the host platform's data model: WiMaxSaveRecallType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum WiMaxSaveRecallType
    {
        SaveRecallAndRemote,
        NoSaveRecall,
    }
}

// Stand-in for the host platform's data model: SaveRecall (BriroDor.Data).
namespace BriroDor.Data
{
    public enum SaveRecall
    {
        NaSaveTypeSet,
        Ignored,
        Copy,
        DoNotSave,
        SaveRecallTypes,
        AlwaysSave,
        NeverSave,
        AllChannel,
        None,
        PstatRecallOnly,
        DspStateRecallOnly,
        NeverSaved,
    }
}

// Stand-in for the host platform's data model: DataObjectSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DataObjectSaveRecallType
    {
        Capture,
        Data,
        Editable,
        Measurement,
        NoExport,
        NoSave,
        None,
        SaveRecall,
        SaveRecallEnumByName,
    }
}

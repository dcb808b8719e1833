// Stand-in for the host platform's data model: SaveRecallSettingType (BriroDor.Data).
namespace BriroDor.Data
{
    public enum SaveRecallSettingType
    {
        MeasurementFile,
    }
}

// Stand-in for the host platform's data model: SaveRecallInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallInfo
    {
        public static global::Keysight.SA.Data.SaveRecallType DefaultForMostMeasurementSettings { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType DoNotSave { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType SaveAutoOnly { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType SaveData { get; set; }
    }
}

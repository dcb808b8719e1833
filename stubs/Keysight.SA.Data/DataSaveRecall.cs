// Stand-in for the host platform's data model: DataSaveRecall (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataSaveRecall
    {
        public static global::Keysight.SA.Data.SaveRecallType Instrument { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType Never { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType UseCaption { get; set; }
    }
}

// Stand-in for the host platform's data model: SaveRecallScope (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallScope
    {
        public static global::Keysight.SA.Data.SaveRecallType Instrument { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType Measurement { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType System { get; set; }
    }
}

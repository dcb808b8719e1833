// Stand-in for the host platform's data model: SaveRecallKey (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallKey
    {
        public static global::Keysight.SA.Data.SaveRecallType Application { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType ESTATE { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType InstrumentState { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType UI { get; set; }
    }
}

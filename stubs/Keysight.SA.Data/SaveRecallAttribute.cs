// Stand-in for the host platform's data model: SaveRecallAttribute (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallAttribute
    {
        public static global::Keysight.SA.Data.SaveRecallType Auto { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType State { get; set; }
    }
}

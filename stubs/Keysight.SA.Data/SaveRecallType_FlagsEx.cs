// Stand-in for the host platform's data model: SaveRecallType_FlagsEx (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallType_FlagsEx
    {
        public static global::Keysight.SA.Data.SaveRecallType Setup { get; set; }
    }
}

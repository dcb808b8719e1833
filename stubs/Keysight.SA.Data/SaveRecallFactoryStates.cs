// Stand-in for the host platform's data model: SaveRecallFactoryStates (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallFactoryStates
    {
        public static global::Keysight.SA.Data.SaveRecallType Both { get; set; }
    }
}

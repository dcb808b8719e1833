// Stand-in for the host platform's data model: SaveRecallData (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SaveRecallData
    {
        public static global::Keysight.SA.Data.SaveRecallType Normal { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType TemporarySaveRecall { get; set; }
    }
}

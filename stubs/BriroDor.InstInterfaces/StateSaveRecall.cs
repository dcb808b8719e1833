// Stand-in for the host platform's data model: StateSaveRecall (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class StateSaveRecall
    {
        public static global::Keysight.SA.Data.SaveRecallType NeverSaveOrRecall { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType StateSaveUserPref { get; set; }
    }
}

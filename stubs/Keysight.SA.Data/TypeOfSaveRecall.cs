// Stand-in for the host platform's data model: TypeOfSaveRecall (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TypeOfSaveRecall
    {
        public static global::Keysight.SA.Data.SaveRecallType Both { get; set; }
    }
}

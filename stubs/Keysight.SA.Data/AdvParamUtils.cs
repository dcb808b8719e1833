// Stand-in for the host platform's data model: AdvParamUtils (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AdvParamUtils
    {
        public static global::Keysight.SA.Data.SaveRecallType MeasParmSaveRecall { get; set; }
    }
}

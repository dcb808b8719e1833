// Stand-in for the host platform's data model: ParameterAttributes (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ParameterAttributes
    {
        public static global::Keysight.SA.Data.SaveRecallType Category_iData { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType Category_iNone { get; set; }
        public static global::Keysight.SA.Data.SaveRecallType Category_iSetting { get; set; }
    }
}

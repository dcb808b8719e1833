// Stand-in for the host platform's data model: BBIQGainRangeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BBIQGainRangeParameter
    {
        public BBIQGainRangeParameter(bool p0, string p1) { }
        public void CreateScpi(global::Keysight.SA.AppCommon.ScpiExtender p0) { }
        public object DefaultValue { get; set; }
        public string Key { get; set; }
        public object SaveRecallType { get; set; }
        public global::BriroDor.Types.BbiqGainRange Value { get; set; }
    }
}

// Stand-in for the host platform's data model: BBIQGainRangeParameter (Keysight.SA.Data), the gain
// range of the baseband I or the Q input, an enum parameter over BbiqGainRange.
namespace Keysight.SA.Data
{
    public class BBIQGainRangeParameter : EnumParameter<global::BriroDor.Types.BbiqGainRange>
    {
        public BBIQGainRangeParameter(bool isIChannel, string name) : base(true) { IsIChannel = isIChannel; Name = name; }
        public bool IsIChannel { get; }
        public string Name { get; }
        public void CreateScpi(global::Keysight.SA.AppCommon.ScpiExtender scpiExtender) { }
    }
}

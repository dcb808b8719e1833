// Stand-in for the host platform's data model: BBIQGainRangeDBmParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BBIQGainRangeDBmParameter
    {
        public static global::BriroDor.Types.BbiqGainRange ToIQGainRange(double power) { return default(global::BriroDor.Types.BbiqGainRange); }
        public static global::Keysight.SA.Data.IImpedanceParameter BbiqReferenceZ { get; set; }
    }
}

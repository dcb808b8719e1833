// Stand-in for the host platform's physics and hardware layer: BBIQGainRangeVoltParameter (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class BBIQGainRangeVoltParameter
    {
        public static BriroDor.Types.BbiqGainRange ToIQGainRange(double amplitude) { return default; }
    }
}

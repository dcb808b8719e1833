// Stand-in for the host platform's physics and hardware layer: MeasurementsUtil (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class MeasurementsUtil
    {
        public enum FreqAdj
        {
            FreqAdjUtilitiesMc,
        }
    }
}

// Stand-in for the host platform's physics and hardware layer: SpuriousEmissionEngine (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SpuriousEmissionEngine
    {
        public class ResultRecord
        {
        }
    }
}

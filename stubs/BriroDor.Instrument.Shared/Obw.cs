// Stand-in for the host platform's physics and hardware layer: Obw (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class Obw
    {
        public class InfoPerCarrier
        {
        }
    }
}

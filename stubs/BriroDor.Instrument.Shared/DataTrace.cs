// Stand-in for the host platform's physics and hardware layer: DataTrace (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DataTrace
    {
        public static int Tvector { get; set; }
    }
}

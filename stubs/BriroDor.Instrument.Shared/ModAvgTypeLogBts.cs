// Stand-in for the host platform's physics and hardware layer: ModAvgTypeLogBts (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ModAvgTypeLogBts
    {
    }
}

// Stand-in for the host platform's physics and hardware layer: BasicPSD_Offsets (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class BasicPSD_Offsets
    {
    }
}

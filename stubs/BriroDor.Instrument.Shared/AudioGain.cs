// Stand-in for the host platform's physics and hardware layer: AudioGain (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class AudioGain
    {
    }
}

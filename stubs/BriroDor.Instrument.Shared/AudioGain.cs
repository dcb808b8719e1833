// Stand-in for the host platform's physics and hardware layer: AudioGain (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum AudioGain
    {
        High024,
        High22,
        High254,
        High424,
        Input,
        Low25,
    }
}

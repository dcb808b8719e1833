// Stand-in for the host platform's physics and hardware layer: Instrument (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class Instrument
    {
        public const string PresettedEventName = "Presetted";
    }
}

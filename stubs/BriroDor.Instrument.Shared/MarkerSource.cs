// Stand-in for the host platform's physics and hardware layer: MarkerSource (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum MarkerSource
    {
    }
}

// Stand-in for the host platform's physics and hardware layer: SaveRecallAndHeaderType (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public enum SaveRecallAndHeaderType
    {
        MeasSetup,
        None,
        Result,
    }
}

// Stand-in for the host platform's physics and hardware layer: SaveRecallCategory (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum SaveRecallCategory
    {
        Meas,
        None,
    }
}

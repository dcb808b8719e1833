// Stand-in for the host platform's physics and hardware layer: SaveRecallableTypes (BriroDor.Instrument.Shared.GenericProxy).
namespace BriroDor.Instrument.Shared.GenericProxy
{
    public enum SaveRecallableTypes
    {
    }
}

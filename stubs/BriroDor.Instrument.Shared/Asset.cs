// Stand-in for the host platform's physics and hardware layer: Asset (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class Asset
    {
    }
}

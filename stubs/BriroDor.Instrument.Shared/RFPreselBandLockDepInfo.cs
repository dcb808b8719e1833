// Stand-in for the host platform's physics and hardware layer: RFPreselBandLockDepInfo (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class RFPreselBandLockDepInfo
    {
    }
}

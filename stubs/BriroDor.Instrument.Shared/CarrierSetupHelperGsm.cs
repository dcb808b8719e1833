// Stand-in for the host platform's physics and hardware layer: CarrierSetupHelperGsm (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class CarrierSetupHelperGsm
    {
    }
}

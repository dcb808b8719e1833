// Stand-in for the host platform's command (SCPI) and UI layer: AcpReferencePowerKeeper (Keysight.Ccl.Api.UI.Scpi);
// its SpecifyReferenceType is the measurement engines' one (BriroDor.MAC).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class AcpReferencePowerKeeper : BriroDor.MAC.AcpReferencePowerKeeper
    {
    }
}

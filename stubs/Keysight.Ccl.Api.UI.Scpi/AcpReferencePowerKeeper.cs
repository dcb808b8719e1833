// Stand-in for the host platform's command (SCPI) and UI layer: AcpReferencePowerKeeper (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public class AcpReferencePowerKeeper
    {
        public enum SpecifyReferenceType
        {
            Carrier,
            CarrierIndex,
            Block,
            BlockIndex,
            Manual,
        }
    }
}

// Stand-in for the host platform's measurement engines: AcpReferencePowerKeeper (BriroDor.MAC), with the
// ways an ACP channel names the power it is relative to.
namespace BriroDor.MAC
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
            OwnCarriers,
            OwnBlock,
            ManualWithPower,
        }
    }
}

// Stand-in for the host platform's measurement engines and signal processing: PowerRefType (BriroDor.MAC.AcpReferencePowerKeeper).
namespace BriroDor.MAC.AcpReferencePowerKeeper
{
    public enum PowerRefType
    {
        LandRCarriers,
        MaxPwrCarrier,
        CarrierIndex,
        Manual,
        TotalMulticarriers,
        ReferenceCarrier,
        MaxPwrCarrierInSubBlock,
    }
}

// Stand-in for the host platform's measurement engines and signal processing: AclrPowerRefTypeSelection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum AclrPowerRefTypeSelection
    {
        CARRIER,
        MAX_POWER,
        MANUAL,
        FixedLAndR,
        MaximumPowerCarrier,
        SpecifyCarrierIndex,
        Manual,
        LandRCarriers,
        MaxPwrCarrier,
        SingleCarrier,
        Absolute,
        ReferenceCarrier,
        ReferenceFrequency,
    }
}

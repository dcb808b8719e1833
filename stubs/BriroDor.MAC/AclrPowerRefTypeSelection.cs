// Stand-in for the host platform's measurement engines and signal processing: AclrPowerRefTypeSelection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum AclrPowerRefTypeSelection
    {
        ReferenceFrequency,
        ReferenceCarrier,
        Absolute,
        CARRIER,
        MAX_POWER,
        MANUAL,
        SingleCarrier,
        MaxPwrCarrier,
        Manual,
        LandRCarriers,
        FixedLAndR,
        SpecifyCarrierIndex,
        MaximumPowerCarrier,
    }
}

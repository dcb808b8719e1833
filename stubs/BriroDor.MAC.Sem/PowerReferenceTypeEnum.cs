// Stand-in for the host platform's measurement engines and signal processing: PowerReferenceTypeEnum (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public enum PowerReferenceTypeEnum
    {
        Manual,
        CarrierIndex,
        RFBandwidth,
        MaxPwrCarrier,
        RFBandWidth,
        RFBW,
        Max,
        RefLevel,
        PowerInIbw,
    }
}

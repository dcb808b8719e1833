// Stand-in for the host platform's measurement engines and signal processing: PowerReferenceTypeEnum (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public enum PowerReferenceTypeEnum
    {
        CarrierIndex,
        Manual,
        MaxPwrCarrier,
        RFBandwidth,
        RFBandWidth,
        Max,
        RFBW,
        PowerInIbw,
        RefLevel,
    }
}

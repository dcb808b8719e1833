// Stand-in for the host platform's data model: WiMaxVsaOFDMAUplinkBurstType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMAUplinkBurstType
    {
    }
}

// Stand-in for the host platform's data model: WiMaxVsaOFDMAPreDemodRegion (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMAPreDemodRegion
    {
        DataAndPilots,
    }
}

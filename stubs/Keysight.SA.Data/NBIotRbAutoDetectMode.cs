// Stand-in for the host platform's data model: NBIotRbAutoDetectMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NBIotRbAutoDetectMode
    {
        DecodingBased,
        NotActive,
        PowerBased,
    }
}

// Stand-in for the host platform's data model: LteRbAutoDetectMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LteRbAutoDetectMode
    {
        DecodeBased,
        FullAutoDetect,
        Off,
    }
}

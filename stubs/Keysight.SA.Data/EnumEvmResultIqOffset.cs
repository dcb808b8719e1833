// Stand-in for the host platform's data model: EnumEvmResultIqOffset (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum EnumEvmResultIqOffset
    {
        Standard,
        Included,
    }
}

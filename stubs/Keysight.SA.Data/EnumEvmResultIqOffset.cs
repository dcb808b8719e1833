// Stand-in for the host platform's data model: EnumEvmResultIqOffset (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumEvmResultIqOffset
    {
        public static global::Keysight.SA.Data.EnumEvmResultIqOffset Standard { get; set; }
    }
}

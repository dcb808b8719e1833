// Stand-in for the host platform's measurement engines and signal processing: WcdmaChannelType (BriroDor.MAC.WcdmaCodeSearch).
namespace BriroDor.MAC.WcdmaCodeSearch
{
    public enum WcdmaChannelType
    {
        Unknown,
        DPCH,
    }
}

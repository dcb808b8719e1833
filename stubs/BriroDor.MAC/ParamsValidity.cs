// Stand-in for the host platform's measurement engines and signal processing: ParamsValidity (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum ParamsValidity
    {
        Modified,
        Truncated,
    }
}

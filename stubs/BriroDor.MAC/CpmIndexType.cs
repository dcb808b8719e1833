// Stand-in for the host platform's measurement engines and signal processing: CpmIndexType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum CpmIndexType
    {
    }
}

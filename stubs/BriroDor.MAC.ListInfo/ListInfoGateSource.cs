// Stand-in for the host platform's measurement engines and signal processing: ListInfoGateSource (BriroDor.MAC.ListInfo).
namespace BriroDor.MAC.ListInfo
{
    public enum ListInfoGateSource
    {
    }
}

// Stand-in for the host platform's measurement engines and signal processing: TimeRefType (BriroDor.MAC.PvT).
namespace BriroDor.MAC.PvT
{
    public enum TimeRefType
    {
    }
}

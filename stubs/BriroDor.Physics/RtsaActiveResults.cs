// Stand-in for the host platform's physics and hardware layer: RtsaActiveResults (BriroDor.Physics).
namespace BriroDor.Physics
{
    public enum RtsaActiveResults
    {
        RtsaPvtTrace,
    }
}

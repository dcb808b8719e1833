// Stand-in for the host platform's physics and hardware layer: RtsaActiveResults (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class RtsaActiveResults
    {
        public static BriroDor.Physics.RtsaActiveResults RtsaPvtTrace { get; set; }
    }
}

// Stand-in for the host platform's physics and hardware layer: IXYPairResultTraceHolder (Agilent.Physics).
namespace Agilent.Physics
{
    public class IXYPairResultTraceHolder
    {
    }
}

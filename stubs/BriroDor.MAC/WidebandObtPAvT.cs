// Stand-in for the host platform's measurement engines: WidebandObtPAvT (BriroDor.MAC), the power vs time
// engine of the wideband path, a PAvT engine.
namespace BriroDor.MAC
{
    public class WidebandObtPAvT : PAvT
    {
    }
}

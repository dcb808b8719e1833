// Stand-in for the host platform's data model: GateControl (BriroDor.Types).
namespace BriroDor.Types
{
    public class GateControl
    {
    }
}

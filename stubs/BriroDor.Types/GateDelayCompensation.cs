// Stand-in for the host platform's data model: GateDelayCompensation (BriroDor.Types).
namespace BriroDor.Types
{
    public class GateDelayCompensation
    {
    }
}

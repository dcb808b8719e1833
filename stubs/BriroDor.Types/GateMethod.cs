// Stand-in for the host platform's data model: GateMethod (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GateMethod
    {
    }
}

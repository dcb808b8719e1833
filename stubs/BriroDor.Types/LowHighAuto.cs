// Stand-in for the host platform's data model: LowHighAuto (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LowHighAuto
    {
        AUTO,
        High,
    }
}

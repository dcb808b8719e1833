// Stand-in for the host platform's data model: RangeAutoStepMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RangeAutoStepMode
    {
    }
}

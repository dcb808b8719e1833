// Stand-in for the host platform's data model: StepTimeControl (BriroDor.Types).
namespace BriroDor.Types
{
    public class StepTimeControl
    {
    }
}

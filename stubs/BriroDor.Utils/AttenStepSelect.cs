// Stand-in for the host platform's services: AttenStepSelect (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AttenStepSelect
    {
    }
}

// Stand-in for the host platform's data model: PhaseNoiseOpt (BriroDor.Types).
namespace BriroDor.Types
{
    public class PhaseNoiseOpt
    {
    }
}

// Stand-in for the host platform's data model: LimitUpperLower (BriroDor.Types).
namespace BriroDor.Types
{
    public class LimitUpperLower
    {
    }
}

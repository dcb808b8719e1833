// Stand-in for the host platform's data model: ScpiError (BriroDor.Types).
namespace BriroDor.Types
{
    public class ScpiError
    {
    }
}

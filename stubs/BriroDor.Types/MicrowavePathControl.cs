// Stand-in for the host platform's data model: MicrowavePathControl (BriroDor.Types).
namespace BriroDor.Types
{
    public class MicrowavePathControl
    {
    }
}

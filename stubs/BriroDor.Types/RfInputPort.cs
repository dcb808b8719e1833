// Stand-in for the host platform's data model: RfInputPort (BriroDor.Types).
namespace BriroDor.Types
{
    public class RfInputPort
    {
    }
}

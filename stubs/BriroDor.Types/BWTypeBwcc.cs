// Stand-in for the host platform's data model: BWTypeBwcc (BriroDor.Types).
namespace BriroDor.Types
{
    public class BWTypeBwcc
    {
    }
}

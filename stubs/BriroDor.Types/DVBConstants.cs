// Stand-in for the host platform's data model: DVBConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class DVBConstants
    {
    }
}

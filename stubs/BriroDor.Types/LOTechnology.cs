// Stand-in for the host platform's data model: LOTechnology (BriroDor.Types).
namespace BriroDor.Types
{
    public class LOTechnology
    {
    }
}

// Stand-in for the host platform's data model: TraceName (BriroDor.Data).
namespace BriroDor.Data
{
    public class TraceName
    {
    }
}

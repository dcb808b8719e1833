// Stand-in for the host platform's data model: ScpiName (BriroDor.Data).
namespace BriroDor.Data
{
    public class ScpiName
    {
    }
}

// Stand-in for the host platform's data model: DefValue (BriroDor.Data).
namespace BriroDor.Data
{
    public class DefValue
    {
    }
}

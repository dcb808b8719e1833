// Stand-in for the host platform's data model: RtsaTrace (BriroDor.DataDisplay).
namespace BriroDor.DataDisplay
{
    public class RtsaTrace
    {
    }
}

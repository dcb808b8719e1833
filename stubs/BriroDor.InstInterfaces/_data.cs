// Stand-in for the host platform's data model: _data (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class _data
    {
    }
}

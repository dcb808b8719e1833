// Stand-in for the host platform's data model: AmpcorGroupAdapter (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class AmpcorGroupAdapter
    {
    }
}

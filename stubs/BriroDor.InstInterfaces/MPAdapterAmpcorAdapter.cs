// Stand-in for the host platform's data model: MPAdapterAmpcorAdapter (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MPAdapterAmpcorAdapter
    {
    }
}

// Stand-in for the host platform's services: IMPAdapterAmpcorHandler (BriroDor.GPSA), the
// amplitude corrections an engine hands to the multiport adapter.
namespace BriroDor.GPSA
{
    public interface IMPAdapterAmpcorHandler
    {
    }
}

// Stand-in for the host platform's data model: IMacMeas (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IMacMeas
    {
    }
}

// Stand-in for the host platform's data model: IMeasurementEx (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IMeasurementEx
    {
        T GetInterface<T>() where T : class;
    }
}

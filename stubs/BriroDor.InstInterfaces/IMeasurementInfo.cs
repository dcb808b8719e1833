// Stand-in for the host platform's data model: IMeasurementInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IMeasurementInfo
    {
    }
}

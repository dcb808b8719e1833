// Stand-in for the host platform's services: IMeasurement (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IMeasurement
    {
    }
}

// Stand-in for the host platform's services: IIQCaptureMeasurement (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IIQCaptureMeasurement
    {
    }
}

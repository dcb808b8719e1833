// Stand-in for the host platform's data model: IFlexCaptureMeasurement (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IFlexCaptureMeasurement
    {
    }
}

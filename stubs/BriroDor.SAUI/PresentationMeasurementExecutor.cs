// Stand-in for the host platform's services: PresentationMeasurementExecutor (BriroDor.SAUI).
namespace BriroDor.SAUI
{
    public static class PresentationMeasurementExecutor
    {
    }
}

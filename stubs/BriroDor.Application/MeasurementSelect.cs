// Stand-in for the host platform's services: MeasurementSelect (BriroDor.Application).
namespace BriroDor.Application
{
    public enum MeasurementSelect
    {
        CGSM,
    }
}

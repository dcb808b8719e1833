// Stand-in for the host platform's services: LteAdvAcquisitionNames (Agilent.MeasApplications.SA).
namespace Agilent.MeasApplications.SA
{
    public class LteAdvAcquisitionNames
    {
    }
}

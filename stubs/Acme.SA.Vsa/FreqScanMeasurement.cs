// Stand-in for the host platform's services: FreqScanMeasurement (Acme.SA.Vsa).
namespace Acme.SA.Vsa
{
    public class FreqScanMeasurement
    {
    }
}

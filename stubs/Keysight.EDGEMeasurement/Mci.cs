// Stand-in for the host platform's services: Mci (Keysight.EDGEMeasurement).
namespace Keysight.EDGEMeasurement
{
    public class Mci
    {
    }
}

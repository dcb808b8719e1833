// Stand-in for the host platform's services: StatisticsMeasurement (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class StatisticsMeasurement
    {
    }
}

// Stand-in for the host platform's services: TriggerUtils (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public class TriggerUtils
    {
    }
}

// Stand-in for the host platform's services: MeasUtil (Common).
namespace Common
{
    public class MeasUtil
    {
    }
}

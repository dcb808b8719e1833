// Stand-in for the host platform's services: ScpiExtender (Keysight.SA.AppCommon).
namespace Keysight.SA.AppCommon
{
    public class ScpiExtender
    {
    }
}

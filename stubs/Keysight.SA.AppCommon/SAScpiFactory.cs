// Stand-in for the host platform's services: SAScpiFactory (Keysight.SA.AppCommon).
namespace Keysight.SA.AppCommon
{
    public class SAScpiFactory
    {
    }
}

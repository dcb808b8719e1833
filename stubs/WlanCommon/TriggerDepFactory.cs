// Stand-in for the host platform's services: TriggerDepFactory (WlanCommon).
namespace WlanCommon
{
    public class TriggerDepFactory
    {
    }
}

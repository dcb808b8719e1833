// Stand-in for the host platform's services: CenterFrequencyRestrictDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class CenterFrequencyRestrictDepInfo
    {
    }
}

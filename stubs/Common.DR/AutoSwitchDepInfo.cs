// Stand-in for the host platform's data model: AutoSwitchDepInfo (Common.DR).
namespace Common.DR
{
    public class AutoSwitchDepInfo
    {
    }
}

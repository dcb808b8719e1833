// Stand-in for the host platform's services: PresetEventDepInfo (Common.Debug).
namespace Common.Debug
{
    public class PresetEventDepInfo
    {
    }
}

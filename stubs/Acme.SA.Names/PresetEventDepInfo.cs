// Stand-in for the host platform's services: PresetEventDepInfo (Acme.SA.Names).
namespace Acme.SA.Names
{
    public class PresetEventDepInfo
    {
    }
}

// Stand-in for the host platform's data model: HelpFileMap (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class HelpFileMap
    {
    }
}

// Stand-in for the host platform's data model: ModAvgTypeLogMs (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class ModAvgTypeLogMs
    {
    }
}

// Stand-in for the host platform's data model: ScpiStatusNumbers (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class ScpiStatusNumbers
    {
    }
}

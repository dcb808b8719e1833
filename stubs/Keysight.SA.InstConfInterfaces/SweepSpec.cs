// Stand-in for the host platform's data model: SweepSpec (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class SweepSpec
    {
    }
}

// Stand-in for the host platform's data model: PowerMeterChannel (BriroDor.Types).
namespace BriroDor.Types
{
    public class PowerMeterChannel
    {
    }
}

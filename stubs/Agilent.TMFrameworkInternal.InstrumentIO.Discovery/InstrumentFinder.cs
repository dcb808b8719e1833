// Stand-in for the host platform's services: InstrumentFinder (Agilent.TMFrameworkInternal.InstrumentIO.Discovery).
namespace Agilent.TMFrameworkInternal.InstrumentIO.Discovery
{
    public class InstrumentFinder
    {
    }
}

// Stand-in for the host platform's services: DirectIO (Agilent.TMFrameworkInternal.InstrumentIO).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public class DirectIO
    {
    }
}

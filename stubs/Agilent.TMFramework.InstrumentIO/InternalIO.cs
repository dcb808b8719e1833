// Stand-in for the host platform's services: InternalIO (Agilent.TMFramework.InstrumentIO).
namespace Agilent.TMFramework.InstrumentIO
{
    public class InternalIO
    {
    }
}

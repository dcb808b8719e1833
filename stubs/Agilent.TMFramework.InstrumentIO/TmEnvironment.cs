// Stand-in for the host platform's services: TmEnvironment (Agilent.TMFramework.InstrumentIO).
namespace Agilent.TMFramework.InstrumentIO
{
    public class TmEnvironment
    {
    }
}

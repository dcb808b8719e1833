// Stand-in for the host platform's services: FunctionEventHandling (Agilent.TMFramework.InstrumentIO).
namespace Agilent.TMFramework.InstrumentIO
{
    public class FunctionEventHandling
    {
    }
}

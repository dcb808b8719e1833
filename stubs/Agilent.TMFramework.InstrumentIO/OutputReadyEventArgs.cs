// Stand-in for the host platform's services: OutputReadyEventArgs (Agilent.TMFramework.InstrumentIO).
namespace Agilent.TMFramework.InstrumentIO
{
    public class OutputReadyEventArgs : System.EventArgs
    {
    }
}

// Stand-in for the host platform's services: WiMaxVsaDigDemodFOFDMEqTraining (Agilent.TMFrameworkInternal.InstrumentIO).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public class WiMaxVsaDigDemodFOFDMEqTraining
    {
        public static object Preamble { get; set; }
        public static object PreambleAndData { get; set; }
        public static object PreambleAndPilot { get; set; }
    }
}

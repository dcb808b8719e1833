// Stand-in for the host platform's services: WiMaxVsaDigDemodFOFDMEqTraining (Agilent.TMFrameworkInternal.InstrumentIO).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public enum WiMaxVsaDigDemodFOFDMEqTraining
    {
        Preamble,
        PreambleAndData,
        PreambleAndPilot,
    }
}

// Stand-in for the host platform's services: LPS_ViewType (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public enum LPS_ViewType
    {
        Graph,
        Meas_Results,
        Waveform,
    }
}

// Stand-in for the host platform's data model: MonitorSpectrumViewMenu (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MonitorSpectrumViewMenu
    {
        NormalView,
        ScanView,
        MonitorSpectrum,
    }
}

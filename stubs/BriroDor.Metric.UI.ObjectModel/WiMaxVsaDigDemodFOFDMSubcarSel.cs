// Stand-in for the host platform's services: WiMaxVsaDigDemodFOFDMSubcarSel (BriroDor.Metric.UI.ObjectModel).
namespace BriroDor.Metric.UI.ObjectModel
{
    public enum WiMaxVsaDigDemodFOFDMSubcarSel
    {
        FirstSC,
    }
}

// Stand-in for the host platform's services: ListSequencerTdscdmaCdpResults (BriroDor.Application).
namespace BriroDor.Application
{
    public enum ListSequencerTdscdmaCdpResults
    {
        DrmsMinusSS,
        DrmsSS,
        Spectrum,
        Status,
        Tdscdmacdp,
    }
}

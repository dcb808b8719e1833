// Stand-in for the host platform's VSA engine: ListSequencerWcdmaCdpResults (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public enum ListSequencerWcdmaCdpResults
    {
        OutputSlope,
        Status,
    }
}

// Stand-in for the host platform's services: ListSequencerSpectrumFftMethod (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public enum ListSequencerSpectrumFftMethod
    {
    }
}

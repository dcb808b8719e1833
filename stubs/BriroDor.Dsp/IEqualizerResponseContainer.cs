// Stand-in for the host platform's measurement engines and signal processing: IEqualizerResponseContainer (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public interface IEqualizerResponseContainer
    {
        void CopyFrom(double[] p0);
        BriroDor.GpsaTypes.EqualizerResponseLinkType Link { get; set; }
        int NumberOfPoints { get; set; }
    }
}

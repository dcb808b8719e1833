// Stand-in for the host platform's services: ISpectrum (BriroDor.GPSA), a trace's data with the
// frequency (or, in zero span, time) axis it was measured over.
namespace BriroDor.GPSA
{
    public interface ISpectrum : IXYData
    {
        int FindIFromVal(double val);
        double MinY();
        int MaxStorageWidth { get; set; }
        bool AlwaysReallocOnResize { get; set; }
        double CenterFreq { get; set; }
        double Span { get; set; }
        double StartFreq { get; set; }
        double StopFreq { get; set; }
        bool FreqLogType { get; set; }
        double XStart { get; }
        double SweepTime { get; set; }
        double Rbw { get; set; }
        bool IsFreqDomain { get; }
        int NumValidPoints { get; set; }
        SpectrumMetaData MetaData { get; set; }
        void Resize(int numPoints);
        void Copy(ISpectrum source, int first, int count, bool copyAxis);
        void Copy(ISpectrum source, int first, int last);
    }
}

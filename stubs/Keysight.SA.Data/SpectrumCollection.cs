// Stand-in for the host platform's data model: SpectrumCollection (Keysight.SA.Data), a view over a
// spectrum: its points, edges and valid-point count are the spectrum's own.
namespace Keysight.SA.Data
{
    public class SpectrumCollection
    {
        private readonly global::BriroDor.GPSA.Spectrum _spectrum;

        public SpectrumCollection(global::BriroDor.GPSA.Spectrum spectrum) { _spectrum = spectrum ?? new global::BriroDor.GPSA.Spectrum(0); }

        public static explicit operator SpectrumCollection(global::BriroDor.GPSA.Spectrum spectrum) { return spectrum == null ? null : new SpectrumCollection(spectrum); }

        public double[] X => _spectrum.X;
        public double[] Y => _spectrum.Y;
        public double StartFreq { get { return _spectrum.StartFreq; } set { _spectrum.StartFreq = value; } }
        public double StopFreq { get { return _spectrum.StopFreq; } set { _spectrum.StopFreq = value; } }
        public int NumValidPoints { get { return _spectrum.NumValidPoints; } set { _spectrum.NumValidPoints = value; } }
        public object FindIndexOfZ(double p0) { return default(object); }
        public int GetTimeSlotIndex(object p0) { return default(int); }
        public bool StorageOn { get; set; }
    }
}

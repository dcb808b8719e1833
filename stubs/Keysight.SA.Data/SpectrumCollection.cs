// Stand-in for the host platform's data model: SpectrumCollection (Keysight.SA.Data), the base of a
// spectrum and of a trace's time plots: its points, edges and valid-point count are the spectrum's own.
namespace Keysight.SA.Data
{
    public class SpectrumCollection
    {
        private global::BriroDor.GPSA.Spectrum Spectrum => (global::BriroDor.GPSA.Spectrum)this;

        public double[] X => Spectrum.X;
        public double[] Y => Spectrum.Y;
        public double StartFreq { get { return Spectrum.StartFreq; } set { Spectrum.StartFreq = value; } }
        public double StopFreq { get { return Spectrum.StopFreq; } set { Spectrum.StopFreq = value; } }
        public int NumValidPoints { get { return Spectrum.NumValidPoints; } set { Spectrum.NumValidPoints = value; } }
        public object FindIndexOfZ(double time) { return default(object); }
        public int GetTimeSlotIndex(object zIndex) { return default(int); }
        public bool StorageOn { get; set; }
    }
}

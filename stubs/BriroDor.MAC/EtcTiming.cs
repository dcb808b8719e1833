// Stand-in for the host platform's measurement engines and signal processing: EtcTiming (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class EtcTiming : MacIQMeasBase
    {
        public void Dispose() { }
        public int Actual_AcquisitionPoints { get; set; }
        public double AmplitudeRatio { get; set; }
        public double AmplitudeRatioDB { get; set; }
        public int BufferCount { get; set; }
        public bool BufferState { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public int MaxAcqPoints { get; set; }
        public double ModulationIndexInner { get; set; }
        public double ModulationIndexOuter { get; set; }
        public double OnOffRatioInner { get; set; }
        public double OnOffRatioOuter { get; set; }
        public double PeakPower_dBm { get; set; }
        public double PreFilterBW { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<double> ResultBuffer { get; set; }
        public int ResultLength { get; set; }
        public int SamplesPerSymbol { get; set; }
        public double SymbolRate { get; set; }
        public double Threshold { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public double TimeRatio { get; set; }
    }
}

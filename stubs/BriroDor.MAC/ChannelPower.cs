// Stand-in for the host platform's measurement engines and signal processing: the ChannelPower engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public partial class ChannelPower : BriroDor.MAC.MacEngineBase
    {
        public class InfoPerCarrier
        {
            // Whether the carrier is measured, its frequency, its integration bandwidth and (of a measurement with several formats) its format.
            public InfoPerCarrier(bool measureOn, double frequency, double integrationBW, double noiseBwRatio, bool rrcFilterOn, double rrcFilterBW, double rrcFilterAlpha, int format, int carrierIndex) { MeasureOn = measureOn; Frequency = frequency; IntegrationBW = integrationBW; Format = format; }
            public InfoPerCarrier() { }
            public InfoPerCarrier(bool measureOn, double frequency, double integrationBW, int p3) { MeasureOn = measureOn; Frequency = frequency; IntegrationBW = integrationBW; }
            public bool MeasureOn;
            public double Frequency, IntegrationBW;
            public int Format;
        }
        public event System.EventHandler SyncTraceReady;
        public event System.EventHandler ZeroSpanTraceReady;
        public void Dispose() { }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public int AverageCounter { get; set; }
        public bool AverageState { get; set; }
        public object AverageType { get; set; }
        public int AvgHoldNumber { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelPowerResult { get; set; }
        public int DataAmount { get; set; }
        public bool DataValid { get; set; }
        public bool EnablePeakDensityPerMHz { get; set; }
        public System.Collections.Generic.IList<BriroDor.MAC.ChannelPower.InfoPerCarrier> InfoPerCarrierCollection { get; set; }
        public double IntegrationBW { get; set; }
        public bool IsWlanMode { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public bool MultiCarrierMeasEnabled { get; set; }
        public double NoiseBwRatio { get; set; }
        public int NumberOfCarriers { get; set; }
        public int NumberOfFormats { get; set; }
        public int PhaseNoiseOpt { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double PowerSpecralDensityResult { get; set; }
        public double ResolutionBW { get; set; }
        public bool SignalIdActive { get; set; }
        public double Span { get; set; }
        // The power and power spectral density of each carrier of a multi-carrier measurement, in the order of its carriers.
        public System.Collections.Generic.List<float> ChannelPowerPerCarrier { get; set; }
        public System.Collections.Generic.List<float> PsdPerCarrier { get; set; }
        // The total power of the measured carriers of each format (-999 where none), in the order of the formats.
        public System.Collections.Generic.List<float> ChannelPowerPerFormat { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectrumTrace { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SupportSteppedBucket { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SyncTrace { get; set; }
        public bool TriggerAutoState { get; set; }
        public double TriggerAutoTime { get; set; }
        public object WlanRadioStd { get; set; }
        public double ZeroSpanSweepTime { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ZeroSpanTrace { get; set; }
    }
}

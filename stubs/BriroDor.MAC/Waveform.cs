// Stand-in for the host platform's measurement engines and signal processing: Waveform (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class Waveform : MacIQMeasBase
    {
        public void Dispose() { }
        // The engine's settings, one "name=value" line each, or as the elements of one XML document.
        public void StoreBebopParams(string filePath) => System.IO.File.WriteAllLines(filePath, Settings());
        public void StoreBebopOutputs(string filePath) => System.IO.File.WriteAllLines(filePath, Settings());
        public void StoreBebopAdhXml(string filePath)
        {
            var root = new System.Xml.Linq.XElement("Waveform");
            foreach (var p in GetType().GetProperties())
                if (p.CanRead && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)))
                    root.Add(new System.Xml.Linq.XElement(p.Name, p.GetValue(this)));
            root.Save(filePath);
        }
        private System.Collections.Generic.IEnumerable<string> Settings()
        {
            foreach (var p in GetType().GetProperties())
                if (p.CanRead && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)))
                    yield return p.Name + "=" + p.GetValue(this);
        }
        public int AverageCount { get; set; }
        public BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool IFHighGain { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public bool ResetIQParams { get; set; }
        public System.Guid ResourceLock { get; set; }
        public bool ADCDirect { get; set; }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AccumulationCount { get; set; }
        public BriroDor.MAC.AccumulationMode AccumulationMode { get; set; }
        public int AccumulationPeriod { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public BriroDor.Types.AverageType AverageType { get; set; }
        public double ChannelFilterAlpha { get; set; }
        public double ChannelFilterBandwidth { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double ClippingLevel { get; set; }
        public float DiffEVM { get; set; }
        public bool DpdEnable { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DpdLutAmAmV { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DpdLutAmPmV { get; set; }
        public int DpdLutPolynomialOrderAmAm { get; set; }
        public int DpdLutPolynomialOrderAmPm { get; set; }
        public int DpdLutSize { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DpdLutXV { get; set; }
        public bool ExtendIfFlatness { get; set; }
        public bool FastCaptureActivated { get; set; }
        public BriroDor.Types.FastCaptureDataFormatType FastCaptureDataFormat { get; set; }
        public long FastCaptureLength { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFGainOffset { get; set; }
        public Keysight.SA.Data.IFGainState IFGainState { get; set; }
        public object IFType { get; set; }
        public object IQ_Volts { get; set; }
        public double[] IQ_dBm_Avg { get; set; }
        public double[] I_Volts { get; set; }
        public object LOMode { get; set; }
        public bool LoDither { get; set; }
        public BriroDor.Types.ImageShiftMixingLockEnum LoMixingMode { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxCurIQPwr { get; set; }
        public double MaxCurRfEnvPwr { get; set; }
        public double MeanAvgPwr { get; set; }
        public double MeanCurPwr { get; set; }
        public double MinCurIQPwr { get; set; }
        public double MinCurRfEnvPwr { get; set; }
        public double PeakToMeanRatio { get; set; }
        public double PreFilterBW { get; set; }
        public double[] Q_Volts { get; set; }
        public double RFInputImpedance { get; set; }
        public double SampleTime { get; set; }
        public double SecondInputAttenuation { get; set; }
        public double TriggerInterpolatorTime { get; set; }
    }
}

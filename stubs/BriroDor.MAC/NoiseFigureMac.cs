// Stand-in for the host platform's measurement engines and signal processing: NoiseFigureMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class NoiseFigureMac : MacSweptMeasBase
    {
        public enum NFManualMode
        {
            MANUAL_OFF,
            Off,
            None,
            ManualPc,
            ManualPh,
        }
        public event System.EventHandler CalStepped;
        public event System.EventHandler TemperatureReadComplete;
        public event System.EventHandler UsbNoiseSourceAdapterFailed;
        public event System.EventHandler YTFValuesComplete;
        public void AbortOptimizePreselector() { }
        public void ClearManualPowers() { }
        public void Dispose() { }
        public void PrepareResources() { }
        // The simulated instrument has no smart noise source: a temperature read completes with no reading (0).
        public void ReadTempFromSNS() { TemperatureReadComplete?.Invoke(this, new Agilent.SAPhysics.SweptBuckets.CompleteEventArgs()); }
        public void ReleaseResources() { }
        public void UpdateNoiseSourceState(Agilent.SAPhysics.NoiseSource.NoiseSourceType noiseSourceType, object noiseSourceState) { }
        public double Attenuation { get; set; }
        public float CalENRValue { get; set; }
        public bool CalInProgress { get; set; }
        public double CalPointENRValue { get; set; }
        public double CalPointPowerOff { get; set; }
        public double CalPointPowerOn { get; set; }
        public double CalTcold { get; set; }
        public bool Corrected { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public bool InteralCal { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public double LossAfterDUTTemperature { get; set; }
        public double LossAfterDUTValue { get; set; }
        public double LossBeforeDUTTemperature { get; set; }
        public double LossBeforeDUTValue { get; set; }
        public BriroDor.MAC.NoiseFigureMac.NFManualMode ManualMode { get; set; }
        public float MeasENRValue { get; set; }
        public double MeasTcold { get; set; }
        public bool MeasValid { get; set; }
        public BriroDor.InstInterfaces.IMessageService MessageService { get; set; }
        public bool NoiseCorrections { get; set; }
        public double NoisePower { get; set; }
        public string NoiseSourceOnSimFile { get; set; }
        public double NoiseSourceSettlingTime { get; set; }
        public BriroDor.StateMachine.NSState NoiseSourceState { get; set; }
        public bool OptPreselInProgress { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public double PreAmpLowBandMaxFreq { get; set; }
        public bool PreSelectorExistState { get; set; }
        public bool PreampOnOff { get; set; }
        public System.Collections.ArrayList PreselectorYTFTableFreqs { get; set; }
        public System.Collections.ArrayList PreselectorYTFTableValues { get; set; }
        public double[] ResultArray { get; set; }
        public bool ResultsValid { get; set; }
        public Agilent.SAPhysics.NoiseSource.NoiseSourceType SourcePreference { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
    }
}

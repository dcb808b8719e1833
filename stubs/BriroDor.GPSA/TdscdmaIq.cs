// Stand-in for the host platform's services: TdscdmaIq (BriroDor.GPSA), the TD-SCDMA IQ engine:
// its settings and variables are kept. The simulated carrier is on all the time, so each carrier's
// slot is active, at the simulated input's power in the IF bandwidth about the tuned centre.
namespace BriroDor.GPSA
{
    /// <summary>
    /// Execute marks every carrier's slot active (one slot when CarrierNum is 0 or less) with
    /// InBandDbm power at the centre, IFBW and minus ExternalAtten, then raises IQCompleted. The
    /// centre is the CenterFrequency variable if it holds a double, else the first
    /// CenterFrequencies entry, else 0. The other methods do nothing.
    /// </summary>
    public class TdscdmaIq : global::BriroDor.MAC.MacEngineBase
    {
        public new void Abort() { }
        public new void AddParentArrayManagerObserver(global::BriroDor.MAC.ArrayManagerObserver observer) { }
        public new void Dispose() { }
        public new void Execute()
        {
            double center = Variables["CenterFrequency"].Value is double cf ? cf : CenterFrequencies != null && CenterFrequencies.Length > 0 ? CenterFrequencies[0] : 0;
            int carriers = global::System.Math.Max(CarrierNum, 1);
            SlotActiveState = new bool[carriers];
            SlotPower = new double[carriers];
            for (int i = 0; i < carriers; i++)
            {
                SlotActiveState[i] = true;
                SlotPower[i] = global::BriroDor.MAC.SimulatedEnvelope.InBandDbm(center, IFBW, -ExternalAtten);
            }
            IQCompleted?.Invoke(this, global::System.EventArgs.Empty);
        }
        public new void Initialize() { }
        public new void Initialize(object a0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public new void Setup() { }
        public IAmpcorHandler AmpcorHandler { get; set; } = new EngineAmpcorHandler(0);
        public int AnalysisTimeSlot { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int CarrierNum { get; set; }
        public double[] CenterFrequencies { get; set; }
        public double ChannelFilterAlpha { get; set; }
        public double ChannelFilterBandwidth { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public new bool Enabled { get; set; }
        public double ExternalAtten { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public global::BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get { return AmpcorHandler as IMPAdapterAmpcorHandler; } }
        public double NoiseFloor { get; set; }
        public object PhysicsServerLocation { get; set; }
        public bool RrcFilterIsUsed { get; set; }
        public bool[] SlotActiveState { get; set; }
        public double[] SlotPower { get; set; }
        public bool TriggerDelayStateUI { get; set; }
        public double TriggerDelayUI { get; set; }
        public double TriggerLevel { get; set; }
        public new EngineVariables Variables { get; } = new EngineVariables();
        public event global::System.EventHandler IQCompleted;
    }
}

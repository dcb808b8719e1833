// Stand-in for the host platform's measurement engines and signal processing: the PowerStep engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public partial class PowerStep : BriroDor.MAC.MacEngineBase
    {
        public enum MeasMethodEnum
        {
            Sync,
            AmplifiedSignalSlot,
            PvT,
        }
        public enum MeasTypeEnum
        {
            SlotPower,
            PRACHPower,
            SlotPhase,
            RelativePowerStep,
            Tx,
        }
        public enum SlotFormatEnum
        {
            None,
        }
        public void Dispose() { }
        public void PostCalcSlotPowerResult() { CalcSlotPower(); }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public System.Array AbsPhaseResults { get; set; }
        public double AcquisitionTime { get; set; }
        public System.Array ActiveChannelListResults { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool CalculateEVMWithoutHeadAndTail { get; set; }
        public double CenterFrequency { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public int DetectedPreambleSignature { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public int EvmLengthInChips { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public int FirstSlotNumber { get; set; }
        public bool HsdpaEnabled { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Array IqOffsetResults { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaxAcqPoints { get; set; }
        public int MaxTotalNumSlots { get; set; }
        public double MeasDelay { get; set; }
        public double MeasInterval { get; set; }
        public BriroDor.MAC.PowerStep.MeasMethodEnum MeasMethod { get; set; }
        public double MeasOffset { get; set; }
        public BriroDor.MAC.PowerStep.MeasTypeEnum MeasType { get; set; }
        public double MechAttenuation { get; set; }
        public double MessageLength { get; set; }
        public int NumActiveChannels { get; set; }
        public System.Array NumOfActiveChannelsInEachSlot { get; set; }
        public int NumOfPrachMessage { get; set; }
        public int NumOfPrachPreamble { get; set; }
        public int NumOfSlots { get; set; }
        public double OffPowerInterval { get; set; }
        public double PCGLength { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PhaseBestFitTrace { get; set; }
        public System.Array PhaseDisconResults { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PhaseDisconTrace { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PhaseTrace { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double PrachNoiseFloor { get; set; }
        public System.Array PrachPowerResults { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreambleLength { get; set; }
        public int PreambleSignature { get; set; }
        public double RRCFilterAlpha { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RfEnvelopeTrace { get; set; }
        public System.Array RmsEvmResults { get; set; }
        public System.Array RmsFreqErrorResults { get; set; }
        public System.Array RmsMagErrorResults { get; set; }
        public System.Array RmsPhaseErrorResults { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public System.Array SlotAbsResults { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SlotAverageTrace { get; set; }
        public System.Array SlotDeltaResults { get; set; }
        public BriroDor.MAC.PowerStep.SlotFormatEnum SlotFormat { get; set; }
        public double SlotOffset { get; set; }
        public System.Array SlotRelResults { get; set; }
        public System.Collections.Generic.Dictionary<BriroDor.Application.StatusBit, object> StatusBits { get; set; } = new System.Collections.Generic.Dictionary<BriroDor.Application.StatusBit, object>();
        public int SyncSlotFormatUsed { get; set; }
        public int SyncStartSlot { get; set; }
        public bool SyncStartSlotState { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public int UplinkLongScramblingCodeNumber { get; set; }
        public bool UsePreSelector { get; set; }
    }
}

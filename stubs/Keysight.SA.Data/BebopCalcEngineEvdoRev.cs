// Stand-in for the host platform's data model: BebopCalcEngineEvdoRev (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineEvdoRev : global::BriroDor.MAC.BebopCalcEngine
    {
        public bool ACKChan { get; set; }
        public bool ACKDSCChan { get; set; }
        public int ActiveCodeChan { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public bool ActiveIDThresholdSettingMode { get; set; }
        public bool AuxPilotChan { get; set; }
        public int AvgSlots { get; set; }
        public bool DRCChan { get; set; }
        public bool DataChan { get; set; }
        public int DataChanST23 { get; set; }
        public bool[] EVDOUpLongCodeMaskBV { get; set; }
        public int EvdoUpSubtype { get; set; }
        public int MaximumCodeLevel { get; set; }
        public int MinimumCodeLevel { get; set; }
        public bool PilotRRIChan { get; set; }
        public bool RRIChan { get; set; }
        public int TotalNumSlots { get; set; }
        public global::BriroDor.Types.TriggerSource TriggerSource { get; set; }
    }
}

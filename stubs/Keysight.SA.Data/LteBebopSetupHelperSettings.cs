// Stand-in for the host platform's data model: LteBebopSetupHelperSettings (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteBebopSetupHelperSettings
    {
        public object AcquisitionMethod { get; set; }
        public bool IsDciDetectEnabled { get; set; }
        public bool IsDlDecodeEnabled { get; set; }
        public bool IsLteAdv { get; set; }
        public bool IsPuschDecodeEnabled { get; set; }
        public bool IsTdd { get; set; }
        public bool IsUlDecodeEnabled { get; set; }
        public int NumCarriers { get; set; }
    }
}

/*
 * Holds the plain, settable options that a LteBebopSetupHelper is built from: the carrier count,
 * TDD or not, LTE-Advanced use, the acquisition mode and which decoders are enabled.
 */
namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// The fixed settings a LteBebopSetupHelper is built from.
    /// </summary>
    public class LteBebopSetupHelperSettings
    {
        public LteAdvAcquisitionMode AcquisitionMethod { get; set; }
        public bool IsDciDetectEnabled { get; set; }
        public bool IsDlDecodeEnabled { get; set; }
        public bool IsLteAdv { get; set; }
        public bool IsPuschDecodeEnabled { get; set; }
        public bool IsTdd { get; set; }
        public bool IsUlDecodeEnabled { get; set; }
        public int NumCarriers { get; set; }
    }
}

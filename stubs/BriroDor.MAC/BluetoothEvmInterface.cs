// Stand-in for the host platform's measurement engines and signal processing: BluetoothEvmInterface (BriroDor.MAC).
namespace BriroDor.MAC
{
    /// <summary>
    /// Holds the Bluetooth modulation measurement's settings and limit bounds as plain
    /// auto-properties; setting one runs no code in this stub.
    /// </summary>
    public class BluetoothEvmInterface : BriroDor.MAC.Sequencer.MeasInterfaceBase
    {
        public BriroDor.Interop.AveragingMethod AverageMethod { get; set; }
        public double AvgPowerLower { get; set; }
        public double AvgPowerUpper { get; set; }
        public bool BlueToothMeasurementFilteringOn { get; set; }
        public int BlueToothMeasurementType { get; set; }
        public int BlueToothPNSequenceLength { get; set; }
        public int BlueToothPacketType { get; set; }
        public bool BlueToothPowerMeasurementFilteringOn { get; set; }
        public bool BlueToothSearchDesiredPattern { get; set; }
        public int BlueToothULPResampleRatio { get; set; }
        public int CodeWordLength { get; set; }
        public bool CompensateIQOffset { get; set; }
        public double DF1AvgLower { get; set; }
        public double DF1AvgUpper { get; set; }
        public double DF2DF1RatioLower { get; set; }
        public double DF2MaxLower { get; set; }
        public double DH1DriftLower { get; set; }
        public double DH1DriftRateLower { get; set; }
        public double DH1DriftRateUpper { get; set; }
        public double DH1DriftUpper { get; set; }
        public double DH3DriftLower { get; set; }
        public double DH3DriftRateLower { get; set; }
        public double DH3DriftRateUpper { get; set; }
        public double DH3DriftUpper { get; set; }
        public double DH5DriftLower { get; set; }
        public double DH5DriftRateLower { get; set; }
        public double DH5DriftRateUpper { get; set; }
        public double DH5DriftUpper { get; set; }
        public double DpskPowerMeasurementInterval { get; set; }
        public double DpskPowerMeasurementOffset { get; set; }
        public string FlexModulationFormat { get; set; }
        public double FreqOffsetWILower { get; set; }
        public double FreqOffsetWIUpper { get; set; }
        public double FreqOffsetWOLower { get; set; }
        public double FreqOffsetWOUpper { get; set; }
        public double GfskPowerMeasurementInterval { get; set; }
        public double GfskPowerMeasurementOffset { get; set; }
        public double ICFTLower { get; set; }
        public double ICFTUpper { get; set; }
        public int IterationNumber { get; set; }
        public double LEDriftLower { get; set; }
        public double LEDriftRateLower { get; set; }
        public double LEDriftRateUpper { get; set; }
        public double LEDriftUpper { get; set; }
        public bool LimitTestState { get; set; }
        public double Pcnt99DevmD8PSKUpper { get; set; }
        public double Pcnt99DevmDQPSKUpper { get; set; }
        public double PeakDevmD8PSKUpper { get; set; }
        public double PeakDevmDQPSKUpper { get; set; }
        public double PeakPowerUpper { get; set; }
        public double RelPowerLower { get; set; }
        public double RelPowerUpper { get; set; }
        public double RmsDevmD8PSKUpper { get; set; }
        public double RmsDevmDQPSKUpper { get; set; }
        public double TotalFreqOffsetLower { get; set; }
        public double TotalFreqOffsetUpper { get; set; }
    }
}

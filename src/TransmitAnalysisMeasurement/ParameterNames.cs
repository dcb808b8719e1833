namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Data dictionary keys that the dependency infos of the measurement look up. The result,
    /// limit and display keys stand in CBluetoothNames; the mode keys that the Bluetooth mode
    /// setup registers are added here.
    /// </summary>
    public class ParameterNames : CBluetoothNames
    {
        public const string BTModeAcqTime = "BTModeAcqTime";
        public const string DeviceType = "DeviceType";
        public const string RadioMode = "RadioMode";
        public const string LEPhy = "LEPhy";
    }
}

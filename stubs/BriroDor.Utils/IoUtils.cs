// Stand-in for the host platform's services: IoUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class IoUtils
    {
        public static bool AutoFeGainAvailable() => default;
        public static bool AutoRFRangeAvailable() => default;
        public static string ConvertInputPortValueToMaxFreqPdbKey(global::BriroDor.Types.RfInputPort inputPort) => default;
        public static bool FeGainAvailable() => default;
        public static double GetRFInputVoltageCorrectionFactor(object impedance) => default;
        // dBm of one volt squared across the input's 50 ohm: 10 log10(1 V^2 / 50 ohm / 1 mW).
        public static double GetVoltsSqToDbmForInput() => 10 * System.Math.Log10(1000.0 / 50.0);
        public static float GetVoltsSqToDbmForInputAsFloat() => (float)GetVoltsSqToDbmForInput();
        public static bool HwRxCFreqAndPwrRangeSettable() => default;
        public static bool SignalInputIsLicensed(global::BriroDor.Types.SignalInput a0) => false;
        public static void SubscribeToSignalPathValueChanges(global::System.EventHandler handler) { }
        public static bool AttenIsAvailable { get; set; }
        public static bool BbiqIsLicensed => false;
        public static double BbiqRefImpedanceValue { get; set; }
        public static global::Keysight.SA.Data.IEnumParameter BbiqSignalInput { get; set; }
        public static global::BriroDor.Types.BbiqSignalInput BbiqSignalInputValue { get; set; }
        public static bool DemodAudioHwIsAvailable { get; set; }
        public static bool ExtMixerIsLicensed => false;
        public static bool FastCaptureIsLicensed => false;
        public static bool IFGainIsAvailable { get; set; }
        // The selected input is the system's input port unless one is given.
        public static global::Keysight.SA.Data.IEnumParameter InputPort
        {
            get { return _inputPort ?? global::BriroDor.InstInterfaces.SystemDataService.Current["Input Port"] as global::Keysight.SA.Data.IEnumParameter; }
            set { _inputPort = value; }
        }
        private static global::Keysight.SA.Data.IEnumParameter _inputPort;
        public static global::BriroDor.Types.SignalInput InputPortValue
        {
            get { return InputPort?.Value is global::BriroDor.Types.SignalInput s ? s : default(global::BriroDor.Types.SignalInput); }
            set { if (InputPort != null) InputPort.Value = value; }
        }
        public static bool InputRequiresImpedanceCorrection { get; set; }
        public static bool InternalPreampAvailable { get; set; }
        public static object IsArbitrarySampleRateSupported { get; set; }
        public static bool IsIfDitheringAvailable { get; set; }
        public static bool IsIfioAsRfio { get; set; }
        public static bool IsImageProtectionAvailable { get; set; }
        public static bool IsMeasSupportSteppedBuckets { get; set; }
        public static bool IsSteppedBucketsAvailable { get; set; }
        public static bool IsSteppedBucketsForceEnabled { get; set; }
        public static bool IsSwappedBucketsPreviewDisabled { get; set; }
        public static int MaxIQPoints { get; set; }
        public static bool PreselScpiAvailable { get; set; }
        public static bool RF2Selected { get; set; }
        public static bool RFInput2mmWaveAvailable { get; set; }
        public static bool RFInput2mmWaveAvailableAndRF2Selected { get; set; }
        public static global::Keysight.SA.Data.IEnumParameter RFInputPort { get; set; }
        public static bool RFInputPortIFIOPortSelected { get; set; }
        public static bool RFInputPortRFHeadA1PortSelected { get; set; }
        public static bool RFInputPortRFHeadA2PortSelected { get; set; }
        public static bool RFInputPortRFHeadA3PortSelected { get; set; }
        public static bool RFInputPortRFHeadB1PortSelected { get; set; }
        public static bool RFInputPortRFHeadB2PortSelected { get; set; }
        public static bool RFInputPortRFHeadB3PortSelected { get; set; }
        public static bool RFInputPowerRangingAvailable { get; set; }
        public static bool SyncMultipleChassisSupported { get; set; }
        public static bool SyncPXIeSupported { get; set; }
        public static global::System.Collections.Hashtable SystemPlatformDatabase { get; set; }
    }
}

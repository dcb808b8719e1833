/*
 * Holds the string keys under which TX power time settings, burst timing results and a
 * restore-defaults action are named. Each key is a const string, so its value is compiled into any
 * code that uses it.
 */
namespace BriroDor.Measurements.TxPower
{
    #region NameStringTimeFreq

    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTimeFreq
    {
        public const string SampleInterval = "TXP_SampleInterval";
        public const string SampleRate = "TXP_SampleRate";
        public const string BurstWidthUI = "TXP_BurstWidth";
        public const string BurstWidthAuto = "TXP_BurstWidthAuto";
        public const string MeasuredBurstStartTime = "TXP_BurstStartTime";
        public const string MeasuredBurstStopTime = "TXP_BurstStopTime";
        public const string SweepTime = "TXP_SweepTime";
        public const string SweepTimeInSlot = "TXP_SweepTimeInSlot";
        /// <summary>
        /// Full and half capture time are two separate keys, so code that stores one does not set
        /// the other.
        /// </summary>
        public const string Used_CaptureTime = "TXP_Used_CaptureTime";
        public const string Used_HalfCaptureTime = "TXP_Used_HalfCaptureTime";
        public const string DeltaTime = "TXP_DeltaTime";
        /// <summary>
        /// This is the only key here without the TXP_ prefix.
        /// </summary>
        public const string RestoreMeasDefaults = "RestoreMeasDefaults";
    }
    #endregion // NameStringTimeFreq
}

using Keysight.SA.Data;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Defines the names of the result strings used by the PvT measurement.
    /// Some VSA logic depends on fairly strict result naming conventions in AppResults:
    ///         "_Average" and "_PlusPeakError" for each of the average and peak parameters, 
    /// so they are included in this file.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringResults
    {
        /// <summary>
        /// Each value is the key a result is stored and looked up under, so changing a string also
        /// changes that key. The names share the "PVT_" prefix with the input-state and trace keys
        /// of this measurement.
        /// </summary>
        public const string DisplayStartPoint = "PVT_DisplayStartPoint";
        public const string CaptureTime = "PVT_CaptureTime";
        public const string MaxPwrInLastAcqOrAutoAtten = "PVT_MaxPwrInLastAcqOrAutoAtten";
        public const string NumOfSlotsInTrace = "PVT_NumOfSlotsInTrace";

        public const string MeanPower = "PVT_MeanPower";

        public const string OffPower = "PVT_OffPower";

        public const string MaxPower = "PVT_MaxPower";

        public const string MinPower = "PVT_MinPower";

        /// <summary>
        /// Kept apart from the BurstWidth input key in NameStringTimeFreq: that one is the setting,
        /// this one names the measured result.
        /// </summary>
        public const string BurstWidthTime = "PVT_BurstWidthTime";

        public const string TriggerDiffTime = "PVT_TriggerDiff";

        public const string RampUpTime = "PVT_RampUp";

        public const string RampDownTime = "PVT_RampDown";
        
        public const string TriggerTime = "PVT_TriggerTime";

        /// <summary>
        /// The start and stop points below come in pairs; each pair bounds one span of the burst or
        /// of a ramp.
        /// </summary>
        public const string BurstStart = "PVT_BurstStart";	/// start of burst

        public const string BurstStop = "PVT_BurstStop";	/// stop of burst

        public const string RampUpStart = "PVT_RampUpStart";	/// start of ramping up

        public const string RampUpStop = "PVT_RampUpStop";	/// minimum on power measured for ramping up

        public const string RampDownStart = "PVT_RampDownStart";	/// start of ramping down

        public const string RampDownStop = "PVT_RampDownStop";	/// minimum on power measured for ramping down

    }
}

/*
 * String keys for the WlanPvT time and frequency settings; StateFactoryTimeFreq gives these keys
 * to its sample, burst width and delta time parameters.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class NameStringTimeFreq
    {
        public const string SampleInterval = "PVT_SampleInterval";
        public const string ActualSampleInterval = "PVT_ActualSampleInterval";

        public const string SampleRate = "PVT_SampleRate";

        public const string BurstWidthUI = "PVT_BurstWidth";
        public const string BurstWidthAuto = "PVT_BurstWidthAuto";
        public const string MeasuredBurstStartTime = "PVT_BurstStartTime";
        public const string MeasuredBurstStopTime = "PVT_BurstStopTime";
        public const string DeltaTime = "PVT_DeltaTime";

        /// <summary>
        /// Unlike the other keys here, this one has no PVT_ prefix.
        /// </summary>
        public const string RestoreMeasDefaults = "RestoreMeasDefaults";
    }
}

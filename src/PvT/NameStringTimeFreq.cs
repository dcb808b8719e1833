namespace BriroDor.Measurements.PvT
{
    using System.ComponentModel;

    /// <summary>
    /// This class defines the data names of the time, frequency settings of the PvT measurement.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringTimeFreq
    {
        //*******Time/Frequency Parameters
        public const string SampleInterval = "PVT_SampleInterval";
        /// <summary>
        /// The string values are the parameter keys passed to the state factory and used for save
        /// and recall, so changing one breaks recall of states saved under the old key.
        /// </summary>
        public const string SampleRate = "PVT_SampleRate";
        /// <summary>
        /// The constant name and its key differ here; the stored key is PVT_BurstWidth, not
        /// PVT_BurstWidthUI.
        /// </summary>
        public const string BurstWidthUI = "PVT_BurstWidth";
        public const string BurstWidthAuto = "PVT_BurstWidthAuto";
        public const string MeasuredBurstStartTime = "PVT_BurstStartTime";
        public const string MeasuredBurstStopTime = "PVT_BurstStopTime";
        public const string StartTime = "PVT_StartTime";
        public const string StopTime = "PVT_StopTime";
        public const string DeltaTime = "PVT_DeltaTime";
        /// <summary>
        /// This is the only key here without the PVT_ prefix.
        /// </summary>
        public const string RestoreMeasDefaults = "RestoreMeasDefaults";
    }
}

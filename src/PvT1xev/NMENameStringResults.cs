/*
 * Defines the string constants that name the PvT measurement's custom results and its time and
 * frequency settings, grouped into two constant-only classes. Every value except
 * RestoreMeasDefaults carries a PVT_ prefix. The NameStringTimeFreq values match the Key strings
 * given to the parameters built in StateFactoryTimeFreq, so the two files must change together.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.PvT1xev
{ 
	/// <summary>
	/// This class defines the custom measurement result names.
	/// </summary>
	[DesignerCategory("")]
	public class NameStringResults
	{
		#region Measurement Scalars
        /// <summary>
        /// These are const fields, so any assembly that references them copies the string values
        /// when it is compiled. Changing a value therefore means rebuilding every assembly that
        /// uses it.
        /// </summary>
        public const string IFBW = "PVT_IFBW";
        public const string IFFilterShape = "PVT_IFFilterShape";
        public const string DisplayStartPoint = "PVT_DisplayStartPoint";
        public const string MaxPwr = "PVT_MaxPwr";

        public const string CurrentMaxPwr = "PVT_CurrentMaxPwr";
        public const string CurrentMinPwr = "PVT_CurrentMinPwr";
        public const string CurrentRefPwr = "PVT_CurrentRefPwr";

        public const string PowerRef = "PVT_PowerRef";

        public const string FirstBurstStartPoint = "PVT_FirstBurstStartPoint";
        public const string FirstBurstStopPoint = "PVT_FirstBurstStopPoint";
        public const string FirstBurstWidthTime = "PVT_FirstBurstWidthTime";
        public const string FirstBurstThresholdLvl = "PVT_FirstBurstThresholdLvl";
        public const string FirstErrorPoint = "PVT_FirstErrorPoint";
        public const string FirstErrorTime = "PVT_FirstErrorTime";
        public const string CaptureTime = "PVT_CaptureTime";

        public const string NumOfRegionsInTrace = "PVT_NumOfRegionsInTrace";
        public const string NumOfSlotsInTrace = "PVT_NumOfSlotsInTrace";
        public const string MeanPower = "PVT_MeanPower";
        public const string BurstWidthTime = "PVT_BurstWidthTime";

		#endregion // Measurement Scalar
	}

	[DesignerCategory("")]
	public class NameStringTimeFreq
	{
        public const string SampleInterval = "PVT_SampleInterval";
        public const string SampleRate = "PVT_SampleRate";

        /// <summary>
        /// The member name and the string differ: BurstWidthUI maps to "PVT_BurstWidth", which is
        /// the Key of m_BurstWidthUI in StateFactoryTimeFreq.
        /// </summary>
        public const string BurstWidthUI = "PVT_BurstWidth";
        public const string BurstWidthAuto = "PVT_BurstWidthAuto";
        /// <summary>
        /// These values drop the word Measured, giving "PVT_BurstStartTime" and
        /// "PVT_BurstStopTime", the Keys of m_MeasuredBurstStartTime and m_MeasuredBurstStopTime.
        /// </summary>
        public const string MeasuredBurstStartTime = "PVT_BurstStartTime";   
        public const string MeasuredBurstStopTime = "PVT_BurstStopTime"; 
        public const string DeltaTime = "PVT_DeltaTime";

        public const string RestoreMeasDefaults = "RestoreMeasDefaults";  // for momentary "Restore Meas Factory Defaults"
	}

}

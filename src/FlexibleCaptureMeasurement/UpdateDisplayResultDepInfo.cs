/*
 * Raises the "UpdateDisplayResult" flag whenever any of these changes: the display results, the
 * active acquisition or analysis step, the active frequency, the radio standard, the measurement
 * bitmap, or the GSM ORFS fast-algorithm setting.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;
	using System;

	/// <summary>
	/// Update display result flag dependent info
	/// </summary>
	internal class UpdateDisplayResultDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// A change in any one of these superiors causes Adjust to run.
		/// </summary>
		private static Type[] sups = new Type[] {
			typeof(DisplayResultsDepInfo),
			typeof(AcqActiveFrequencyDepInfo),
			typeof(AnalysisStepActiveMeasBitMapDepInfo),
			typeof(AcqActiveRadioStandardDepInfo),
			typeof(AcqActiveDepInfo),
			typeof(AnalysisStepActiveDepInfo),
			typeof(GsmOrfsFastAlgorithmDepInfo)
		};

		private IBooleanParameter m_UpdateDisplayResult;

		private FlexibleCaptureMeasurement m_Meas;

		/// <summary>
		/// Construction
		/// </summary>
		/// <param name="data">Item data</param>
		/// <param name="theMeas">Current measurement</param>
		public UpdateDisplayResultDepInfo(IDataDictionary data, FlexibleCaptureMeasurement theMeas)
			: base(data.SafeGet<IParameter>("UpdateDisplayResult"), data, sups)
		{
			m_UpdateDisplayResult = data.SafeGet<IBooleanParameter>("UpdateDisplayResult");
			m_Meas = theMeas;
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			// Set after base.Adjust has run. This node only ever sets the flag to true and never
			// clears it.
			m_UpdateDisplayResult.Value = true;
		}
	}
}

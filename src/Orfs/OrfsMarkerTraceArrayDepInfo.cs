/*
 * Reacts to a marker being moved to another trace, which can switch its domain between time and
 * frequency. A position that is not valid on the new axis is reset, and the derived X, index and Y
 * are recomputed. The mirror is always refreshed so that its unit and stepping follow the new
 * trace.
 */
namespace BriroDor.Measurements.Orfs
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using BriroDor.Measurements.MarkerDepInfos;
	using Keysight.SA.Data;


	/// <summary>
	/// Keeps the marker position valid when the trace of a marker changes.
	/// </summary>
	public class OrfsMarkerTraceArrayDepInfo : OrfsMarkerDepInfoBase
	{

		/// <param name="markerTraceArray"></param>
		/// <param name="dic"></param>
		public OrfsMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray, IDataDictionary dic) : base(markerTraceArray, dic, null)
		{

		}


		/// <summary>
		/// called when element index changes first.
		/// </summary>
		/// <param name="indexThatChanged"></param>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			if (GetUnit(indexThatChanged) == TimeFrequencyUnit.TimeDomain)
			{
				/// check if markerAbsX is valid to the sweep time range.
				if (!HelperFunctions.IsInTheTimeRange(m_markerAbsXArray[indexThatChanged].Value, m_startTime.Value, m_stopTime.Value))
				{
					// Resets an out-of-range time marker to the start of the sweep, then rebuilds
					// displayed X, index and Y from that absolute value.
					m_markerAbsXArray[indexThatChanged].Value = 0;
					AdjustRelXToAbsX(indexThatChanged);            // update MarkerX immediately
					AdjustXIndexToAbsX(indexThatChanged);          // also update MarkerXIndex immediately
					AdjustY(indexThatChanged);
				}
			}
			else
			{
				/// check if the marker X is valid to the frequency span.
				double centerFreq = m_sweptStartFrequency.Value + m_span.Value / 2;
				// Checks the mirror value, which still holds the previous position, against the
				// new frequency span.
				if (!HelperFunctions.IsInTheFrequencyRange(m_markerXArrayTimeFreq[indexThatChanged].Value, centerFreq, m_span.Value))
				{
					m_markerXArray[indexThatChanged].Value = centerFreq;
					AdjustRelXToAbsX(indexThatChanged);            // update MarkerX immediately
					AdjustXIndexToAbsX(indexThatChanged);          // also update MarkerXIndex immediately
					AdjustY(indexThatChanged);
				}
			}

			// Runs last and unconditionally, so the mirror picks up the unit, format and step
			// providers of the newly selected trace.
			AdjustRelXTimeFreqToRelX(indexThatChanged);

		}
	}
}

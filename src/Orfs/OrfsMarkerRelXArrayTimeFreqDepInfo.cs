/*
 * Watches the unit-aware X array and copies an edited value and its step providers back into the
 * plain marker X, the reverse of the RelX dependency.
 */
namespace BriroDor.Measurements.Orfs
{
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using global::Common.DR;

	/// <summary>
	/// Updates the marker X when the time/frequency marker X changes.
	/// </summary>
	public class OrfsMarkerRelXArrayTimeFreqDepInfo : OrfsMarkerDepInfoBase
	{

		/// <param name="markerXArrayTimeFreq"></param>
		/// <param name="dic"></param>
		public OrfsMarkerRelXArrayTimeFreqDepInfo(ITimeFreqParameterArray markerXArrayTimeFreq, IDataDictionary dic) : base(markerXArrayTimeFreq, dic, null)
		{
		}


		/// <param name="indexThatChanged"></param>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			// Runs only for the element that changed.
			AdjustRelXToRelXTimeFreq(indexThatChanged);
		}
	}
}

/*
 * Watches the marker X array and, when one element changes, refreshes that marker's unit-aware
 * mirror with the new value, unit, format and step providers.
 */
namespace BriroDor.Measurements.Orfs
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;

	/// <summary>
	/// Updates the time/frequency marker X when the marker X changes.
	/// </summary>
	public class OrfsMarkerRelXArrayDepInfo : OrfsMarkerDepInfoBase
	{

		/// <summary>
		/// Constructor for OrfsMarkerRelXArrayDepInfo.
		/// </summary>
		/// <param name="markerXArray"></param>
		/// <param name="dic"></param>
		public OrfsMarkerRelXArrayDepInfo(IDoubleParameterArray markerXArray, IDataDictionary dic) : base(markerXArray, dic, null)
		{

		}

		/// <summary>
		/// any time an element changes.
		/// </summary>
		/// <param name="indexThatChanged"></param>
		public override void ElementFirstChanged(int indexThatChanged)
		{
			// Runs only for the element that changed; the other markers keep their mirrors.
			AdjustRelXTimeFreqToRelX(indexThatChanged);
		}
	}
}

namespace BriroDor.Measurements
{
	/// <summary>
	/// IEMIMeasurement extends <see cref="IMeasurement"/> for references from <see cref="ILimitLine"/>
	/// instances created by the Limit Line Framework.  Available to EMI applications only.
	/// </summary>
	public interface IEMIMeasurement
	{
		/// <summary>
		/// Sets the "On" state for the limit at the specified index.  Executes <see cref="ILimitLine.UserRelabel"/>.
		/// </summary>
		/// <remarks>Does nothing if the state does not change.  Sets all the limits off individually if
		/// the "State" is Off.  Turns the table limits bit on enabling the table limits if the 
		/// "State" is set On.</remarks>
		/// <param name="index">The index position for the limit to be set.</param>
		/// <param name="state">True for On, False for Off.</param>
		void SetLimitHandler(int index, bool state);

		/// <summary>
		/// Gets the instantaneous Y value for the specified limit at the specified X value
		/// </summary>
		/// <remarks>Ignores whether the limit is on or not at the index.  Gets interpolated Y value at the specified Frequency.
		/// </remarks>
		/// <returns>Limit y value at the specified index</returns>
		/// <param name="limitNum">Indexes the limit for which to fetch the y value.  0-based and inclusive.</param>
		/// <param name="freq">X value corresponding to the returned Y value</param>
		double GetLimitYAtFreq(int limitNum, double freq);

		/// <summary>
		/// Queries a limit's On state based on index.
		/// </summary>
		/// <param name="index">The limit index for which to perform the query.  0-based.</param>
		/// <returns>True if the limit is On, False otherwise.</returns>
		bool GetLimitOn(int index);

		/// <summary>
		/// Gets the masked display region for the specified limit index.
		/// </summary>
		/// <param name="index">The limit index for which to get the display region</param>
		/// <returns>A list of values that bound the masked region.</returns>
		System.Collections.Generic.List<int> GetDisplayRegion(int index);

		/// <summary>
		/// Gets the integer corresponding to the app trace for the specified limit index.
		/// </summary>
		/// <param name="index">The limit index for which to get the trace number</param>
		/// <returns>Integer zero indicates Trace1 etc.</returns>
		int GetTraceNum(int index);
	}
}

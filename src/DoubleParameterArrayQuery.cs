using System;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Delegate for querying one double value of a parameter array.
	/// </summary>
	/// <param name="index">The array index to query.</param>
	/// <returns>The value at the index.</returns>
	public delegate double DoubleParameterArrayQuery(int index);
}

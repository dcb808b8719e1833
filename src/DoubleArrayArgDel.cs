using System;

#pragma warning disable 1591 // Warning CS1591: Missing XML comment for publicly visible type or member

namespace BriroDor.Measurements
{
	/// <summary>
	/// Delegate for passing an array of doubles.
	/// </summary>
	public delegate void DoubleArrayArgDel( double[] array );
}

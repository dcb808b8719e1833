using System;

#pragma warning disable 1591 // Warning CS1591: Missing XML comment for publicly visible type or member

namespace BriroDor.Measurements
{
	/// <summary>
	/// Delegate for passing an enum.
	/// </summary>
	public delegate void EnumArgDel(System.Enum val);
}

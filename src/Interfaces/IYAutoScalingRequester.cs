using System;

namespace BriroDor.Measurements.Interfaces
{
	/// <summary>
	/// Any window that handles auto scaling events should implement this interface.
	/// </summary>
	public interface IYAutoScalingRequester
	{
		/// <summary>
		/// Implementers raise this event to ask the host for a Y-axis auto scale.
		/// </summary>
		event EventHandler YAutoScalingRequested;
	}
}

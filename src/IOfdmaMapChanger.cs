using System;

namespace BriroDor.Measurements
{
	/// <summary>
	/// This interface should be supported by a measurement that performs or assists in generation of
	/// OFDMA resource map.
	/// </summary>
	public interface IOfdmaMapChanger : Application.IMeasurement
	{
		/// <summary>
		/// Event fires whenever the resource map has been updated.
		/// </summary>
		event EventHandler OfdmaMapUpdated;

		/// <summary>
		/// Event fires just before the resource map objects is about to be updated.
		/// </summary>
		event EventHandler OfdmaMapUpdating;

		/// <summary>
		/// Event fires when the AutoDetection is called.
		/// </summary>
		event EventHandler AutoDetectionFired;

		/// <summary>
		/// Event fires when the resource map has been imported.
		/// </summary>
		event EventHandler OfdmaMapImported;

		/// <summary>
		/// Fires the auto detection event.
		/// </summary>
		void FireAutoDetection();
	}
}

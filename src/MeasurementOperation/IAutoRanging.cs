using BriroDor.Application;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// AutoRanging
	/// </summary>
	public interface IAutoRanging
	{
		/// <summary>
		/// Performs General Setup for the Auto Ranging WARNING: Center Frequency must be set before calling this method
		/// </summary>
		void GeneralSetup(MeasMode mode, double centerFrequency, double extGain);

		/// <summary>
		/// Provides access to parameter object.
		/// </summary>
		IAutoRangingParameters Params { get; }

		/// <summary>
		/// Checks if AutoRanging Execute is needed and Executes if needed - fires AutoRangingStarted, AutoRangingComplete
		/// </summary>
		void ExecuteIfNeeded();

	}
}

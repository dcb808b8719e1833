using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;


namespace BriroDor.Measurements
{
	/// <summary>
	/// The <see cref="IDiagAcq"/> interface extends the <see cref="IMeasurement"/>
	/// interface to provide acquisition configuration GUI control.
	/// </summary>
	public interface IDiagAcq
	{
		/// <summary>
		/// Get and set the physics location type currently in effect.
		/// </summary>
		LocationType PhysicsSourceLocationType{get; set;}

		/// <summary>
		/// Get and set the physics source location string.  Set directly.
		/// </summary>
		string PhysicsSourceLocation{get; set;}
		
		/// <summary>
		/// Get and set the signal input physics constant.
		/// </summary>
		SignalInput SignalInput{get; set;}

		/// <summary>
		/// Get and set the simulation type physics constant currently 
		/// in effect.  Null has no effect.
		/// </summary>
		SimulationType SimulationType{get; set;}
	}
}

using Common.DR;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Notifies dependents when the measurement requests Y auto scaling.
	/// </summary>
	/// <date>7/24/2014</date>	
	public class TraceUpdatedDepInfo : DependencyInfo
	{
		/// <summary>
		/// Every YAutoScalingRequested event from the measurement is forwarded as a change to the
		/// dependents of this object.
		/// </summary>
		public TraceUpdatedDepInfo( WlanEvmMeasurement Meas )
		{
			Meas.YAutoScalingRequested += OnChanged;
		}
	}
}

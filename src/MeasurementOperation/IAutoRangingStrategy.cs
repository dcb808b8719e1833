namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// Interface for AutoRanging
	/// </summary>
	public interface IAutoRangingStrategy
	{
		/// <summary>
		/// Calls Condition that all derived classes need to perform special Setup before finishing - descendent classes should be good dotNet citizens and fire their own events for the strategy when adding setup to it
		/// </summary>
		void Execute();

		/// <summary>
		/// Method so we leave Evaluation Logic in Controlling Measurement
		/// </summary>
		/// <returns></returns>
		bool IsAutoRangingRequired();
	}
}

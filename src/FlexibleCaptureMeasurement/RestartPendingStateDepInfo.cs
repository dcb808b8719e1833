namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using global::Common.DR;
	using Keysight.SA.Data;

	/// <summary>
	/// Restart Pending Dependent Information used by 'SetupDependenceDepInfo'
	/// </summary>
	internal class RestartPendingStateDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Dependents use this to watch the Restart Pending State flag.
		/// </summary>
		public RestartPendingStateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("Restart Pending State"), data)
		{
		}
	}
}

namespace BriroDor.Measurements
{
	using BriroDor.InstInterfaces;
	using BriroDor.Types;

	using Keysight.SA.Data;

	/// <summary>
	/// Dependency between TriggerSource and Input. The Mask depends on the Input.
	/// </summary>
	public class TriggerSourceIQInputDepInfo : TriggerSourceInpSpecDepInfo
	{
		/// <summary>
		/// Superiors, the parameters, TriggerSource depends on.
		/// </summary>
		private static string[] m_sups = { typeof(TriggerBbiqSignalInputDepInfo).Name };

		/// <summary>
		/// Initializes a new instance of the <see cref="TriggerSourceIQInputDepInfo"/> class.
		/// </summary>
		/// <param name="dict">Dictionary of the parameter.</param>
		/// <param name="trigSourceParam">The trigger source parameter.</param>
		public TriggerSourceIQInputDepInfo(IDataDictionary dict, IEnumParameter trigSourceParam) : base(dict, trigSourceParam, SignalInput.IqWideband, m_sups)
		{
		}
	}
}

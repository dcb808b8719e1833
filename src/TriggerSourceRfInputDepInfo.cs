namespace BriroDor.Measurements
{
	using BriroDor.InstInterfaces;
	using BriroDor.Types;

	using Keysight.SA.Data;

	/// <summary>
	/// Dependency between TriggerSource and Input. The Mask depends on the Input.
	/// </summary>
	public class TriggerSourceRfInputDepInfo : TriggerSourceInpSpecDepInfo
	{
		/// <summary>
		/// Superiors, the parameters, TriggerSource depends on.
		/// </summary>
		private static string[] m_sups = { typeof(EscTrackingEnabledDepInfo).Name,
				typeof(SourceTriggerTypeDepInfo).Name,
				// Not created in every configuration, so referenced by name.
				"WideBandwidthDepInfo"
			};

		/// <summary>
		/// Initializes a new instance of the <see cref="TriggerSourceRfInputDepInfo"/> class.
		/// </summary>
		/// <param name="dict">Dictionary of the parameter.</param>
		/// <param name="trigSourceParam">The trigger source parameter.</param>
		public TriggerSourceRfInputDepInfo(IDataDictionary dict, IEnumParameter trigSourceParam) : base(dict, trigSourceParam, SignalInput.Rf, m_sups)
		{
		}
	}
}

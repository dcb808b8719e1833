namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// Which attenuators are used
	/// </summary>
	public enum AttenCombinationType
	{
		/// <summary>
		/// Mechanical attenuator only
		/// </summary>
		MechanicalAttenOnly = 0,
		/// <summary>
		/// Electrical attenuator only
		/// </summary>
		ElectricalAttenOnly = 1,
		/// <summary>
		/// Mechanical and electrical attenuators combined
		/// </summary>
		MechAndElecAttenCombined = 2
	}
}

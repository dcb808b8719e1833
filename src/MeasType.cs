using BriroDor.Types;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Specifies the measurement output format.
	/// </summary>
	public enum MeasType
	{
		/// <summary>
		/// In terms of dB, where the units are relative to the Ref Level.
		/// </summary>
		RelativeLog,
		/// <summary>
		/// In terms of Watts, where the units are relative to the Ref Level.
		/// </summary>
		RelativeLinear,
		/// <summary>
		/// In terms of dB, relative to full scale.
		/// </summary>
		AbsoluteLog,
		/// <summary>
		/// In terms of Watts, relative to full scale.
		/// </summary>
		AbsoluteLinear,
		/// <summary>
		/// In terms of dB, where the units are relative to the RF Ref Level, but
		/// where full scale is based on the phys/sys/if total gain, 
		/// not the Preselector Attenuation part.
		/// </summary>
		Abs,
		/// <summary>
		/// In terms of dB, where the units are relative to the IF Ref Level.
		/// </summary>
		Rel
	}
}

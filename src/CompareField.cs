using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Specifies which items are shown in the Peak/Signal and Disturbance tables.
	/// </summary>
	public enum CompareField
	{
		/// <summary>Value for list display setup of Select field.</summary>
		Select,

		/// <summary>Value for list display setup of Marker field.</summary>
		Mark,

		/// <summary>Value for list display setup of Frequency field.</summary>
		Frequency,

		/// <summary>
		/// Value for list display setup of Peak Amplitude/Amplitude/QP Amplitude field.
		/// </summary>
		Amptd,

		/// <summary>
		/// Value for list display setup of Max Amplitude 1/Peak Amplitude 1/Peak Amplitude field.
		/// </summary>
		Amptd1,

		/// <summary>
		/// Value for list display setup of Max Amplitude 2/Peak Amplitude 2/AVG Amplitude field.
		/// </summary>
		Amptd2,

		/// <summary>
		/// Value for list display setup of Max Amplitude 3/Peak Amplitude 3/DV Amplitude field.
		/// </summary>
		Amptd3,

		/// <summary>
		/// Value for list display setup of Amplitude Delta 1 (Amptd1 - Limit1) field.
		/// </summary>
		Delta1,

		/// <summary>
		/// Value for list display setup of Amplitude Delta 2 (Amptd2 - Limit2) field.
		/// </summary>
		Delta2,

		/// <summary>
		/// Value for list display setup of Amplitude Delta 3 (Amptd3 - Limit3) field.
		/// </summary>
		Delta3,

		/// <summary>
		/// Value for list display setup of Time Stamp field.
		/// </summary>
		TimeStamp,

		/// <summary>
		/// Value for list display setup of Signal Track field.
		/// </summary>
		SignalOnTrace,

		/// <summary>
		/// Value for list display setup of RBW field.
		/// </summary>
		RBW,

		/// <summary>
		/// Value for list display setup of APD Distribution Level field.
		/// </summary>
		APDDistLevel, /* type: percent */

		/// <summary>
		/// Value for list display setup of APD Probability field.
		/// </summary>
		APDPrblty, /* type: percent */

		/// <summary>
		/// Value for list display setup of APD Time Stamp field.
		/// </summary>
		APDTimeStamp, /* type: timestamp */
	} /* enum CompareField */
}

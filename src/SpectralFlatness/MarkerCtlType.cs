/*
 * Declares three marker control modes, Normal, Delta and Off, numbered 0 to 2.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.SpectralFlatness
{
	public enum MarkerCtlType
	{
		Normal,
		Delta,
		Off
	}
}

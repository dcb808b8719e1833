/*
 * Holds a jagged array of FadingPath taps as a public field.
 */
namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class MimoITUChannel
	{
		public FadingPath[][] StaticPathProfile;
	}
}

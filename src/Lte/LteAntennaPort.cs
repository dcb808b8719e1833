using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
	/// <summary> LTE Antenna port </summary>
	public enum LteAntennaPort
	{
		/// <summary> antenna port0 </summary>
		[ScpiName("P0")]
		[EnumGuiName("Port0")]
		Zero = 1,
		/// <summary> antenna port1 </summary>
		[ScpiName("P1")]
		[EnumGuiName("Port1")]
		One = 2,
		/// <summary> antenna port2 </summary>
		[ScpiName("P2")]
		[EnumGuiName("Port2")]
		Two = 3,
		/// <summary> antenna port3 </summary>
		[ScpiName("P3")]
		[EnumGuiName("Port3")]
		Three = 4,

    }
}

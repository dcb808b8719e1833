/*
 * Declares two small holder types, each with an empty constructor and one public static readonly
 * string name for a hardware setting. Neither holds instance state, so the names are read through
 * the type.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;

using Keysight.SA.Application;
using Keysight.SA.Data;
using Keysight.SA.UI;



using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.VSA
{
	#region NameStr

	[System.ComponentModel.DesignerCategory("")]
	public class NameStringPhNoiseOptHwParm
	{
		#region Constructors

		public NameStringPhNoiseOptHwParm ()
		{
		}

		#endregion

		#region Fields
		/// <summary>
		/// The value is identical to the field name, so the key reads the same in both places.
		/// </summary>
		public static readonly string PhaseNoiseOptDualLoop = "PhaseNoiseOptDualLoop";
		#endregion
	}	// End of NameStringPhNoiseOptHwParm

	#endregion	// End of NameStr

	#region Other Hardware State

	[System.ComponentModel.DesignerCategory("")]
	public class NameStringInstrUserCorrectionsHwParm
	{
		#region Constructors

		public NameStringInstrUserCorrectionsHwParm ()
		{
		}

		#endregion

		#region Fields
		/// <summary>
		/// As above, the stored string matches the field name exactly.
		/// </summary>
		public static readonly string InstrUserCorrections = "InstrUserCorrections";

		#endregion
	}	// End of NameStringInstrUserCorrectionsHwParm
	#endregion	// End of Other Hardware State
}	// End of namespace BriroDor.Measurements.VSA

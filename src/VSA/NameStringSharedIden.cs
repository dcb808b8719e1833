/*
 * Names the four shared iDEN demodulation settings with string keys that each start with
 * "DemodIDEN". SharedIdenStateFactory uses them both as parameter keys and in its sharing table.
 */
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;

using Keysight.SA.Data;
using Keysight.SA.Application;

using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.VSA
{
	#region NameStringSharedIden

	[DesignerCategory("")]
	public class NameStringSharedIden

	{
		#region Constructors

		public NameStringSharedIden ()
		{
		}

		#endregion

		#region Resx
		/// <summary>
		/// The value prefix does not appear in the field names.
		/// </summary>
		public static readonly string ColorCode = "DemodIDENColorCode";
		public static readonly string ModType = "DemodIDENModType";
		public static readonly string SlotFormat = "DemodIDENSlotFormat";
		public static readonly string CarrierConfig = "DemodIDENCarrierConfig";
		#endregion
	}	// End of  public class NameStringSharedIden
	#endregion
}

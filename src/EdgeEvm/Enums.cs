using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Class 'Enums from clr class 'SaVsaG80A device adapter'
    /// </summary>
	public enum ViewSelectType
	{
		/// <summary>
		/// The ScpiName on each member is the token sent and parsed in remote commands, so renaming
		/// a member is safe but changing the attribute string changes the command syntax.
		/// </summary>
		[ScpiName("POLar")]
		Polar,
		[ScpiName("CONStln")]
		Constellation,
		[ScpiName("ERRor")]
		IqError,
		[ScpiName("QUAD")]
		Quad,
		[ScpiName("DBITs")]
		DemodBits,
	}
    /// <summary>
    /// Class 'Enums from clr class 'SaVsaG80A device adapter'
    /// </summary>
    public enum YScalingCouplingRuleType
    {
        /// <summary>
        /// This enum carries no ScpiName, so it is used by member name or by position; reordering
        /// members changes the numeric values.
        /// </summary>
        MinMax,
        CenterZero,
        BottomZero,
    }
    /// <summary>
    /// Class 'Enums from clr class 'VecConstlnS device adapter'
    /// </summary>
    public enum VecConstlnType
    {
        /// <summary>
        /// The GUI label uses a doubled ampersand so that a single ampersand is displayed rather
        /// than being read as an access-key marker.
        /// </summary>
        [Keysight.Ccl.Api.UI.ScpiName("VC")]
        [Keysight.Ccl.Api.UI.GuiName("Vec && Constln")]
        [EnumGuiName(UIUsage.EventSelect, "VecConstlnVectorAndConstellationShort", UIUsage.PartTitle, "VecConstlnVectorAndConstellationLong")]
        VecAndConstln,

        /// <summary>
        /// Vector and Constln carry one resource key used for both lists and menus, while
        /// VecAndConstln has separate short and long keys.
        /// </summary>
        [ScpiName("VECTor")]
        [Keysight.Ccl.Api.UI.GuiName("Vector")]
        [EnumGuiName(UIUsage.List | UIUsage.Menu, "VecConstlnVector")]
        Vector,

        [ScpiName("CONStln")]
        [Keysight.Ccl.Api.UI.GuiName("Constellation")]
        [EnumGuiName(UIUsage.List | UIUsage.Menu, "VecConstlnConstellation")]
        Constln,
    }
}

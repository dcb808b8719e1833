/*
 * Enumerations for GMSK error views, marker traces, averaging and window scaling. Members are
 * paired with ScpiName tokens, GuiName text and EnumGuiName keys, and those keys can differ by UI
 * usage.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.GmskPfer
{
    public enum VecConstlnType
    {
        /// <summary>
        /// Pop-up menus get the short key and parameter controls the long key; the other two
        /// members use one key for all UI usages.
        /// </summary>
        [ScpiName("VC")]
        [GuiName("Vec && Constln")]
		[EnumGuiName(UIUsage.PopUpMenu, "VecConstlnVectorAndConstellationShort", UIUsage.ParameterControls, "VecConstlnVectorAndConstellationLong")] 
        VecAndConstln,
        
        [ScpiName("VECTor")]
        [GuiName("Vector")]
		[EnumGuiName(UIUsage.All, "VecConstlnVector")] 
        Vector,

        [ScpiName("CONStln")]
        [GuiName("Constellation")]
		[EnumGuiName(UIUsage.All, "VecConstlnConstellation")]
        Constln,
    }

    public enum ViewSelect
    {
        [ScpiName("POLar")]
        [GuiName("I/Q Measured Polar Vector")]
        IQPolar = 1,

        /// <summary>
        /// Carries both ERRor and the alias QUAD as SCPI tokens.
        /// </summary>
        [ScpiName("ERRor")]
        [ScpiNameAlias("QUAD")]
        [GuiName("I/Q Error")]
        Quad = 2,

        [ScpiName("DBITs")]
        [GuiName("Data Bits")]
        DataBits = 3
    }

    /// <summary>
    /// Values run 2 to 5, so 0 names no member, and IQPolar here is 5 while ViewSelect.IQPolar is
    /// 1.
    /// </summary>
    public enum MarkerTrace
    {
        [ScpiName("PERRor")]
        [GuiName("Phase Error")]
		[EnumGuiName(UIUsage.All, "PhaseError")]
        PhaseError=2,
        
		[ScpiName("PFERror")]
        [GuiName("Phase Err w/Freq")]
		[EnumGuiName(UIUsage.All, "PhaseErrorWithFreq")]
		PhaseErrorWithFreq = 3,

		[ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
		[EnumGuiName(UIUsage.All, "RfEnvelope")]
        RfEnvelope=4,

		[ScpiName("POLar")]
        [GuiName("IQ Polar")]
		[EnumGuiName(UIUsage.All, "IqPolar")]
		IQPolar = 5
    }

    public enum AverageType
    {
        [ScpiName("MAXimum")]
        Maximum,

        [ScpiName("MEAN")]
        Mean
    }

	public enum WindowXYScaleType	
	{	
		PhaseErrorWindow,	
		PhaseErrorWithFreqWindow,	
		RfEnvelopeWindow,	
		IqPolarWindow,	
		MetricsWindow,	
		None	
	}
}

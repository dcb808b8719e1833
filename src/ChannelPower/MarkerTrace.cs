using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// Defines supported marker traces for fetch of marker results (placeholder type)
	/// ACP, ZSPan, FSWepp
	/// </summary>
	public enum MarkerTrace      
	{
		/// <summary>
		/// Default marker trace
		/// </summary>
        [ScpiName("DEFAult")]
        Default = 1
	}

    /// <summary>
    /// Defines supported marker traces for fetch of marker results
    /// CHP
    /// </summary>
    public enum ChpMarkerTrace3
    {
        /// <summary>
        /// RF Spectrum
        /// </summary>
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RFSpectrum = 1,

        /// <summary>
        /// Left Shoulder
        /// </summary>
        [ScpiName("LSHoulder")]
        [GuiName("Left Shoulder")]
        LeftShouAtten = 2,

        /// <summary>
        /// Right Shoulder
        /// </summary>
        [ScpiName("RSHoulder")]
        [GuiName("Right Shoulder")]
        RightShouAtten = 3,
    }

    /// <summary>
    /// Defines supported marker traces for fetch of marker results
    /// given default trace + maybe some of above...
    /// ACP|WCDMA
    /// </summary>
    public enum ChpMarkerTrace4
    {
        /// <summary>
        /// Values 1 to 3 and their keywords match ChpMarkerTrace3, so a result stored under either
        /// enum maps to the same trace.
        /// </summary>
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RFSpectrum = 1,

        /// <summary>
        /// Keep LSHoulder on value 2 in both enums so code that converts between them by number
        /// stays aligned.
        /// </summary>
        [ScpiName("LSHoulder")]
        [GuiName("Left Shoulder")]
        LeftShouAtten = 2,

        /// <summary>
        /// RSHoulder stays value 3 here as in ChpMarkerTrace3; renumbering one without the other
        /// breaks that match.
        /// </summary>
        [ScpiName("RSHoulder")]
        [GuiName("Right Shoulder")]
        RightShouAtten = 3,
		
		/// <summary>
		/// Only this enum adds the mask view; the label text "Spectrm Mask" is what users see, so
		/// edit it knowingly.
		/// </summary>
		[ScpiName("MASK")]
        [GuiName("Spectrm Mask")]
		SpecWithMask = 4,
    }
}

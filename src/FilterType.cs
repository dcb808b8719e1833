using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Selects the RBW shape. Gaussian or Flat top.
    /// </summary>
    /// <remarks>
    /// Gaussian is default.  Filter shape used by all FFT resolution bandwidths.  
    /// This is different than the filter shapes used by RBW filters which is always Gaussian shaped regardless of the setting of this parameter.
    /// 
    /// Only applies when DANAuto is AutoMan (Auto).
    /// </remarks>
    public enum FilterType
    {
        /// <summary>
        /// Gaussian filter.
        /// </summary>
        [ScpiName("GAUSsian"), GuiName("Gaussian"), EnumGuiName("FilterTypeGaussian")] Gaussian = 0, 

        /// <summary>
        /// Flat Top filter.
        /// </summary>
        [ScpiName("FLATtop"), GuiName("Flattop"), EnumGuiName("FilterTypeFlattop")] Flattop = 1, 

        // The third shape the sweep-time rules list, then the shapes the ACP, list-sweep and
        // flexible-capture code compare against.
        Synchronous = 2,
        None,
        FourierBandwidth,
        RRC,
        RrcWin,
        Gaussian80dB,
        Gaussian300kHz,
        Flattop43,
        FlattopPM,
    };
}

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// Read and Fetch .NET enum values. 
    /// </summary>
    public enum MeasReadFetchSubNode
    {
        /// <summary>
        /// The none
        /// </summary>
        None,
        /// <summary>
        /// The obwidth
        /// </summary>
        Obwidth,
        /// <summary>
        /// The ferror
        /// </summary>
        Ferror,
        /// <summary>
        /// The xdb
        /// </summary>
        Xdb,
        /// <summary>
        /// The obw measured at -x dB down from peak
        /// </summary>
        Ebwidth
    }

    /// <summary>
    /// ScpiName gives the remote-command keyword and GuiName the label shown on screen.
    /// </summary>
    public enum ObwView
    {
        /// <summary>
        /// Starts at 1, so zero is not a defined view.
        /// </summary>
        [ScpiName("OBWResults")]
        [GuiName("OBW Results")]
        ObwResults = 1,
        [ScpiName("BOUNdaries")]
        [GuiName("Boundaries")]
        Boundaries
    }
    
    /// <summary>
    /// Selects which power the results are referenced to: total power or OBW power.
    /// </summary>
    public enum PowerRef
    {
        [ScpiName("TPOWer")]
        [GuiName("Total Power")]
        [BriroDor.Types.EnumGuiName("TotalPower")]
        TotalPower,
        [ScpiName("OBWPower")]
        [GuiName("OBW Power")]
        [BriroDor.Types.EnumGuiName("ObwPower")]
        ObwPower
    }

    /// <summary>
    /// Selects whether boundary frequencies are given as offsets or as absolute frequencies.
    /// </summary>
    public enum BoundaryFrequencyType
    {
        [Keysight.Ccl.Api.UI.ScpiName("OFFSet")]
        Offset,
        [Keysight.Ccl.Api.UI.ScpiName("ABSolute")]
        Absolute
    }
}


using Keysight.Ccl.Api.UI;

using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /// <summary>
    ///Enumerated values for Sweep Trigger Source.
    /// </summary>
    /// <keysight_ccl_api_enum>
    /// <enum_options>
    /// <enum_option name="FREE_RUN">FreeRun</enum_option>
    /// <enum_option name="VIDEO">Video</enum_option>
    /// <enum_option name="EXT1">External1</enum_option>
    /// <enum_option name="EXT2">External2</enum_option>
    /// <enum_option name="FRAME">Frame</enum_option>
    /// <enum_option name="LINE">Line</enum_option>
    /// <enum_option name="BURST">Burst</enum_option>
    /// <enum_option name="BUS">Bus</enum_option>
    /// <enum_option name="TV">TV</enum_option>
    /// <enum_option name="ALARM">Alarm</enum_option>
    /// <enum_option name="LAN">Lan</enum_option>
    /// <enum_option name="PXI">Pxi</enum_option>
    /// </enum_options> 
    /// </keysight_ccl_api_enum>
    public enum LSTrigSource
    {
        /// <summary>
        /// External1 accepts three spellings through the aliases, so existing scripts using any of
        /// them still parse.
        /// </summary>
        [ScpiName("EXT1"), ScpiNameAlias("EXTERNAL1"), ScpiNameAlias("EXTernal")]
        External1,

        [ScpiName("EXT2"), ScpiNameAlias("EXTERNAL2")]
        External2,

        /// <summary>
        /// Free run is spelled IMMediate in SCPI.
        /// </summary>
        [ScpiName("IMMediate")]
        FreeRun,
        
        [ScpiName("BUS")]
        Bus,

        [ScpiName("FRAMe")]
        Frame,

        [ScpiName("LINE")]
        Line,

        /// <summary>
        /// Burst is spelled RFBurst in SCPI.
        /// </summary>
        [ScpiName("RFBurst")]
        Burst,

        [ScpiName("VIDeo")]
        Video,

        [ScpiName("TV")]
        TV,

        [ScpiName("LAN")]
        Lan,

        [ScpiName("ALARm")]
        Alarm,

        [ScpiName("PXI")]
        Pxi
    }

	/// <summary>
	/// Detector types for the list sweep.
	/// </summary>
    /// <keysight_ccl_api_enum>
    /// <enum_options>
    /// <enum_option name="LAVG">Lavg</enum_option>
    /// <enum_option name="VAVG">Vavg</enum_option>
    /// <enum_option name="RMS">RMS</enum_option>
    /// <enum_option name="NEGATIVE">Negative</enum_option>
    /// <enum_option name="POSITIVE">Positive</enum_option>
    /// <enum_option name="SAMPLE">Sample</enum_option>
    /// <enum_option name="PKAV">Pkav</enum_option>
    /// <enum_option name="PRMS">Prms</enum_option>
    /// <enum_option name="DAVG">Davg</enum_option>
    /// </enum_options> 
    /// </keysight_ccl_api_enum>
    public enum LSDetectorType
    {
        /// <summary>
        /// The enum is consumed by name through the ScpiName attributes, so member order carries no
        /// meaning for the SCPI tokens.
        /// </summary>
        [ScpiName("LAVG")]
        Lavg,

        [ScpiName("VAVG")]
        Vavg,

        [ScpiName("RMS")]
        RMS,

        [ScpiName("NEGative")]
        Negative,

        [ScpiName("POSitive")]
        Positive,

        [ScpiName("SAMPle")]
        Sample,

        [ScpiName("PKAV")]
        Pkav,

        [ScpiName("PRMS")]
        Prms,

        [ScpiName("DAVG")]
        Davg

    }

    /// <summary>
    /// Trigger sources for spectrogram used to create the Trg_Source_Array state
    /// specifically for Spectrogram because is it part of the secondary sweep
    /// it also has to agree with the primary sweep enum
    /// </summary>
    /// <keysight_ccl_api_enum>
    /// <enum_options>
    /// <enum_option name="IF_POWER">IFPower</enum_option>
    /// <enum_option name="FREE_RUN">FreeRun</enum_option>
    /// <enum_option name="VIDEO">Video</enum_option>
    /// <enum_option name="EXTERNAL1">External</enum_option>
    /// </enum_options> 
    /// </keysight_ccl_api_enum>
    public enum RSTrigSource
    {
        /// <summary>
        /// Its members must stay in step with the primary sweep trigger enum, as the summary
        /// requires.
        /// </summary>
        [ScpiName("IMMediate")]
            FreeRun,
        [ScpiName("VIDeo")]
            Video,
        [ScpiName("EXTernal")]
            External,
        [ScpiName("IFPower")]
            IFPower
    }

    /// <summary>
    /// On/off switch values.
    /// </summary>
    public enum RSOnOff
    {
        [ScpiName("ON")]
        On,

        [ScpiName("OFF")]
        Off
    }
}
#pragma warning restore 1591

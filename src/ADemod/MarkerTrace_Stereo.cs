using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Marker trace
    /// </summary>
    public enum MarkerTrace_Stereo
    {
        /// <summary>
        /// RF Spectrum
        /// </summary>
        [ScpiName("RFSPectrum")]
        [GuiName("RF Spectrum")]
        RfSpectrum,

        /// <summary>
        /// MPX Demod
        /// </summary>
        [ScpiName("DEMod")]
        [GuiName("MPX Demod")]
        MPXDemod,

        /// <summary>
        /// MPX Demod Max
        /// </summary> 
        [ScpiName("DMAXimum")]
        [GuiName("MPX Demod Max")]
        MPXDemodMax,

        /// <summary>
        /// MPX Demod Min
        /// </summary> 
        [ScpiName("DMINimum")]
        [GuiName("MPX Demod Min")]
        MPXDemodMin,

        /// <summary>
        /// MPX Demod Average
        /// </summary>
        [ScpiName("DAVerage")]
        [GuiName("MPX Demod Avg")]
        MPXDemodAvg,

        /// <summary>
        /// MPX Spectrum
        /// </summary>
        [ScpiName("AFSPectrum")]
        [GuiName("MPX Spectrum")]
        MPXSpectrum,

        /// <summary>
        /// Mono Demod
        /// </summary>
        [ScpiName("MDEMod")]
        [GuiName("Mono Demod")]
        MonoDemod,

        /// <summary>
        /// Mono Demod Max
        /// </summary>  
        [ScpiName("MMAXimum")]
        [GuiName("Mono Demod Max")]
        MonoDemodMax,

        /// <summary>
        /// Mono Demod Min
        /// </summary>
        [ScpiName("MMINimum")]
        [GuiName("Mono Demod Min")]
        MonoDemodMin,

        /// <summary>
        /// Mono Demod Average
        /// </summary>
        [ScpiName("MDAVerage")]
        [GuiName("Mono Demod Avg")]
        MonoDemodAvg,

        /// <summary>
        /// Mono Spectrum
        /// </summary>
        [ScpiName("MSPectrum")]
        [GuiName("Mono Spectrum")]
        MonoSpectrum,

        /// <summary>
        /// Stereo Demod
        /// </summary>
        [ScpiName("SDEMod")]
        [GuiName("Stereo Demod")]
        StereoDemod,

        /// <summary>
        /// Stereo Demod Max
        /// </summary>
        [ScpiName("SMAXimum")]
        [GuiName("Stereo Demod Max")]
        StereoDemodMax,

        /// <summary>
        /// Stereo Demod Min
        /// </summary>
        [ScpiName("SMINimum")]
        [GuiName("Stereo Demod Min")]
        StereoDemodMin,

        /// <summary>
        /// Stereo Demod Avg
        /// </summary>
        [ScpiName("SDAVerage")]
        [GuiName("Stereo Demod Avg")]
        StereoDemodAvg,

        /// <summary>
        /// Stereo Spectrum
        /// </summary>
        [ScpiName("SSPectrum")]
        [GuiName("Stereo Spectrum")]
        StereoSpectrum,

        /// <summary>
        /// Left Demod
        /// </summary>
        [ScpiName("LDEMod")]
        [GuiName("Left Demod")]
        LeftDemod,

        /// <summary>
        /// Left Demod Max
        /// </summary>
        [ScpiName("LMAXimum")]
        [GuiName("Left Demod Max")]
        LeftDemodMax,

        /// <summary>
        /// Left Demod Min
        /// </summary>
        [ScpiName("LMINimum")]
        [GuiName("Left Demod Min")]
        LeftDemodMin,

        /// <summary>
        /// Left Demod Avg
        /// </summary>
        [ScpiName("LDAVerage")]
        [GuiName("Left Demod Avg")]
        LeftDemodAvg,

        /// <summary>
        /// Left Spectrum
        /// </summary>
        [ScpiName("LSPectrum")]
        [GuiName("Left Spectrum")]
        LeftSpectrum,

        /// <summary>
        /// Right Demod
        /// </summary>
        [ScpiName("RDEMod")]
        [GuiName("Right Demod")]
        RightDemod,

        /// <summary>
        /// Right Demod Max
        /// </summary>
        [ScpiName("RMAXimum")]
        [GuiName("Right Demod Max")]
        RightDemodMax,

        /// <summary>
        /// Right Demod Min
        /// </summary>
        [ScpiName("RMINimum")]
        [GuiName("Right Demod Min")]
        RightDemodMin,

        /// <summary>
        /// Right Demod Average
        /// </summary>
        [ScpiName("RDAVerage")]
        [GuiName("Right Demod Avg")]
        RightDemodAvg,

        /// <summary>
        /// Right Spectrum
        /// </summary>
        [ScpiName("RSPectrum")]
        [GuiName("Right Spectrum")]
        RightSpectrum
    }
}

/*
 * Holds the string keys through which the combined WLAN measurement reads its settings from the
 * data dictionary. Because it derives from NameStrings, keys declared there can also be reached
 * through DD.
 */
namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// Data dictionary keys of the combined WLAN measurement: its own keys from NameStrings, and
    /// the keys of the shared instrument settings it reads.
    /// </summary>
    public class DD : NameStrings
    {
        public const string ActiveIFDB = "ActiveIFDB";
        public const string CenterFrequency = "Center Frequency";
        public const string CwlanInfoBw = "Cwlan InfoBw";
        public const string ElectricalAttenuationState = "Electrical Atten State";
        /// <summary>
        /// This key and UseMechAttenAuto take their text from AttenParamFactory constants. That
        /// keeps them identical to the keys the attenuation factory uses, whatever it spells them
        /// as.
        /// </summary>
        public const string EnforceAutoAtten = AttenParamFactory.EnforceAutoAtten;
        public const string IfGainAutoState = "IFGainAuto";
        public const string IfGainState = "IFGain";
        public const string InputCoupling = "Input Coupling";
        public const string InternalPreamp = "Internal Preamp";
        /// <summary>
        /// The key text differs from the member name, so lookups match on "View Selection".
        /// </summary>
        public const string MeasMode = "View Selection";
        public const string ModAccuracyOn = "ModAccuracyOn";
        public const string OptimizeMixerAutoAttenRange = "Optimize Mixer Auto Atten Range";
        public const string RadioDevice = "Radio Device";
        public const string RadioStd = "RadioStd";
        public const string SignalInput = "Signal Input";
        public const string TotalAtten = "TotalAtten";
        public const string TxOutputSpecOn = "TxOutputSpecOn";
        public const string UseMechAttenAuto = AttenParamFactory.NameStrings.UseMechAttenAuto;
        public const string YScaleAutoScale = "YScaleAutoScale";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
    }
}

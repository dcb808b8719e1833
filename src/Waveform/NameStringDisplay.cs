/*
 * Defines named string constants for waveform display settings, status flags, and the views,
 * controls and graphs of the RF envelope and IQ traces. The class has no fields with state and no
 * methods. Because the values are `const`, the compiler copies them into each place that uses
 * them. Code built against an older value keeps that value until it is recompiled.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.Waveform
{
    [DesignerCategory("")]
    public class NameStringDisplay 
    {
        #region Trace Names

        /// <summary>
        /// Unlike the axis keys below, this value has no trace suffix, so it belongs to neither the
        /// RfEnv group nor the IQ group.
        /// </summary>
        public const string CommonImpedance         = "WAV_CommonImpedance";

        // RfEnv Axis settings
        public const string XRefLevel_RfEnv         = "WAV_XRefLevel_RfEnv";
        /// <summary>
        /// The RfEnv and IQ groups list the same setting kinds in the same order and differ only in
        /// the `_RfEnv` or `_IQ` suffix, in both the constant name and its value.
        /// </summary>
        public const string XScalePerDiv_RfEnv      = "WAV_XScalePerDiv_RfEnv";
        public const string XRefPosition_RfEnv      = "WAV_XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv        = "WAV_XAutoScale_RfEnv";
        public const string YRefLevel_RfEnv         = "WAV_YRefLevel_RfEnv";
        public const string YScalePerDiv_RfEnv      = "WAV_YScalePerDiv_RfEnv";
        public const string YRefPosition_RfEnv      = "WAV_YRefPosition_RfEnv";
        public const string YAutoScale_RfEnv        = "WAV_YAutoScale_RfEnv";
        public const string DoYAutoScale_RfEnv      = "WAV_DoYAutoScale_RfEnv";
        /// <summary>
        /// Unlike the other constants, these two values have no WAV_ prefix and contain spaces.
        /// </summary>
        public const string YAxisUnit               = "Y Axis Unit";
        public const string Range                   = "Range";

        // IQTrace Axis settings
        public const string XRefLevel_IQ            = "WAV_XRefLevel_IQ";
        public const string XScalePerDiv_IQ         = "WAV_XScalePerDiv_IQ";
        public const string XRefPosition_IQ         = "WAV_XRefPosition_IQ";
        public const string XAutoScale_IQ           = "WAV_XAutoScale_IQ";
        public const string YRefLevel_IQ            = "WAV_YRefLevel_IQ";
        public const string YScalePerDiv_IQ         = "WAV_YScalePerDiv_IQ";
        public const string YRefPosition_IQ         = "WAV_YRefPosition_IQ";
        public const string YAutoScale_IQ           = "WAV_YAutoScale_IQ";
        public const string DoYAutoScale_IQ         = "WAV_DoYAutoScale_IQ";
        /// <summary>
        /// The IQ unit label keeps the spaced, unprefixed form of YAxisUnit and adds IQ after a
        /// space rather than an underscore suffix.
        /// </summary>
        public const string YAxisUnitIQ             = "Y Axis Unit IQ";

        // Status/Traces
        public const string NCPTrace                    = "WAV_NCPTrace";
        public const string ViewType                    = "WAV_ViewType";
        public const string ViewTypeNum                 = "WAV_ViewTypeNum";
        public const string ResultsUpdated              = "WAV_ResultsUpdated";
        public const string PendingUpdateUI             = "WAV_PendingUpdateUI";

        // Graph Names and Controls
        public const string WaveformViewContainer       = "WAV_ViewContainer";
        /// <summary>
        /// The constant just above is named WaveformViewContainer, but its value is
        /// WAV_ViewContainer, so a name and its value do not always match word for word.
        /// </summary>
        public const string RfEnvelopeView              = "WAV_RfEnvelopeView";
        public const string IQTraceView                 = "WAV_IQTraceView";
        public const string RfEnvelopeControl           = "WAV_RfEnvelopeControl";
        public const string RfEnvelopeTextControl       = "WAV_RfEnvelopeTextControl";
        public const string IQTraceControl              = "WAV_IQTraceControl";
        public const string RfEnvelopeGraph             = "WAV_RfEnvelopeGraph";
        public const string RfEnvelopeTextGraph         = "WAV_RfEnvelopeTextGraph";
        public const string IQTraceGraph                = "WAV_IQTraceGraph";
        public const string Blank                       = "WAV_Blank";

        #endregion
    }
}

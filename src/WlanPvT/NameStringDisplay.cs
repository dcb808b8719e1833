/*
 * Holds the string keys under which the PvT display settings, views, controls, graphs and
 * marker-line states are stored and looked up, so every user of a key shares one spelling. The
 * constants come in groups: X and Y reference level, scale, position and auto-scale for the RF
 * envelope trace and for the rise and fall traces, then hold and limit-mask states, then view,
 * control and graph names. Most keys carry a PVT_ prefix.
 */
namespace BriroDor.Measurements.WlanPvT
{
    /// =summary
    /// adding string to idictionary
    /// =/summary
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class NameStringDisplay
    {
		public const string CommonImpedance = "PVT_CommonImpedance";

        public const string XRefLevel_RfEnv = "PVT_XRefLevel_RfEnv";
        public const string XScalePerDiv_RfEnv = "PVT_XScalePerDiv_RfEnv";
        public const string XRefPosition_RfEnv = "PVT_XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "PVT_XAutoScale_RfEnv";

        /// <summary>
        /// The RF envelope Y group has reference level, position and auto-scale but no
        /// scale-per-division key, unlike the X group above and the rise and fall Y groups below.
        /// </summary>
        public const string YRefLevel_RfEnv = "PVT_YRefLevel_RfEnv";
        public const string YRefPosition_RfEnv = "PVT_YRefPosition_RfEnv";
        public const string YAutoScale_RfEnv = "PVT_YAutoScale_RfEnv";

        public const string XRefLevel_Rise = "PVT_XRefLevel_Rise";
        public const string XScalePerDiv_Rise = "PVT_XScalePerDiv_Rise";
        public const string XRefPosition_Rise = "PVT_XRefPosition_Rise";
        public const string XAutoScale_Rise = "PVT_XAutoScale_Rise";


        public const string XRefLevel_Fall = "PVT_XRefLevel_Fall";
        public const string XScalePerDiv_Fall = "PVT_XScalePerDiv_Fall";
        public const string XRefPosition_Fall = "PVT_XRefPosition_Fall";
        public const string XAutoScale_Fall = "PVT_XAutoScale_Fall";

        public const string YRefLevel_Rise = "PVT_YRefLevel_Rise";
        public const string YScalePerDiv_Rise = "PVT_YScalePerDiv_Rise";
        public const string YRefPosition_Rise = "PVT_YRefPosition_Rise";
        public const string YAutoScale_Rise = "PVT_YAutoScale_Rise";

        public const string YRefLevel_Fall = "PVT_YRefLevel_Fall";
        public const string YScalePerDiv_Fall = "PVT_YScalePerDiv_Fall";
        public const string YRefPosition_Fall = "PVT_YRefPosition_Fall";
        public const string YAutoScale_Fall = "PVT_YAutoScale_Fall";


        public const string MaxHoldState = "PVT_MaxHoldState";
        public const string MinHoldState = "PVT_MinHoldState";
        public const string LimitMaskState = "PVT_LimitMaskState";
        public const string AllowToShowLimitMask = "PVT_AllowToShowLimitMask";
        public const string DoYAutoScale_RfEnv = "PVT_DoYAutoScale_RfEnv";

        /// <summary>
        /// View, control and graph keys run in parallel: the RF envelope and the IQ trace appear in
        /// every group, the RF envelope text only as a control and a graph, and rise-and-fall only
        /// as a view.
        /// </summary>
        public const string PvTViewContainer = "PVT_ViewContainer";
        public const string PvTRfEnvelopeView = "PVT_RfEnvelopeView";
        public const string PvTRiseAndFallView = "PVT_RiseAndFallView";
        public const string IQTraceView = "PVT_IQTraceView";

        public const string RfEnvelopeControl = "PVT_RfEnvelopeControl";
        public const string RfEnvelopeTextControl = "PVT_RfEnvelopeTextControl";
        public const string IQTraceControl = "PVT_IQTraceControl";

        public const string RfEnvelopeGraph = "PVT_RfEnvelopeGraph";
        public const string RfEnvelopeTextGraph = "PVT_RfEnvelopeTextGraph";
        public const string IQTraceGraph = "PVT_IQTraceGraph";

        public const string TriggerLineState = "PVT_TriggerLineState";
        public const string BurstLineState = "PVT_BurstLineState";
        public const string RampLineState = "PVT_RampLineState";

        /// <summary>
        /// These three keys have no PVT_ prefix, unlike the others here, so their stored text is
        /// exactly the constant name.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";

        public const string CurrentData = "CurrentData";
    }
}

/*
 * Holds the string keys that name display settings, views, controls and graphs of the
 * power-versus-time measurement. The class has only constants, so callers use it as a shared
 * lookup of names and never create it.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.PvT
{
    [DesignerCategory("")]
    public class NameStringDisplay
    {
        /// <summary>
        /// Each value except the three view-switch keys starts with "PVT_", the same prefix the
        /// other parameter keys in this measurement use.
        /// </summary>
        public const string CommonImpedance = "PVT_CommonImpedance";

        /// <summary>
        /// The X-axis keys come in four sets of reference level, scale per division, reference
        /// position and auto scale: RfEnv, Rise, Fall and Multi.
        /// </summary>
        public const string XRefLevel_RfEnv = "PVT_XRefLevel_RfEnv";
        public const string XScalePerDiv_RfEnv = "PVT_XScalePerDiv_RfEnv";
        public const string XRefPosition_RfEnv = "PVT_XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "PVT_XAutoScale_RfEnv";

        public const string XRefLevel_Rise = "PVT_XRefLevel_Rise";
        public const string XScalePerDiv_Rise = "PVT_XScalePerDiv_Rise";
        public const string XRefPosition_Rise = "PVT_XRefPosition_Rise";
        public const string XAutoScale_Rise = "PVT_XAutoScale_Rise";

        public const string XRefLevel_Fall = "PVT_XRefLevel_Fall";
        public const string XScalePerDiv_Fall = "PVT_XScalePerDiv_Fall";
        public const string XRefPosition_Fall = "PVT_XRefPosition_Fall";
        public const string XAutoScale_Fall = "PVT_XAutoScale_Fall";

        public const string XRefLevel_Multi = "PVT_XRefLevel_Multi";
        public const string XScalePerDiv_Multi = "PVT_XScalePerDiv_Multi";
        public const string XRefPosition_Multi = "PVT_XRefPosition_Multi";
        public const string XAutoScale_Multi = "PVT_XAutoScale_Multi";

        /// <summary>
        /// The RfEnv set of Y-axis keys has no scale-per-division entry, unlike the Rise, Fall and
        /// Multi sets below.
        /// </summary>
        public const string YRefLevel_RfEnv = "PVT_YRefLevel_RfEnv";
        public const string YRefPosition_RfEnv = "PVT_YRefPosition_RfEnv";
        public const string YAutoScale_RfEnv = "PVT_YAutoScale_RfEnv";

        public const string YRefLevel_Rise = "PVT_YRefLevel_Rise";
        public const string YScalePerDiv_Rise = "PVT_YScalePerDiv_Rise";
        public const string YRefPosition_Rise = "PVT_YRefPosition_Rise";
        public const string YAutoScale_Rise = "PVT_YAutoScale_Rise";

        public const string YRefLevel_Fall = "PVT_YRefLevel_Fall";
        public const string YScalePerDiv_Fall = "PVT_YScalePerDiv_Fall";
        public const string YRefPosition_Fall = "PVT_YRefPosition_Fall";
        public const string YAutoScale_Fall = "PVT_YAutoScale_Fall";

        public const string YRefLevel_Multi = "PVT_YRefLevel_Multi";
        public const string YScalePerDiv_Multi = "PVT_YScalePerDiv_Multi";
        public const string YRefPosition_Multi = "PVT_YRefPosition_Multi";
        public const string YAutoScale_Multi = "PVT_YAutoScale_Multi";

        /// <summary>
        /// These two keys name the max-hold and min-hold state.
        /// </summary>
        public const string MaxHoldState = "PVT_MaxHoldState";
        public const string MinHoldState = "PVT_MinHoldState";

        /// <summary>
        /// One key holds the limit mask state, and the other is kept apart and holds whether the
        /// mask may be shown at all.
        /// </summary>
        public const string LimitMaskState = "PVT_LimitMaskState";
        public const string AllowToShowLimitMask = "PVT_AllowToShowLimitMask";

        /// <summary>
        /// This key is separate from YAutoScale_RfEnv above and has its own string.
        /// </summary>
        public const string DoYAutoScale_RfEnv = "PVT_DoYAutoScale_RfEnv";

        /// <summary>
        /// These three keys have no "PVT_" prefix, unlike every other key in this class.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string CurrentData = "CurrentData";

        //View
        public const string PvTViewContainer = "PVT_ViewContainer";
        /// <summary>
        /// The view keys name the RF envelope, rise and fall, multi-slot and IQ trace views;
        /// PvTViewContainer above names their container.
        /// </summary>
        public const string PvTRfEnvelopeView = "PVT_RfEnvelopeView";
        public const string PvTRiseAndFallView = "PVT_RiseAndFallView";
        public const string PvTMultiSlotView = "PVT_MultiSlotView";
        public const string IQTraceView = "PVT_IQTraceView";

        //control
        public const string RfEnvelopeControl = "PVT_RfEnvelopeControl";
        /// <summary>
        /// The text control and text graph keys for the RF envelope are kept apart from the plain
        /// RF envelope control and graph keys.
        /// </summary>
        public const string RfEnvelopeTextControl = "PVT_RfEnvelopeTextControl";
        public const string IQTraceControl = "PVT_IQTraceControl";

        //graph
        public const string RfEnvelopeGraph = "PVT_RfEnvelopeGraph";
        /// <summary>
        /// Each graph key matches a control key of the same stem above.
        /// </summary>
        public const string RfEnvelopeTextGraph = "PVT_RfEnvelopeTextGraph";
        public const string IQTraceGraph = "PVT_IQTraceGraph";
    };
}

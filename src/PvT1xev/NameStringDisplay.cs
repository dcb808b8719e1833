/*
 * Holds, as compile-time string constants, the keys that name the power-versus-time display
 * settings for each graph group, along with the keys for the trace and overlay states and the
 * view, control and graph objects.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// These are const fields, so the compiler copies their values into every assembly that uses
    /// them. Changing a value therefore means rebuilding those callers too, or they keep the old
    /// string.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringDisplay
    {
        public const string CommonImpedance = "PVT_CommonImpedance";
    
        /// <summary>
        /// Each of the five groups (RfEnv, RfEnvRegion, Rise, Fall, Multi) has four X-axis keys:
        /// reference level, scale per division, reference position and auto scale, each named with
        /// the PVT_ prefix and the group suffix.
        /// </summary>
        public const string XRefLevel_RfEnv = "PVT_XRefLevel_RfEnv";
        public const string XScalePerDiv_RfEnv = "PVT_XScalePerDiv_RfEnv";
        public const string XRefPosition_RfEnv = "PVT_XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "PVT_XAutoScale_RfEnv";

        public const string XRefLevel_RfEnvRegion = "PVT_XRefLevel_RfEnvRegion";
        public const string XScalePerDiv_RfEnvRegion = "PVT_XScalePerDiv_RfEnvRegion";
        public const string XRefPosition_RfEnvRegion = "PVT_XRefPosition_RfEnvRegion";
        public const string XAutoScale_RfEnvRegion = "PVT_XAutoScale_RfEnvRegion";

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
        /// The RfEnv Y keys break that pattern. The level and position values have neither the PVT_
        /// prefix nor a group suffix, and no YScalePerDiv_RfEnv key is defined. The other four
        /// groups each define all four Y keys.
        /// </summary>
        public const string YRefLevel_RfEnv = "YRefValue";
        public const string YRefPosition_RfEnv = "YRefPosition";
        public const string YAutoScale_RfEnv = "PVT_YAutoScale_RfEnv";

        public const string YRefLevel_RfEnvRegion = "PVT_YRefLevel_RfEnvRegion";
        public const string YScalePerDiv_RfEnvRegion = "PVT_YScalePerDiv_RfEnvRegion";
        public const string YRefPosition_RfEnvRegion = "PVT_YRefPosition_RfEnvRegion";
        public const string YAutoScale_RfEnvRegion = "PVT_YAutoScale_RfEnvRegion";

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
        /// State keys for the max and min hold traces and the overlays; the limit mask and the
        /// burst search threshold line each have a separate AllowToShow key beside their own state
        /// key.
        /// </summary>
        public const string MaxHoldState = "PVT_MaxHoldState";
        public const string MinHoldState = "PVT_MinHoldState";
        public const string LimitMaskState = "PVT_LimitMaskState";
        public const string AllowToShowLimitMask = "PVT_AllowToShowLimitMask";
        public const string BurstSearchThresholdLineState = "PVT_BurstSearchThresholdLineState";
        public const string AllowToShowBurstSearchThresholdLine = "PVT_AllowToShowBurstSearchThresholdLine";

        /// <summary>
        /// DoYAutoScale keys are defined only for the RfEnv and RfEnvRegion groups, not for Rise,
        /// Fall or Multi.
        /// </summary>
        public const string DoYAutoScale_RfEnv = "PVT_DoYAutoScale_RfEnv";
        public const string DoYAutoScale_RfEnvRegion = "PVT_DoYAutoScale_RfEnvRegion";

        /// <summary>
        /// The view-switch and current-data keys have no PVT_ prefix, unlike the other keys in this
        /// class.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string RootViewSwitch = "RootViewSwitch";
        public const string RegionViewSwitch = "RegionViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string CurrentData = "CurrentData";

        /// <summary>
        /// Names for the view container, the RF envelope, rise-and-fall, multi-slot and IQ trace
        /// views, and for the controls and graphs of the RF envelope, its text form and the IQ
        /// trace.
        /// </summary>
        public const string PvTViewContainer = "PVT_ViewContainer";
        public const string PvTRfEnvelopeView = "PVT_RfEnvelopeView";
        public const string PvTRiseAndFallView = "PVT_RiseAndFallView";
        public const string PvTMultiSlotView = "PVT_MultiSlotView";
        public const string IQTraceView = "PVT_IQTraceView";
        public const string RfEnvelopeControl = "PVT_RfEnvelopeControl";
        public const string RfEnvelopeTextControl = "PVT_RfEnvelopeTextControl";
        public const string IQTraceControl = "PVT_IQTraceControl";
        public const string RfEnvelopeGraph = "PVT_RfEnvelopeGraph";
        public const string RfEnvelopeTextGraph = "PVT_RfEnvelopeTextGraph";
        public const string IQTraceGraph = "PVT_IQTraceGraph";

    }
}

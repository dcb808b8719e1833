/*
 * Holds the string keys of the power-versus-time trace parameters. Each value is its constant's
 * name prefixed with "PVT_", except SlotWidth, which keeps that name without a "Trace" suffix.
 * StateFactoryTrace assigns these keys to the parameters it builds, so a changed value changes the
 * key under which a parameter is saved and looked up.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// An empty designer category stops Visual Studio from opening this class in the component
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringTrace
    {
        public const string TraceList = "PVT_TraceList";
        public const string RawIQDataTrace = "PVT_RawIQDataTrace";
        public const string RfEnvelopeTrace = "PVT_RfEnvelopeTrace";
        public const string MaxHoldTrace = "PVT_MaxHoldTrace";
        public const string MinHoldTrace = "PVT_MinHoldTrace";
        public const string UpperLimitMaskTrace = "PVT_UpperLimitMaskTrace";
        public const string LowerLimitMaskTrace = "PVT_LowerLimitMaskTrace";
        public const string SelectedRfEnvelopeTrace = "PVT_SelectedRfEnvelopeTrace";
        public const string SelectedMaxHoldTrace = "PVT_SelectedMaxHoldTrace";
        public const string SelectedMinHoldTrace = "PVT_SelectedMinHoldTrace";
        public const string SelectedUpperLimitMaskTrace = "PVT_SelectedUpperLimitMaskTrace";
        public const string SelectedLowerLimitMaskTrace = "PVT_SelectedLowerLimitMaskTrace";
        /// <summary>
        /// This key names a single integer parameter, not a trace list.
        /// </summary>
        public const string RfEnvTraceLength = "PVT_RfEnvTraceLength";
        public const string BurstIndexTrace = "PVT_BurstIndexTrace";
        public const string RegionIndexTrace = "PVT_RegionIndexTrace";
        public const string EnableStateTrace = "PVT_EnableStateTrace";
        public const string AvgPwrAbsTrace = "PVT_AvgPwrAbsTrace";
        public const string AvgPwrRelTrace = "PVT_AvgPwrRelTrace";
        public const string MaxPkPwrAbsTrace = "PVT_MaxPkPwrAbsTrace";
        public const string MaxPkPwrRelTrace = "PVT_MaxPkPwrRelTrace";
        public const string MinPkPwrAbsTrace = "PVT_MinPkPwrAbsTrace";
        public const string MinPkPwrRelTrace = "PVT_MinPkPwrRelTrace";
        public const string RelToUpperLimitTrace = "PVT_RelToUpperLimitTrace";
        public const string RelToLowerLimitTrace = "PVT_RelToLowerLimitTrace";
        public const string SlotIndexTrace = "PVT_SlotIndexTrace";
        public const string SlotWidth = "PVT_SlotWidth";

    }

}

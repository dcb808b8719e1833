/*
 * Defines the string keys under which the transmit power measurement's display settings, views,
 * controls and graphs are identified. The class only holds constants, so every name is a
 * compile-time string shared by whatever code looks these entries up.
 */
namespace BriroDor.Measurements.TxPower
{
    using BriroDor.Application;
    using BriroDor.Instrument.Shared;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using System.ComponentModel;

    [DesignerCategory("")]
    public class NameStringDisplay
    {
        /// <summary>
        /// Most keys carry a "TXP_" prefix, which keeps them apart from keys of the same name in
        /// other measurements.
        /// </summary>
        public const string CommonImpedance = "TXP_CommonImpedance";
        public const string XRefLevel_RfEnv = "TXP_XRefLevel_RfEnv";
        public const string XScalePerDiv_RfEnv = "TXP_XScalePerDiv_RfEnv";
        public const string XRefPosition_RfEnv = "TXP_XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "TXP_XAutoScale_RfEnv";
        /// <summary>
        /// These three Y-axis keys have no "TXP_" prefix, unlike their X-axis counterparts, so
        /// lookups by these names match the plain "YRefValue", "YScalePerDiv" and "YRefPosition"
        /// entries.
        /// </summary>
        public const string YRefLevel_RfEnv = "YRefValue";
        public const string YScalePerDiv_RfEnv = "YScalePerDiv";
        public const string YRefPosition_RfEnv = "YRefPosition";
        public const string YAutoScale_RfEnv = "TXP_YAutoScale_RfEnv";
        public const string BarGraphState = "TXP_BarGraphState";
        public const string MaxHoldState = "TXP_MaxHoldState";
        public const string MinHoldState = "TXP_MinHoldState";
        public const string TxPowerViewContainer = "TXP_ViewContainer";
        public const string RfEnvelopeView = "TXP_RfEnvelopeView";
        public const string IQTraceView = "TXP_IQTraceView";
        public const string RfEnvelopeControl = "TXP_RfEnvelopeControl";
        public const string RfEnvelopeTextControl = "TXP_RfEnvelopeTextControl";
        public const string IQTraceControl = "TXP_IQTraceControl";
        public const string RfEnvelopeGraph = "TXP_RfEnvelopeGraph";
        public const string RfEnvelopeTextGraph = "TXP_RfEnvelopeTextGraph";
        public const string IQTraceGraph = "TXP_IQTraceGraph";
        public const string DoYAutoScale_RfEnv = "TXP_DoYAutoScale_RfEnv";    //!< For the internal auto range control.
        public const string ResultsUpdated = "TXP_ResultsUpdated";
        /// <summary>
        /// The extra spaces before "=" are only formatting; the value is the same kind of key as
        /// the others.
        /// </summary>
        public const string TdscdmaTxpBarDisplay  = "TXP_TdscdmaTxpBarDisplay";
        public const string TdscdmaTxpTrgSrcState = "TXP_TdscdmaTxpTrgSrcState";
    }

}

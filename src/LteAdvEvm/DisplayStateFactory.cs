/*
 * Builds the display-side parameters of the LTE-Advanced EVM measurement: a progress percentage,
 * an update-enable switch with its SCPI command, and, for each trace slot up to
 * MAX_NUM_TRACE_COUNT, a carrier selector, a data name and downlink and uplink result selectors.
 * All of them are created once in the constructor, with default and current value set to the same
 * starting value. The marker table result is disabled in the per-trace selectors and held by two
 * separate marker parameters instead.
 */
using Keysight.SA.Data;
using Agilent.TMFramework;
using Keysight.SA.Application;
using BriroDor.MAC;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Measurement;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Physics;
using System.ComponentModel;
using BriroDor.Application;

namespace BriroDor.Measurements.LteAdvEvm
{
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        protected IDoubleParameter m_progressPercentage;
        protected IBooleanParameter _UpdateEnable;
        protected IEnumParameter[] m_SelectCCForTrace;
        private IStringParameter[] m_DataName;
        private IEnumParameter[] m_DownlinkResultTrace;
        private IEnumParameter[] m_UplinkResultTrace;
        private IEnumParameter m_DownlinkResultTraceMarker;
        private IEnumParameter m_UplinkResultTraceMarker;

        /// <summary>
        /// Default display names for the trace slots in order; the constructor reads entry r for
        /// every slot, so this array and the two below need at least MAX_NUM_TRACE_COUNT entries.
        /// Slots after the fourth default to No Data.
        /// </summary>
        private string[] _dataNameDefaults = new string[]
        {
            ("Layer IQ Meas1"),
            ("Spectrum1"),
            ("Layer Error Vector Spectrum1"),
            ("Demod Error Summary1"),
            ("No Data"),
            ("No Data"),
            ("No Data"),
            ("No Data"),
            ("No Data")
        };

        /// <summary>
        /// Downlink defaults per slot, in the same order as the names above; the first and third
        /// slots use Layer results.
        /// </summary>
        private LteAdvEvmDownlinkResult[] _dlResultTraceDefaults = new LteAdvEvmDownlinkResult[]
        {
            (LteAdvEvmDownlinkResult.Layer_IQ_Meas1),
            (LteAdvEvmDownlinkResult.Spectrum1),
            (LteAdvEvmDownlinkResult.Layer_Error_Vector_Spectrum1),
            (LteAdvEvmDownlinkResult.Demod_Error_Summary1),
            (LteAdvEvmDownlinkResult.No_Data),
            (LteAdvEvmDownlinkResult.No_Data),
            (LteAdvEvmDownlinkResult.No_Data),
            (LteAdvEvmDownlinkResult.No_Data),
            (LteAdvEvmDownlinkResult.No_Data)
       };

        /// <summary>
        /// Uplink defaults per slot; where the downlink list uses Layer results, these use Demod
        /// results.
        /// </summary>
        private LteAdvEvmUplinkResult[] _ulResultTraceDefaults = new LteAdvEvmUplinkResult[]
        {
            (LteAdvEvmUplinkResult.Demod_IQ_Meas1),
            (LteAdvEvmUplinkResult.Spectrum1),
            (LteAdvEvmUplinkResult.Demod_Error_Vector_Spectrum1),
            (LteAdvEvmUplinkResult.Demod_Error_Summary1),
            (LteAdvEvmUplinkResult.No_Data),
            (LteAdvEvmUplinkResult.No_Data),
            (LteAdvEvmUplinkResult.No_Data),
            (LteAdvEvmUplinkResult.No_Data),
            (LteAdvEvmUplinkResult.No_Data)
       };

        public DisplayStateFactory()
            : base("DisplayStateFactory")
        {
            // Range 0 to 100, formatted with no decimals and a percent suffix, so 42.7 shows as
            // 43%; marked SRLayerType.None.
            m_progressPercentage = new DoubleParameter
            {
                Key = "LteAdvEvmProgressPercentage",
                MinValue = 0,
                MaxValue = 100,
                FormatString = "{0:F0}",
                FormattedValueSuffix = "%",
                SaveRecallType = SRLayerType.None
            };

            // New Update Enable
            _UpdateEnable = new BooleanParameter
            {
                Key = NameStringNewMeas.UpdateEnable,
                DefaultValue = true,
                Value = true,
                SaveRecallType = SRLayerType.NonMeasurement
            };
            // Registers the SCPI command through which this switch is exposed for remote control.
            base.SetScpiCommand(_UpdateEnable, "[:SENSe]:EVM:PUPDate:ENABle");

            // All four per-trace arrays have the same length and are filled by index in the loop
            // below.
            m_SelectCCForTrace = new EnumParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            m_DataName = new StringParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            m_DownlinkResultTrace = new EnumParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];
            m_UplinkResultTrace = new EnumParameter[VsaMeasurementSuper.MAX_NUM_TRACE_COUNT];

            for (int r = 0; r < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; r++)
            {
                // Every trace slot starts on carrier CC0.
                m_SelectCCForTrace[r] = new EnumParameter<LteAdvComponentCarrier>(true)
                {
                    Key = NameStringDisp.SelectCCForTrace[r],
                    DefaultValue = LteAdvComponentCarrier.CC0,
                    Value = LteAdvComponentCarrier.CC0,
                    SaveRecallType = SRLayerType.NonMeasurement,
                };

                m_DataName[r] = new StringParameter
                {
                    Key = NameStringDisp.SelectNameForTrace[r],
                    DefaultValue = _dataNameDefaults[r],
                    SaveRecallType = SRLayerType.NonMeasurement,
                    Value = _dataNameDefaults[r]
                };

                m_DownlinkResultTrace[r] = new EnumParameter<LteAdvEvmDownlinkResult>(true)
                {
                    Key = NameStringDisp.DownlinkResultForTrace[r],
                    DefaultValue = _dlResultTraceDefaults[r],
                    SaveRecallType = SRLayerType.NonMeasurement,
                    Value = _dlResultTraceDefaults[r]
                };
                // Marker_Table is disabled as a choice in each per-trace selector; it is offered
                // only through the marker parameters created after the loop.
                m_DownlinkResultTrace[r].GetEnumMemberInfo(LteAdvEvmDownlinkResult.Marker_Table).Enabled = false;

                m_UplinkResultTrace[r] = new EnumParameter<LteAdvEvmUplinkResult>(true)
                {
                    Key = NameStringDisp.UplinkResultForTrace[r],
                    DefaultValue = _ulResultTraceDefaults[r],
                    SaveRecallType = SRLayerType.NonMeasurement,
                    Value = _ulResultTraceDefaults[r]
                };
                m_UplinkResultTrace[r].GetEnumMemberInfo(LteAdvEvmUplinkResult.Marker_Table).Enabled = false;
            }
            // Fixed to Marker_Table and, unlike the per-trace parameters, marked SRLayerType.None;
            // the uplink counterpart below follows the same pattern.
            m_DownlinkResultTraceMarker = new EnumParameter<LteAdvEvmDownlinkResult>(true)
            {
                Key = "DownlinkResultForTraceMarker",
                DefaultValue = LteAdvEvmDownlinkResult.Marker_Table,
                SaveRecallType = SRLayerType.None,
                Value = LteAdvEvmDownlinkResult.Marker_Table
            };

            m_UplinkResultTraceMarker = new EnumParameter<LteAdvEvmUplinkResult>(true)
            {
                Key = "UplinkResultForTraceMarker",
                DefaultValue = LteAdvEvmUplinkResult.Marker_Table,
                SaveRecallType = SRLayerType.None,
                Value = LteAdvEvmUplinkResult.Marker_Table
            };
        }
    }
}

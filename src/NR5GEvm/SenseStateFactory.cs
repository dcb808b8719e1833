/*
 * Builds the NR5G EVM sense-level parameter set in one constructor and keeps each object in a
 * private field. It covers averaging, component-carrier selection and copy, view preset, preamp,
 * span, start and stop frequency, range optimisation, IF path, acquisition mode and aggregated
 * bandwidth. Each object gets a key, a default and usually a save/recall category, then is bound
 * to a SCPI path through the base class's SetScpiCommand. Two ImmediateActions are also registered
 * in the base DataDictionary under string keys, so other code can look them up by name. A static
 * helper builds boolean parameter arrays whose elements share one display name.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Measurements.NR5GCommon;
using BriroDor.Measurements.VSA;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace BriroDor.Measurements.NR5GEvm
{
    /// <summary>
    /// Holds the parameter and action objects that the constructor creates and binds to SCPI
    /// commands.
    /// </summary>
    public class SenseStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Averaging controls, bound under the "[:SENSe]:EVM:AVERage" subtree.
        /// </summary>
        private IIntParameter m_avgNumber = null;
        private IBooleanParameter m_avgState = null;
        private IEnumParameter m_avgType = null;
        private IEnumParameter m_avgMode = null;

        /// <summary>
        /// Carrier selection and the carrier target for a copy operation.
        /// </summary>
        private IEnumParameter m_selectedComponentCarrier = null;
        private IEnumParameter m_copyToParameterSet = null;

        /// <summary>
        /// View preset and the carrier shown on all traces; both are bound under the ":DISPlay:EVM"
        /// tree.
        /// </summary>
        private IEnumParameter m_presetView = null;
        private IEnumParameter m_ccForAllTraces = null;

        /// <summary>
        /// Preamp on/off and band, bound through shared ScpiStrings constants rather than literal
        /// paths.
        /// </summary>
        private IBooleanParameter m_internalPreamp = null;
        private IEnumParameter m_internalPreampBand = null;

        private IFrequencyParameter _rfbwCenter = null; // Aggregated BW center




        /// <summary>
        /// Parameterless actions, so they are registered in the DataDictionary as well as bound to
        /// SCPI.
        /// </summary>
        private ImmediateAction m_storeEqChanFreqResp;
        private ImmediateAction m_logRangeInfoList;

        /// <summary>
        /// Span, start and stop frequency, bound under "[:SENSe]:FREQuency".
        /// </summary>
        private IFrequencyParameter m_inputSpan = null;
        private IFrequencyParameter m_startFrequency = null;
        private IFrequencyParameter m_stopFrequency = null;
        private IEnumParameter _autoRangeForCC = null;

        /// <summary>
        /// IF path scheme and acquisition mode.
        /// </summary>
        private IEnumParameter m_IfPathSelectionScheme = null;
        private IEnumParameter m_acquisitionMode = null;

        /// <summary>
        /// Aggregated bandwidth value and its auto flag, bound to ":ABW" and ":ABW:AUTO".
        /// </summary>
        private IFrequencyParameter m_aggregatedBW = null;
        private IBooleanParameter m_aggregatedBWMode = null;

        /// <summary>
        /// All objects are created and bound in this constructor, so every field is non-null once
        /// construction returns. Several parameters set Value = DefaultValue explicitly, because
        /// the object initializers only set DefaultValue.
        /// </summary>
        public SenseStateFactory()
            : base("SenseStateFactory")
        {
            // Averaging related
            string combinedPath = "[:SENSe]:EVM";

            // NR5G EVM averaging objects are local. In the future, they may be moved to the VSA averaging data objects
            m_avgNumber = new IntParameter
            {
                Key = "NR5GEvmNumberOfAverages",
                DefaultValue = 10,
                DisplayName = SoftpanelResources.AverageNumber,
                MinValue = 1,
                MaxValue = 10000,
                SaveRecallType = SaveRecallCategory.Meas
            };
            // In SCPI notation, bracketed nodes are optional and the uppercase letters form the
            // short form. For example, this path "[:SENSe]:EVM:AVERage:COUNt" accepts
            // ":EVM:AVER:COUN".
            base.SetScpiCommand(m_avgNumber, combinedPath + ":AVERage:COUNt");

            m_avgState = new BooleanParameter
            {
                Key = "NR5GEvmAvgEnable",
                DefaultValue = false,
                SaveRecallType = SaveRecallCategory.Meas
            };
            base.SetScpiCommand(m_avgState, combinedPath + ":AVERage[:STATe]");

            m_avgType = new EnumParameter<AvgType>(true)
            {
                Key = NameStringNewMeas.AvgType,
                DefaultValue = AvgType.RMS,
                SaveRecallType = SaveRecallCategory.Meas
            };
            base.SetScpiCommand(m_avgType, combinedPath + ":AVERage:TYPE");

            m_avgMode = new EnumParameter<AvgMode>(true)
            {
                Key = NameStringNewMeas.AvgMode,
                DefaultValue = AvgMode.Exponential,
                SaveRecallType = SaveRecallCategory.Meas
            };
            base.SetScpiCommand(m_avgMode, combinedPath + ":AVERage:TCONtrol");
            // Now the parameters shared by old and new measurements

            m_selectedComponentCarrier = new EnumParameter<MccMeasComponentCarrier>(true)
            {
                Key = "SelectedComponentCarrier",
                SaveRecallType = SaveRecallCategory.Meas,
                DefaultValue = MccMeasComponentCarrier.CC0,
            };

            // Starts the selection at CC0 so the value matches the default before the parameter is
            // bound.
            m_selectedComponentCarrier.Value = m_selectedComponentCarrier.DefaultValue;
            base.SetScpiCommand(m_selectedComponentCarrier, combinedPath + ":SELected");

            m_storeEqChanFreqResp = new ImmediateAction();
            // The key string is how other code finds this action in the DataDictionary, so
            // renaming it breaks those lookups.
            base.DataDictionary.Add("StoreEqChanFreqResp", m_storeEqChanFreqResp);
            base.SetScpiCommand(m_storeEqChanFreqResp, ":MEMory:EVM:STORe:ECFResponse");

            m_logRangeInfoList = new ImmediateAction();
            // The dictionary key is "LogRangInfoList" as spelled here. Lookups must use exactly
            // this string.
            base.DataDictionary.Add("LogRangInfoList", m_logRangeInfoList);
            base.SetScpiCommand(m_logRangeInfoList, ":DIAGnostic:EVM:STORe:RANGes");


            m_copyToParameterSet = new EnumParameter<NR5GExtendedCarrier>(true)
            {
                Key = "EvmCopyToComponentCarrier",
                SaveRecallType = SaveRecallCategory.Meas,
                DefaultValue = NR5GExtendedCarrier.All,
            };

            m_copyToParameterSet.Value = m_copyToParameterSet.DefaultValue;
            // The chained assignment sets both the current and the default enable state to false,
            // so the copy target starts disabled.
            m_copyToParameterSet.Enabled = m_copyToParameterSet.DefaultEnableState = false;
            base.SetScpiCommand(m_copyToParameterSet, combinedPath + ":COPY");

            // For handling DisplayView presetting only for Luw parameters.
            m_presetView = new EnumParameter<ViewPresets>(true)
            {
                Key = "DemodLTEPresetView",
                DefaultValue = ViewPresets.Basic,
                SaveRecallType = SaveRecallCategory.None
            };

            m_presetView.Value = m_presetView.DefaultValue;
            // SaveRecallCategory.None keeps the view preset out of saved measurement state. The
            // extra true argument is passed straight to the base class.
            base.SetScpiCommand(m_presetView, ":DISPlay:EVM:VIEW:PRESet", true);

            m_ccForAllTraces = new EnumParameter<MccMeasComponentCarrier>(true)
            {
                Key = "CcForAllTraces",
                SaveRecallType = SaveRecallCategory.Meas,
                DefaultValue = MccMeasComponentCarrier.CC0,
            };

            m_ccForAllTraces.Value = m_ccForAllTraces.DefaultValue;


            // The "<>" node sits in the trace position of the path. Its handling is up to the base
            // class.
            base.SetScpiCommand(m_ccForAllTraces, ":DISPlay:EVM:TRACe<>:ALL:SELected", true);

            // The WINDow alias is registered only for WPF presentation. In any other presentation,
            // only the TRACe form is bound.
            if (MeasurementBase.IsWpfPresentation())
            {
                base.SetScpiCommandAlias(m_ccForAllTraces, ":DISPlay:EVM:WINDow<>:ALL:SELected", true);
            }

            m_internalPreamp = new BooleanParameter()
            {
                Key = "Internal Preamp",
                DefaultValue = false,
                DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.NotAvailableWithOption),
                SaveRecallType = SaveRecallCategory.Meas,
                Value = false
            };
            // Starts off with Value false. When the parameter is disabled, the message from
            // CommonResources.NotAvailableWithOption is used.
            base.SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);

            m_internalPreampBand = new EnumParameter<PreampBand>(true)
            {
                Key = "Internal Preamp Band",
                DefaultValue = PreampBand.Low,
                SaveRecallType = SaveRecallCategory.Meas
            };
            ((IDataObject)m_internalPreampBand).Value = ((IDataObject)m_internalPreampBand).DefaultValue;

            base.SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);



            // Has only a key and SaveRecallType None. No limits, default or SCPI binding are set
            // here.
            _rfbwCenter = new FrequencyParameter()
            {
                Key = "NR5GRFBWCenterFrequency",
            };
            _rfbwCenter.SaveRecallType = SaveRecallCategory.None;


            // The range is 1 kHz to 250 MHz, and the default of 6144000.0 Hz (6.144 MHz) lies
            // inside it.
            m_inputSpan = new FrequencyParameter()
            {
                Key = NameStringMeas.InputSpan,
                MinValue = 1000.0, // 1kHz
                MaxValue = 250e6,  // 250MHz
                DefaultValue = 6144000.0,
                SaveRecallType = SaveRecallCategory.Meas
            };
            m_inputSpan.Value = m_inputSpan.DefaultValue;
            // Step keys use a one-two-five sequence. The knob uses a three-digit step provider
            // with 24 ticks per revolution.
            m_inputSpan.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10);
            m_inputSpan.StepProvider = new BriroDor.Measurements.VSA.OneTwoFiveStepProvider();
            m_inputSpan.RpgProvider = new DigitStepProvider(3);
            m_inputSpan.RpgTicksPerRevolution = 24;
            base.SetScpiCommand(m_inputSpan, "[:SENSe]:FREQuency:SPAN");

            // Start and stop are configured identically and use SaveRecallType None, so they are
            // not saved with the measurement, unlike the span.
            m_startFrequency = new FrequencyParameter()
            {
                Key = NameStringNewMeas.StartFrequency,
                SaveRecallType = SaveRecallCategory.None
            };

            m_startFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
            m_startFrequency.FormatString = "{0:A11}Hz";
            // Step keys use a plain CFStepProvider, while the knob uses CFStepProvider(true) with
            // 48 ticks per revolution, twice the span's 24.
            m_startFrequency.StepProvider = new BriroDor.Measurements.VSA.CFStepProvider();
            m_startFrequency.RpgProvider = new BriroDor.Measurements.VSA.CFStepProvider(true);
            m_startFrequency.RpgTicksPerRevolution = 48;
            base.SetScpiCommand(m_startFrequency, "[:SENSe]:FREQuency:STARt");

            m_stopFrequency = new FrequencyParameter()
            {
                Key = NameStringNewMeas.StopFrequency,
                SaveRecallType = SaveRecallCategory.None
            };
            m_stopFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
            m_stopFrequency.FormatString = "{0:A11}Hz";
            m_stopFrequency.StepProvider = new BriroDor.Measurements.VSA.CFStepProvider();
            m_stopFrequency.RpgProvider = new BriroDor.Measurements.VSA.CFStepProvider(true);
            m_stopFrequency.RpgTicksPerRevolution = 48;
            base.SetScpiCommand(m_stopFrequency, "[:SENSe]:FREQuency:STOP");

            _autoRangeForCC = new EnumParameter<NR5GExtendedCarrier>(true)
            {
                Key = "Auto Range For CC",
                DefaultValue = NR5GExtendedCarrier.CC0,
                SaveRecallType = SaveRecallCategory.Meas
            };
            ((IDataObject)_autoRangeForCC).Value = ((IDataObject)_autoRangeForCC).DefaultValue;
            // Bound to "[:SENSe]:EVM:RANGe:OPTimize", with CC0 as the default target.
            base.SetScpiCommand(_autoRangeForCC, combinedPath + ":RANGe:OPTimize");



            // Configures carrier state for this parameter with numCC set to 1 and the default
            // state included. This call comes after the value and SCPI binding are set.
            ComponentCarrierCommonDepInfo.SetCarrierState(_autoRangeForCC, numCC: 1, includeDefaultState: true);


            // No SaveRecallType is set, so the parameter type's own default applies. Both the
            // default and the initial value are MaximumBw.
            m_IfPathSelectionScheme = new EnumParameter<BriroDor.MAC.MiscEnums.IFPathSelectionScheme>(true)
            {
                Key = "IfPathSelectionScheme",
                DefaultValue = BriroDor.MAC.MiscEnums.IFPathSelectionScheme.MaximumBw,
                Value = BriroDor.MAC.MiscEnums.IFPathSelectionScheme.MaximumBw
            };

            // Bound under the ":DIAGnostic" tree rather than "[:SENSe]".
            base.SetScpiCommand(m_IfPathSelectionScheme, ":DIAGnostic:EVM:IFPath");

            m_acquisitionMode = new EnumParameter<NR5GAcquisitionMode>(true)
            {
                Key = "NR5GAcquisitionMode",
                DefaultValue = NR5GAcquisitionMode.Sequenced,
                SaveRecallType = SaveRecallCategory.Meas,
            };
            // The initial value is Sequenced.
            m_acquisitionMode.Value = m_acquisitionMode.DefaultValue;
            base.SetScpiCommand(m_acquisitionMode, combinedPath + ":ACQuisition");




            // Aggregated BW
            m_aggregatedBW = new FrequencyParameter()
            {
                Key = "NR5GEvmAggregatedBW",
                MinValue = 1000.0, // 1kHz
                MaxValue = 250e6,  // 250MHz
                DefaultValue = 5e6,
                SaveRecallType = SaveRecallCategory.Meas
            };
            m_aggregatedBW.Value = m_aggregatedBW.DefaultValue;
            m_aggregatedBW.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10);
            m_aggregatedBW.StepProvider = new BriroDor.Measurements.VSA.OneTwoFiveStepProvider();
            m_aggregatedBW.RpgProvider = new DigitStepProvider(3);
            m_aggregatedBW.RpgTicksPerRevolution = 24;


            base.SetScpiCommand(m_aggregatedBW, combinedPath + ":ABW");

            m_aggregatedBWMode = new BooleanParameter
            {
                Key = "NR5GEvmAggregatedBWMode",
                DefaultValue = true,
                SaveRecallType = SaveRecallCategory.Meas
            };
            // Auto mode starts on (true), matching its default.
            m_aggregatedBWMode.Value = m_aggregatedBWMode.DefaultValue;
            base.SetScpiCommand(m_aggregatedBWMode, combinedPath + ":ABW:AUTO");
        }



        /// <summary>
        /// Create an IBooleanParameterArray
        /// With the given key, display key, default (each element), and size
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dispKey"></param>
        /// <param name="size"></param>
        /// <param name="def"></param>
        /// <returns> The IBooleanParameterArray.  </returns>
        public static IBooleanParameterArray CreateBoolParamArray(string key, string dispKey, int size, bool def)
        {
            // Size is set before the loop so that the indexer covers every element. With a size of
            // 0 the loop does not run and an empty array is returned.
            IBooleanParameterArray ret = new BooleanParameterArray();
            ret.Key = key;
            ret.Size = size;
            ret.DefaultValue = def;
            ret.SaveRecallType = SaveRecallCategory.Meas;
            for (int ns = 0; ns < ret.Size; ns++)
            {
                // Every element gets the same dispKey display name. Elements are not told apart by
                // index.
                ret[ns].DisplayName = dispKey;
            }
            return ret;
        }
    }
}

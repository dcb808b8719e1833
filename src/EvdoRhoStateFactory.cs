/*
 * Builds the full set of settings for the EV-DO Rho measurement and ties each one to a SCPI
 * command path. The constructor passes the band's SCPI name to the base class, then calls
 * CreateDataObjects to create and default every parameter, then CreateScpiNodes to bind them.
 * Binding reads the fields that creation fills, so the two calls must run in that order.
 * Base-station settings use keys prefixed "RhoCdma1xev_Meas_" and paths under the name plus an
 * optional BTS node. Mobile-station settings use "RLRhoCdma1xev_Meas_" keys and paths under the
 * name plus MS. Several inherited parameters are only renamed here, and the PN offset node is
 * bound by a separate override.
 */
using System;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Creates the parameters of the EV-DO Rho measurement, for both the
    /// base station and the mobile station link, and binds them to their SCPI commands.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class EvdoRhoStateFactory : CdmaRhoStateFactory
    {
        /// <summary>
        /// Base-station settings. Each is created in CreateDataObjects with a key under the
        /// base-station prefix and bound in CreateScpiNodes under the BTS node. The physical layer
        /// subtype is the exception: it is bound directly under the band name.
        /// </summary>
        private IEnumParameter _dataModScheme;
        private IIntParameter _measOffset;
        private IEnumParameter _activeDataChan;
        private IBooleanParameter _rhoOverallState;
        private IIntParameter _captureInterval;
        private IRelativeAmplitudeParameter _idlSlotTh;
        private IEnumParameter _macPosition;
        private IEnumParameter _timingEstimation;
        private IEnumParameter _measType;
        private IIntParameter _preambleLength;
        private IBooleanParameter _preambleLengthState;
        private IBooleanParameter _resultPreamble;
        private IEnumParameter _measSlotType;
        private IIntParameter _syncStartSlot;
        private IBooleanParameter _syncStartSlotState;
        private IEnumParameter _physicalLayerSubType;
        // Rho Evdo
        private IEnumParameter _avgSlots;
        /// <summary>
        /// Mobile-station settings, created with the RL key prefix and bound under the MS node.
        /// Some mirror base-station fields of similar meaning, such as sync start slot and timing
        /// estimation. They are separate objects, so changing one link's value leaves the other's
        /// untouched. The measurement offset even differs in type: int for the base station, double
        /// here.
        /// </summary>
        private IDoubleParameter _measOffsetRl;
        private IEnumParameter _syncType;
        private IDoubleParameter _iLongCodeMask;
        private IDoubleParameter _qLongCodeMask;
        private IEnumParameter _activeCodeChan;
        private IBooleanParameter _pilotRriChan;
        private IBooleanParameter _drcChan;
        private IBooleanParameter _ackChan;
        private IBooleanParameter _dataChan;
        private IBooleanParameter _rriChan;
        private IBooleanParameter _ackDscChan;
        private IBooleanParameter _auxPilotChan;
        private IEnumParameter _dataChanST23;
        private IIntParameter _syncStartSlotRl;
        private IBooleanParameter _syncStartSlotStateRl;
        private IBooleanParameter _evmResultIQOffsetRl;
        private IRelativeAmplitudeParameter _activeSetThresholdRl;
        private IBooleanParameter _activeSetThresholdAutoRl;
        private IFrequencyParameter _chipRateRl;
        private IDoubleParameter _alphaRl;
        private IBooleanParameter _ifGainRl;
        private IBooleanParameter _ifGainAutoRl;
        private IBooleanParameter _multiChannelEstimatorRl;
        private IEnumParameter _timingEstimationRl;

        /// <summary>
        /// Also a mobile-station setting, created with the RL prefix and bound under the MS node
        /// like the fields above it.
        /// </summary>
        private IEnumParameter _freqErrorTolRange;

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="scpiName">Scpi Name of the specific band this view model is being loaded for</param>
        public EvdoRhoStateFactory(string scpiName)
            : base(scpiName)
        {
            // Creation must run before binding because CreateScpiNodes hands these fields to
            // SetScpiCommand; swapping the two calls would bind fields that have not been assigned
            // yet.
            CreateDataObjects();
            // The raw band name is passed on; CreateScpiNodes adds the BTS and MS nodes itself.
            CreateScpiNodes(scpiName);
        }

        /// <summary>
        /// Create the general IDataObjects for this class - Called from CTOR
        /// </summary>
        protected override void CreateDataObjects()
        {
            // Called before the renames below, so the keys and display names set here for
            // inherited parameters are the ones this method leaves in place.
            base.CreateDataObjects();

            // Each key is this prefix plus a label, and the display name strips the prefix back
            // off. For example, "RhoCdma1xev_Meas_" + "Active Set Ch" gives the key
            // "RhoCdma1xev_Meas_Active Set Ch" and the display name "Active Set Ch".
            string DataPrefix = "RhoCdma1xev_Meas_";

            
            // These inherited objects are not recreated here; this method changes only their key
            // and display name and leaves their values, limits and defaults as they are.
            _activeSetThreshold.Key = DataPrefix + "Active Set Ch";
            _activeSetThreshold.DisplayName = _activeSetThreshold.Key.Replace(DataPrefix, "");

            _activeSetThresholdAuto.Key = DataPrefix + "Active Set Ch State";
            _activeSetThresholdAuto.DisplayName = _activeSetThresholdAuto.Key.Replace(DataPrefix, "");

            _evmResultIqOffset.Key = DataPrefix + "EVM Result I/Q Offset";
            _evmResultIqOffset.DisplayName = _evmResultIqOffset.Key.Replace(DataPrefix, "");

            _pnOffset.Key = DataPrefix + "PN Offset";
            _pnOffset.DisplayName = _pnOffset.Key.Replace(DataPrefix, "");

            _alpha.Key = DataPrefix + "Filter Alpha";
            _alpha.DisplayName = _alpha.Key.Replace(DataPrefix, "");

            _chipRate.Key = DataPrefix + "Chip Rate";
            _chipRate.DisplayName = _chipRate.Key.Replace(DataPrefix, "");

			_multiChannelEstimator.Key = DataPrefix + "Multi Channel Estimator";
            _multiChannelEstimator.DisplayName = _multiChannelEstimator.Key.Replace(DataPrefix, "");

            // Each new parameter follows the same sequence: construct it, set key and display
            // name, set the range if any, then the default. Value is then copied from the default
            // so a fresh state starts there, and the State save/recall type is set last.
            _dataModScheme = new EnumParameter<EvdoEnums.DataModScheme>();
            _dataModScheme.Key = DataPrefix + "Data Mod Scheme";
            _dataModScheme.DisplayName = _dataModScheme.Key.Replace(DataPrefix, "");
            _dataModScheme.DefaultValue = EvdoEnums.DataModScheme.Auto;
            _dataModScheme.Value = _dataModScheme.DefaultValue;
            _dataModScheme.SaveRecallType = StateSaveRecallType.State;

            // Whole numbers 0 to 15, default 0. This differs from the mobile-station offset
            // further down, which is a double limited to 0 or 0.5 in half steps.
            _measOffset = new IntParameter();
            _measOffset.Key = DataPrefix + "Meas Offset";
            _measOffset.DisplayName = _measOffset.Key.Replace(DataPrefix, "");
            _measOffset.MaxValue = 15;
            _measOffset.MinValue = 0;
            _measOffset.DefaultValue = 0;
            _measOffset.Value = _measOffset.DefaultValue;
            _measOffset.SaveRecallType = StateSaveRecallType.State;

            _activeDataChan = new EnumParameter<EvdoEnums.ActiveDataChan>();
            _activeDataChan.Key = DataPrefix + "Active Data Chan";
            _activeDataChan.DisplayName = _activeDataChan.Key.Replace(DataPrefix, "");
            _activeDataChan.DefaultValue = EvdoEnums.ActiveDataChan.Auto;
            _activeDataChan.Value = _activeDataChan.DefaultValue;
            _activeDataChan.SaveRecallType = StateSaveRecallType.State;

            // Defaults to false and binds to ALL[:STATe], where the STATe node is optional.
            _rhoOverallState = new BooleanParameter();
            _rhoOverallState.Key = DataPrefix + "Rho Overall State";
            _rhoOverallState.DisplayName = _rhoOverallState.Key.Replace(DataPrefix, "");
            _rhoOverallState.DefaultValue = false;
            _rhoOverallState.Value = _rhoOverallState.DefaultValue;
            _rhoOverallState.SaveRecallType = StateSaveRecallType.State;

            // Range 1 to 16 with default 1, so the lower bound doubles as the start value and zero
            // is outside the range.
            _captureInterval = new IntParameter();
            _captureInterval.Key = DataPrefix + "Capture Interval";
            _captureInterval.DisplayName = _captureInterval.Key.Replace(DataPrefix, "");
            _captureInterval.MaxValue = 16;
            _captureInterval.MinValue = 1;
            _captureInterval.DefaultValue = 1;
            _captureInterval.Value = _captureInterval.DefaultValue;
            _captureInterval.SaveRecallType = StateSaveRecallType.State;

            // Relative amplitude from -100 to 0, defaulting to -7.0, which lies inside that range.
            _idlSlotTh = new RelativeAmplitudeParameter();
            _idlSlotTh.Key = DataPrefix + "Idl Slot Th";
            _idlSlotTh.DisplayName = _idlSlotTh.Key.Replace(DataPrefix, "");
            _idlSlotTh.MaxValue = 0;
            _idlSlotTh.MinValue = -100;
            _idlSlotTh.DefaultValue = -7.0;
            _idlSlotTh.Value = _idlSlotTh.DefaultValue;
            _idlSlotTh.SaveRecallType = StateSaveRecallType.State;

            _macPosition = new EnumParameter<EvdoEnums.MacPosition>();
            _macPosition.Key = DataPrefix + "MacPosition";
            _macPosition.DisplayName = _macPosition.Key.Replace(DataPrefix, "");
            _macPosition.DefaultValue = EvdoEnums.MacPosition.FULL;
            _macPosition.Value = _macPosition.DefaultValue;
            _macPosition.SaveRecallType = StateSaveRecallType.State;

            _timingEstimation = new EnumParameter<EvdoEnums.TimingEstimation>();
            _timingEstimation.Key = DataPrefix + "Timing Estination";
            _timingEstimation.DisplayName = _timingEstimation.Key.Replace(DataPrefix, "");
            _timingEstimation.DefaultValue = EvdoEnums.TimingEstimation.Global;
            _timingEstimation.Value = _timingEstimation.DefaultValue;
            _timingEstimation.SaveRecallType = StateSaveRecallType.State;

            _measType = new EnumParameter<EvdoEnums.MeasType>();
            _measType.Key = DataPrefix + "Meas Type";
            _measType.DisplayName = _measType.Key.Replace(DataPrefix, "");
            _measType.DefaultValue = EvdoEnums.MeasType.RelativeLog;
            _measType.Value = _measType.DefaultValue;
            _measType.SaveRecallType = StateSaveRecallType.State;

            // Length 0 to 1024, default 0. It is paired with the flag below, which defaults to
            // true and binds to the PREamble:LENGth:AUTO node, while this value binds to
            // PREamble:LENGth.
            _preambleLength = new IntParameter();
            _preambleLength.Key = DataPrefix + "Preamble Length";
            _preambleLength.DisplayName = _preambleLength.Key.Replace(DataPrefix, "");
            _preambleLength.MaxValue = 1024;
            _preambleLength.MinValue = 0;
            _preambleLength.DefaultValue = 0;
            _preambleLength.Value = _preambleLength.DefaultValue;
            _preambleLength.SaveRecallType = StateSaveRecallType.State;

            _preambleLengthState = new BooleanParameter();
            _preambleLengthState.Key = DataPrefix + "Preamble Length State";
            _preambleLengthState.DisplayName = _preambleLengthState.Key.Replace(DataPrefix, "");
            _preambleLengthState.DefaultValue = true;
            _preambleLengthState.Value = _preambleLengthState.DefaultValue;
            _preambleLengthState.SaveRecallType = StateSaveRecallType.State;

            // This flag is separate from the length auto flag above, although both sit under the
            // PREamble node; this one binds to PREamble:STATe.
            _resultPreamble = new BooleanParameter();
            _resultPreamble.Key = DataPrefix + "Result Preamble";
            _resultPreamble.DisplayName = _resultPreamble.Key.Replace(DataPrefix, "");
            _resultPreamble.DefaultValue = true;
            _resultPreamble.Value = _resultPreamble.DefaultValue;
            _resultPreamble.SaveRecallType = StateSaveRecallType.State;

            _measSlotType = new EnumParameter<EvdoEnums.MeasSlotType>();
            _measSlotType.Key = DataPrefix + "Meas Slot Type";
            _measSlotType.DisplayName = _measSlotType.Key.Replace(DataPrefix, "");
            _measSlotType.DefaultValue = EvdoEnums.MeasSlotType.Active;
            _measSlotType.Value = _measSlotType.DefaultValue;
            _measSlotType.SaveRecallType = StateSaveRecallType.State;

            // Slot number 0 to 15, bound to SSLot:NUMBer. Its on/off flag below defaults to false
            // and binds to SSLot[:STATe].
            _syncStartSlot = new IntParameter();
            _syncStartSlot.Key = DataPrefix + "Sync Start Slot";
            _syncStartSlot.DisplayName = _syncStartSlot.Key.Replace(DataPrefix, "");
            _syncStartSlot.MaxValue = 15;
            _syncStartSlot.MinValue = 0;
            _syncStartSlot.DefaultValue = 0;
            _syncStartSlot.Value = _syncStartSlot.DefaultValue;
            _syncStartSlot.SaveRecallType = StateSaveRecallType.State;

            _syncStartSlotState = new BooleanParameter();
            _syncStartSlotState.Key = DataPrefix + "Sync Start Slot State";
            _syncStartSlotState.DisplayName = _syncStartSlotState.Key.Replace(DataPrefix, "");
            _syncStartSlotState.DefaultValue = false;
            _syncStartSlotState.Value = _syncStartSlotState.DefaultValue;
            _syncStartSlotState.SaveRecallType = StateSaveRecallType.State;

            // In CreateScpiNodes this is bound without the BTS node, unlike the other parameters
            // created above it.
            _physicalLayerSubType = new EnumParameter<EvdoEnums.PhysicalLayerSubType>();
            _physicalLayerSubType.Key = DataPrefix + "Physical Layer SubType";
            _physicalLayerSubType.DisplayName = _physicalLayerSubType.Key.Replace(DataPrefix, "");
            _physicalLayerSubType.DefaultValue = EvdoEnums.PhysicalLayerSubType.SubType01;
            _physicalLayerSubType.Value = _physicalLayerSubType.DefaultValue;
            _physicalLayerSubType.SaveRecallType = StateSaveRecallType.State;

            // Rho Evdo 
            string DataPrefixMS = "RLRhoCdma1xev_Meas_";
            // From here keys use the RL prefix. A key built and stripped with that prefix, such as
            // "RLRhoCdma1xev_Meas_Avg Slots", gives the display name "Avg Slots".
            _avgSlots = new EnumParameter<EvdoEnums.AvgSlots>();
            _avgSlots.Key = DataPrefixMS + "Avg Slots";
            _avgSlots.DisplayName = _avgSlots.Key.Replace(DataPrefixMS, "");
            _avgSlots.DefaultValue = EvdoEnums.AvgSlots.FirstHalfSlot;
            _avgSlots.Value = _avgSlots.DefaultValue;
            _avgSlots.SaveRecallType = StateSaveRecallType.State;

            // A double from 0 to 0.5 with fixed one-decimal accuracy. Step keys and knob both move
            // by 0.5, so one step from the default 0 reaches the 0.5 maximum. It shows as "0.0"
            // with a "slots" suffix.
            _measOffsetRl = new DoubleParameter();
            _measOffsetRl.Key = DataPrefixMS + "Meas Offset";
            _measOffsetRl.DisplayName = _measOffsetRl.Key.Replace(DataPrefixMS, "");
            _measOffsetRl.Accuracy = AccuracyFactory.Fixed(1);
            _measOffsetRl.StepProvider = new ConstantStepProvider(0.5);
            _measOffsetRl.RpgProvider = _measOffsetRl.StepProvider;
            _measOffsetRl.FormatString = "{0:F1}";
            _measOffsetRl.FormattedValue = "0.0";
            _measOffsetRl.FormattedValueSuffix = "slots";
            _measOffsetRl.MaxValue = 0.5;
            _measOffsetRl.MinValue = 0;
            _measOffsetRl.DefaultValue = 0;
            _measOffsetRl.Value = _measOffsetRl.DefaultValue;
            _measOffsetRl.SaveRecallType = StateSaveRecallType.State;

            _syncType = new EnumParameter<EvdoEnums.SyncType>();
            _syncType.Key = DataPrefixMS + "Sync Type";
            _syncType.DisplayName = _syncType.Key.Replace(DataPrefixMS, "");
            _syncType.DefaultValue = EvdoEnums.SyncType.Pilot;
            _syncType.Value = _syncType.DefaultValue;
            _syncType.SaveRecallType = StateSaveRecallType.State;

            // A whole-number mask held in a double, with zero decimals, step 1 and F0 format. The
            // maximum 4398046511103 is below 2^53, so every integer up to it is exactly
            // representable and stepping by 1 does not round.
            _iLongCodeMask = new DoubleParameter();
            _iLongCodeMask.Key = DataPrefixMS + "I Long Code Mask";
            _iLongCodeMask.DisplayName = _iLongCodeMask.Key.Replace(DataPrefixMS, "");
            _iLongCodeMask.Accuracy = AccuracyFactory.Fixed(0);
            _iLongCodeMask.StepProvider = new ConstantStepProvider(1.0);
            _iLongCodeMask.RpgProvider = _iLongCodeMask.StepProvider;
            _iLongCodeMask.FormatString = "{0:F0}";
            _iLongCodeMask.MaxValue = 4398046511103.0;
            _iLongCodeMask.MinValue = 0;
            _iLongCodeMask.DefaultValue = 0;
            _iLongCodeMask.Value = _iLongCodeMask.DefaultValue;
            _iLongCodeMask.SaveRecallType = StateSaveRecallType.State;

            _qLongCodeMask = new DoubleParameter();
            _qLongCodeMask.Key = DataPrefixMS + "Q Long Code Mask";
            _qLongCodeMask.DisplayName = _qLongCodeMask.Key.Replace(DataPrefixMS, "");
            _qLongCodeMask.Accuracy = AccuracyFactory.Fixed(0);
            _qLongCodeMask.StepProvider = new ConstantStepProvider(1.0);
            _qLongCodeMask.RpgProvider = _qLongCodeMask.StepProvider;
            _qLongCodeMask.FormatString = "{0:F0}";
            _qLongCodeMask.MaxValue = 4398046511103.0;
            _qLongCodeMask.MinValue = 0;
            _qLongCodeMask.DefaultValue = 0;
            _qLongCodeMask.Value = _qLongCodeMask.DefaultValue;
            _qLongCodeMask.SaveRecallType = StateSaveRecallType.State;

            // Enum with an Auto default, bound to the MS :ACODe node. The channel flags that
            // follow bind to child nodes of that same :ACODe path.
            _activeCodeChan = new EnumParameter<EvdoEnums.ActiveCodeChan>();
            _activeCodeChan.Key = DataPrefixMS + "Active Code Chan";
            _activeCodeChan.DisplayName = _activeCodeChan.Key.Replace(DataPrefixMS, "");
            _activeCodeChan.DefaultValue = EvdoEnums.ActiveCodeChan.Auto;
            _activeCodeChan.Value = _activeCodeChan.DefaultValue;
            _activeCodeChan.SaveRecallType = StateSaveRecallType.State;

            // Each channel flag from here to the auxiliary pilot uses the same pattern and
            // defaults to true, so every listed channel starts enabled.
            _pilotRriChan = new BooleanParameter();
            _pilotRriChan.Key = DataPrefixMS + "Pilot/RRI Chan";
            _pilotRriChan.DisplayName = _pilotRriChan.Key.Replace(DataPrefix, "");
            _pilotRriChan.DefaultValue = true;
            _pilotRriChan.Value = _pilotRriChan.DefaultValue;
            _pilotRriChan.SaveRecallType = StateSaveRecallType.State;

            _drcChan = new BooleanParameter();
            _drcChan.Key = DataPrefixMS + "DRC Chan";
            _drcChan.DisplayName = _drcChan.Key.Replace(DataPrefix, "");
            _drcChan.DefaultValue = true;
            _drcChan.Value = _drcChan.DefaultValue;
            _drcChan.SaveRecallType = StateSaveRecallType.State;

            _ackChan = new BooleanParameter();
            _ackChan.Key = DataPrefixMS + "ACK Chan";
            _ackChan.DisplayName = _ackChan.Key.Replace(DataPrefix, "");
            _ackChan.DefaultValue = true;
            _ackChan.Value = _ackChan.DefaultValue;
            _ackChan.SaveRecallType = StateSaveRecallType.State;

            _dataChan = new BooleanParameter();
            _dataChan.Key = DataPrefixMS + "Data Chan";
            _dataChan.DisplayName = _dataChan.Key.Replace(DataPrefix, "");
            _dataChan.DefaultValue = true;
            _dataChan.Value = _dataChan.DefaultValue;
            _dataChan.SaveRecallType = StateSaveRecallType.State;

            _rriChan = new BooleanParameter();
            _rriChan.Key = DataPrefixMS + "RRI Chan";
            _rriChan.DisplayName = _rriChan.Key.Replace(DataPrefix, "");
            _rriChan.DefaultValue = true;
            _rriChan.Value = _rriChan.DefaultValue;
            _rriChan.SaveRecallType = StateSaveRecallType.State;

            _ackDscChan = new BooleanParameter();
            _ackDscChan.Key = DataPrefixMS + "ACK/DSC Chan";
            _ackDscChan.DisplayName = _ackDscChan.Key.Replace(DataPrefix, "");
            _ackDscChan.DefaultValue = true;
            _ackDscChan.Value = _ackDscChan.DefaultValue;
            _ackDscChan.SaveRecallType = StateSaveRecallType.State;

            _auxPilotChan = new BooleanParameter();
            _auxPilotChan.Key = DataPrefixMS + "Aux-Pilot Chan";
            _auxPilotChan.DisplayName = _auxPilotChan.Key.Replace(DataPrefix, "");
            _auxPilotChan.DefaultValue = true;
            _auxPilotChan.Value = _auxPilotChan.DefaultValue;
            _auxPilotChan.SaveRecallType = StateSaveRecallType.State;

            // Enum defaulting to B4, bound to ACODe:DATA:SUB2, one level below the boolean data
            // channel flag bound to ACODe:DATA.
            _dataChanST23 = new EnumParameter<EvdoEnums.DataChanST23>();
            _dataChanST23.Key = DataPrefixMS + "Data Chan ST2_3";
            _dataChanST23.DisplayName = _dataChanST23.Key.Replace(DataPrefixMS, "");
            _dataChanST23.DefaultValue = EvdoEnums.DataChanST23.B4;
            _dataChanST23.Value = _dataChanST23.DefaultValue;
            _dataChanST23.SaveRecallType = StateSaveRecallType.State;

            // Mobile-station copy of the sync start slot, with the same 0 to 15 range and false
            // flag default as the base-station one, but its own object bound under MS.
            _syncStartSlotRl = new IntParameter();
            _syncStartSlotRl.Key = DataPrefixMS + "Sync Start Slt";
            _syncStartSlotRl.DisplayName = _syncStartSlotRl.Key.Replace(DataPrefix, "");
            _syncStartSlotRl.MaxValue = 15;
            _syncStartSlotRl.MinValue = 0;
            _syncStartSlotRl.DefaultValue = 0;
            _syncStartSlotRl.Value = _syncStartSlotRl.DefaultValue;
            _syncStartSlotRl.SaveRecallType = StateSaveRecallType.State;

            _syncStartSlotStateRl = new BooleanParameter();
            _syncStartSlotStateRl.Key = DataPrefixMS + "Sync Start Slt State";
            _syncStartSlotStateRl.DisplayName = _syncStartSlotStateRl.Key.Replace(DataPrefix, "");
            _syncStartSlotStateRl.DefaultValue = false;
            _syncStartSlotStateRl.Value = _syncStartSlotStateRl.DefaultValue;
            _syncStartSlotStateRl.SaveRecallType = StateSaveRecallType.State;

            // Defaults to true and binds to the MS IQOFfset:INCLude node under CALCulate.
            _evmResultIQOffsetRl = new BooleanParameter();
            _evmResultIQOffsetRl.Key = DataPrefixMS + "EVM Result I/Q Offset";
            _evmResultIQOffsetRl.DisplayName = _evmResultIQOffsetRl.Key.Replace(DataPrefix, "");
            _evmResultIQOffsetRl.DefaultValue = true;
            _evmResultIQOffsetRl.Value = _evmResultIQOffsetRl.DefaultValue;
            _evmResultIQOffsetRl.SaveRecallType = StateSaveRecallType.State;

            // Range -100 to 0 dB, default 0, the upper bound. The step provider moves by 10 dB and
            // the RPG provider by 0.1 dB. One step down from 0 gives -10.0, one RPG click gives
            // -0.1, both shown with one decimal and a dB suffix.
            _activeSetThresholdRl = new RelativeAmplitudeParameter();
            _activeSetThresholdRl.Key = DataPrefixMS + "Active Set Th";
            _activeSetThresholdRl.DisplayName = _activeSetThresholdRl.Key.Replace(DataPrefix, "");
            _activeSetThresholdRl.MaxValue = 0;
            _activeSetThresholdRl.MinValue = -100;
            _activeSetThresholdRl.DefaultValue = 0.0;
            _activeSetThresholdRl.Value = 0.0;
            _activeSetThresholdRl.FormatString = "{0:F1}dB";
            _activeSetThresholdRl.Accuracy = AccuracyFactory.Fixed(1);
            _activeSetThresholdRl.StepProvider = new ConstantStepProvider(10.0);
            _activeSetThresholdRl.RpgProvider = new ConstantStepProvider(0.1);
            _activeSetThresholdRl.SaveRecallType = StateSaveRecallType.State;

            // Defaults to true. WrapAround is set on this boolean only, among all parameters
            // created in this method.
            _activeSetThresholdAutoRl = new BooleanParameter();
            _activeSetThresholdAutoRl.Key = DataPrefixMS + "Active Set Th State";
            _activeSetThresholdAutoRl.DisplayName = _activeSetThresholdAutoRl.Key.Replace(DataPrefix, "");
            _activeSetThresholdAutoRl.DefaultValue = true;
            _activeSetThresholdAutoRl.Value = true;
            _activeSetThresholdAutoRl.WrapAround = true;
            _activeSetThresholdAutoRl.SaveRecallType = StateSaveRecallType.State;

            // Frequency from 1.105925 MHz to 1.35168 MHz, default 1.2288 MHz, with whole-hertz
            // accuracy and 1000 Hz steps; one step up from the default gives 1.2298 MHz.
            _chipRateRl = new FrequencyParameter();
            _chipRateRl.Key = DataPrefixMS + "Chip Rate";
            _chipRateRl.DisplayName = _chipRateRl.Key.Replace(DataPrefix, "");
            _chipRateRl.MaxValue = 1.35168e+6;
            _chipRateRl.MinValue = 1.105925e+6;
            _chipRateRl.DefaultValue = 1.2288e+6;
            _chipRateRl.Value = 1.2288e+6;
            _chipRateRl.FormatString = "{0:A5}Hz";
            _chipRateRl.Accuracy = AccuracyFactory.Fixed(0);
            _chipRateRl.StepProvider = new ConstantStepProvider(1000);
            _chipRateRl.RpgProvider = _chipRateRl.StepProvider;
            _chipRateRl.SaveRecallType = StateSaveRecallType.State;

            // Alpha from 0.05 to 0.2 in 0.05 steps with two decimals, so the values reachable from
            // the bounds are 0.05, 0.10, 0.15 (the default) and 0.20.
            _alphaRl = new DoubleParameter();
            _alphaRl.Key = DataPrefixMS + "Filter Alpha";
            _alphaRl.DisplayName = _alphaRl.Key.Replace(DataPrefix, "");
            _alphaRl.MaxValue = 0.2;
            _alphaRl.MinValue = 0.05;
            _alphaRl.DefaultValue = 0.15;
            _alphaRl.Value = 0.15;
            _alphaRl.FormatString = "{0:F2}";
            _alphaRl.Accuracy = AccuracyFactory.Fixed(2);
            _alphaRl.StepProvider = new ConstantStepProvider(0.05);
            _alphaRl.RpgProvider = _alphaRl.StepProvider;
            _alphaRl.SaveRecallType = StateSaveRecallType.State;

            // The display name is a fixed string rather than derived from the key, as with the
            // auto flag below.
            _ifGainRl = new BooleanParameter();
            _ifGainRl.Key = DataPrefixMS + "IFGain";
            _ifGainRl.DisplayName = "IF GainState";
            _ifGainRl.DefaultValue = false;
            _ifGainRl.Value = false;
            _ifGainRl.SaveRecallType = StateSaveRecallType.State;

            _ifGainAutoRl = new BooleanParameter();
            _ifGainAutoRl.Key = DataPrefixMS + "IFGainAuto";
            _ifGainAutoRl.DisplayName = "IF GainAutoMan";
            _ifGainAutoRl.DefaultValue = false;
            _ifGainAutoRl.Value = false;
            _ifGainAutoRl.SaveRecallType = StateSaveRecallType.State;

            // Defaults to false and binds to the MS MCEStimator node; the timing estimation below
            // binds to that node's TIMing child.
            _multiChannelEstimatorRl = new BooleanParameter();
            _multiChannelEstimatorRl.Key = DataPrefixMS + "Multi Channel Estimator";
            _multiChannelEstimatorRl.DisplayName = _multiChannelEstimatorRl.Key.Replace(DataPrefix, "");
            _multiChannelEstimatorRl.DefaultValue = false;
            _multiChannelEstimatorRl.Value = _multiChannelEstimatorRl.DefaultValue;
            _multiChannelEstimatorRl.SaveRecallType = StateSaveRecallType.State;

            // Enum defaulting to Global, bound to MS MCEStimator:TIMing. It uses the same enum
            // type as the base-station timing estimation but is a separate object.
            _timingEstimationRl = new EnumParameter<EvdoEnums.TimingEstimation>();
            _timingEstimationRl.Key = DataPrefixMS + "Timing Estimation";
            _timingEstimationRl.DisplayName = _timingEstimationRl.Key.Replace(DataPrefix, "");
            _timingEstimationRl.DefaultValue = EvdoEnums.TimingEstimation.Global;
            _timingEstimationRl.Value = _timingEstimation.DefaultValue;
            _timingEstimationRl.SaveRecallType = StateSaveRecallType.State;

			// Defaults to Normal and binds to the MS FERRor:TRANge node.
			_freqErrorTolRange = new EnumParameter<EvdoEnums.FreqErrorTolRange>();
			_freqErrorTolRange.Key = DataPrefixMS + "Freq Error Tol Range";
			_freqErrorTolRange.DisplayName = _freqErrorTolRange.Key.Replace(DataPrefix, "");
			_freqErrorTolRange.DefaultValue = EvdoEnums.FreqErrorTolRange.Normal;
			_freqErrorTolRange.Value = _freqErrorTolRange.DefaultValue;
			_freqErrorTolRange.SaveRecallType = StateSaveRecallType.State;
        }

        /// <summary>
        /// Create the ScpiNodes for this class - Called from CTOR
        /// </summary>
        /// <param name="scpiName">Scpi Node name</param>
        protected override void CreateScpiNodes(string scpiName)
        {
            // The base station nodes are placed below the optional BTS node
            string modifiedScpiName = scpiName + "[:BTS]";
            // The base gets the name already extended with the optional BTS node, not the raw
            // name.
            base.CreateScpiNodes(modifiedScpiName);

            // With the example band name EVDO this gives ":CALCulate:EVDO[:BTS]". The two commands
            // below then become ":CALCulate:EVDO[:BTS]:CHANnel:TYPE:DATA" and
            // ":CALCulate:EVDO[:BTS]:SWEep:OFFSet".
            string calcChannelUplink = ":CALCulate:" + modifiedScpiName;

            SetScpiCommand(_dataModScheme, calcChannelUplink + ":CHANnel:TYPE:DATA");
            SetScpiCommand(_measOffset, calcChannelUplink + ":SWEep:OFFSet");

            // Square brackets mark optional SCPI nodes, so both SENSe and BTS may be left out when
            // a command is sent.
            string senseUplink = "[:SENSe]:" + modifiedScpiName;

            SetScpiCommand(_activeDataChan, senseUplink + ":ACODe");
            SetScpiCommand(_rhoOverallState, senseUplink + ":ALL[:STATe]");
            SetScpiCommand(_captureInterval, senseUplink + ":CAPTure:TIME");
            SetScpiCommand(_idlSlotTh, senseUplink + ":ISLot:THReshold");
            SetScpiCommand(_macPosition, senseUplink + ":MACPosition");
            SetScpiCommand(_timingEstimation, senseUplink + ":MCEStimator:TIMing");
            SetScpiCommand(_measType, senseUplink + ":POWer:TYPE");
            SetScpiCommand(_preambleLength, senseUplink + ":PREamble:LENGth");
            SetScpiCommand(_preambleLengthState, senseUplink + ":PREamble:LENGth:AUTO");
            SetScpiCommand(_resultPreamble, senseUplink + ":PREamble:STATe");
            SetScpiCommand(_measSlotType, senseUplink + ":SLOT:TYPE");
            SetScpiCommand(_syncStartSlot, senseUplink + ":SSLot:NUMBer");
            // Number and state of the sync start slot share the SSLot node. The MS pair below uses
            // the same subpaths under MS, so only the node prefix tells them apart.
            SetScpiCommand(_syncStartSlotState, senseUplink + ":SSLot[:STATe]");

            // Uses scpiName without [:BTS], so this path sits directly under the band name,
            // neither below BTS nor below MS, for example "[:SENSe]:EVDO:PLSubtype".
            SetScpiCommand(_physicalLayerSubType, "[:SENSe]:" + scpiName + ":PLSubtype");

            // RL_Rho EVDO
            string calcEvdoUplink = ":CALCulate:" + scpiName + ":MS";

            // Mobile-station CALCulate paths are the raw name plus MS, for example
            // ":CALCulate:EVDO:MS:SWEep:OFFSet". MS is written as a required node here, unlike the
            // bracketed BTS.
            SetScpiCommand(_measOffsetRl, calcEvdoUplink + ":SWEep:OFFSet");
            SetScpiCommand(_activeSetThresholdRl, calcEvdoUplink + ":ASET:THReshold");
            SetScpiCommand(_activeSetThresholdAutoRl, calcEvdoUplink + ":ASET:THReshold:AUTO");
            SetScpiCommand(_evmResultIQOffsetRl, calcEvdoUplink + ":IQOFfset:INCLude");

            string senseEvdoUplink = "[:SENSe]:" + scpiName + ":MS";

            // Mobile-station SENSe paths follow the same scheme, for example
            // "[:SENSe]:EVDO:MS:AVERage:SLOT".
            SetScpiCommand(_avgSlots, senseEvdoUplink + ":AVERage:SLOT");
            SetScpiCommand(_syncType, senseEvdoUplink + ":SYNC");
            SetScpiCommand(_iLongCodeMask, senseEvdoUplink + ":SYNC:ILCMask");
            SetScpiCommand(_qLongCodeMask, senseEvdoUplink + ":SYNC:QLCMask");
            // The parent ACODe node carries the enum, and each child node below carries one
            // channel's on/off flag.
            SetScpiCommand(_activeCodeChan, senseEvdoUplink + ":ACODe");
            SetScpiCommand(_pilotRriChan, senseEvdoUplink + ":ACODe:PILot");
            SetScpiCommand(_drcChan, senseEvdoUplink + ":ACODe:DRC");
            SetScpiCommand(_ackChan, senseEvdoUplink + ":ACODe:ACK");
            SetScpiCommand(_dataChan, senseEvdoUplink + ":ACODe:DATA");
            SetScpiCommand(_rriChan, senseEvdoUplink + ":ACODe:RRI");
            SetScpiCommand(_ackDscChan, senseEvdoUplink + ":ACODe:ACKDsc");
            SetScpiCommand(_auxPilotChan, senseEvdoUplink + ":ACODe:APILot");
            SetScpiCommand(_dataChanST23, senseEvdoUplink + ":ACODe:DATA:SUB2");
            SetScpiCommand(_syncStartSlotRl, senseEvdoUplink + ":SSLot:NUMBer");
            SetScpiCommand(_syncStartSlotStateRl, senseEvdoUplink + ":SSLot[:STATe]");
            // The mobile-station chip rate, alpha and multi-channel estimator are bound here. The
            // inherited counterparts renamed in CreateDataObjects get no binding in this method.
            SetScpiCommand(_chipRateRl, senseEvdoUplink + ":CRATe");
            SetScpiCommand(_alphaRl, senseEvdoUplink + ":ALPHa");
            // Gain state and its auto flag are separate booleans, on IF:GAIN[:STATe] and
            // IF:GAIN:AUTO[:STATe] respectively.
            SetScpiCommand(_ifGainRl, senseEvdoUplink + ":IF:GAIN[:STATe]");
            SetScpiCommand(_ifGainAutoRl, senseEvdoUplink + ":IF:GAIN:AUTO[:STATe]");
            SetScpiCommand(_multiChannelEstimatorRl, senseEvdoUplink + ":MCEStimator");
            SetScpiCommand(_timingEstimationRl, senseEvdoUplink + ":MCEStimator:TIMing");
			SetScpiCommand(_freqErrorTolRange, senseEvdoUplink + ":FERRor:TRANge");
        }

        /// <summary>
        /// Creates the SCPI node of the PN offset parameter
        /// </summary>
        protected override void CreatePNOffsetScpiNode(string scpiName)
        {
            // Builds the path only from the name passed in and adds no BTS or MS node of its own.
            // A name of "EVDO[:BTS]" gives "[:SENSe]:EVDO[:BTS]:PNOFfset".
            SetScpiCommand(_pnOffset, "[:SENSe]:" + scpiName + ":PNOFfset");
        }
    }
}

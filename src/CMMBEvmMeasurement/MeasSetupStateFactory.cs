/*
 * Builds the setup parameters for the CMMB EVM measurement and binds them to SCPI commands. The
 * constructor stores the measurement object, then InitializeDataObjects gives each parameter its
 * key, range, step sizes, default and save/recall type, and SetScpis attaches command paths. The
 * order matters: the sync-trigger action calls back into the stored measurement, and SetScpis
 * reaches it through its ScpiExtender. The platform database in the incoming data dictionary
 * supplies the LO mapping that sets the phase-noise option range and default. Which parameters
 * reach the command tree is fixed when the object is built.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    [DesignerCategory("")]
    public class MeasSetupStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Set before anything else in the constructor, because InitializeDataObjects binds
        /// m_meas.SyncTrig as a callback and SetScpis calls m_meas.ScpiExtender.
        /// </summary>
        private CMMBEvmMeasurement m_meas;
        /// <summary>
        /// The steps run in a fixed order: store the measurement, configure every parameter, then
        /// register SCPI paths. SetScpis therefore sees parameters that already have their keys,
        /// ranges and defaults.
        /// </summary>
        public MeasSetupStateFactory(CMMBEvmMeasurement meas, IDataDictionary data)
            : base("MeasSetup")
        {
            m_meas = meas;
            InitializeDataObjects(data);
            SetScpis();
        }
        #region Data object variables
        /// <summary>
        /// Each field initializer creates an unconfigured parameter object, and
        /// InitializeDataObjects fills it in. m_SyncTrig is the exception: that method replaces it
        /// with a new ImmediateAction.
        /// </summary>
        private IBooleanParameter m_needSaveRawData = new BooleanParameter();
        private IDoubleParameter m_MERDiffLimit = new DoubleParameter();
        private ImmediateAction m_SyncTrig = new ImmediateAction();
        private IBooleanParameter m_SyncTrigFlag = new BooleanParameter();
        private IIntParameter m_ResetPeriod_Count = new IntParameter();
        private IEnumParameter m_EVMMeasType = new EnumParameter<enumEVMMeasType>(false);
        private IEnumParameter m_PLCHType = new EnumParameter<enumPLCHType>(false);
        private IIntParameter m_SLCHIndex = new IntParameter();
        private IEnumParameter m_PLCHModTypeDet = new EnumParameter<enumModType>(false);
        private IIntParameter m_TimeSlotStart = new IntParameter();
        private IIntParameter m_TimeSlotLen = new IntParameter();
        private IEnumParameter m_ModType = new EnumParameter<enumModType>(false);
        private IEnumParameter m_EVMRef = new EnumParameter<EVMRefEnum>(false);
        private IIntParameter m_NumDemodSymbols = new IntParameter();
        private IEnumParameter m_MirrorSpecFlag = new EnumParameter<SpectrumEnum>(false);
        private IFrequencyParameter m_SampleRate = new FrequencyParameter();
        private IBooleanParameter m_SampleRateState = new BooleanParameter();
        private IBooleanParameter m_OutofBandFilteringFlag = new BooleanParameter();
        private IBooleanParameter m_Equalization = new BooleanParameter();
        private IRelativeAmplitudeParameter m_MERLimit = new RelativeAmplitudeParameter();
        private IBooleanParameter m_MERLimitState = new BooleanParameter();
        private IEnumParameter m_FFTStartPos = new EnumParameter<FFTStartPosEnum>(false);
        private IBooleanParameter m_FrameTracking = new BooleanParameter();
        private IBooleanParameter m_DetcTrigDelay = new BooleanParameter();
        private IBooleanParameter m_IfGainAutoMan = new BooleanParameter();
        private IBooleanParameter m_IfGainOnOff = new BooleanParameter();
        private IIntParameter m_PhNoiseOpt = new IntParameter();
        private IFrequencyParameter m_InfoBw = new FrequencyParameter();
        #endregion
        private void InitializeDataObjects(IDataDictionary data)
        {
            // The platform database hashtable is read here but used only for the "LOMapping" entry
            // further down. If that entry is missing or is not an ILoMapping, the as-cast yields
            // null and the HasSpurAvoidance read throws.
            var dictionary = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            
            //Initialize all DataObjects
            m_needSaveRawData.Key = "NeedSaveRawData"; 
            m_needSaveRawData.DisplayName = "NeedSaveRawData";
            m_needSaveRawData.DefaultValue = false; 
            // Every parameter follows this pattern: set DefaultValue first, then copy it into
            // Value, so each starts at its default.
            m_needSaveRawData.Value = m_needSaveRawData.DefaultValue;
            // Parameters marked SaveRecallType.State take part in state save/recall. Five are not
            // marked: MERDiffLimit, SyncTrigFlag, NumDemodSymbols, PhNoiseOpt and InfoBw.
            m_needSaveRawData.SaveRecallType = SaveRecallType.State;

            m_MERDiffLimit.Key = "MERDiffLimit";
            // The range is 0 to 30 with a default of 5.0. This value has no display name, so only
            // the key is set.
            m_MERDiffLimit.MinValue = 0; 
            m_MERDiffLimit.MaxValue = 30; 
            m_MERDiffLimit.DefaultValue = 5.0; 
            m_MERDiffLimit.Value = m_MERDiffLimit.DefaultValue;

            // This replaces the instance created in the field initializer. The ImmediateAction
            // given to SetImmediateActionCommand in SetScpis is this new one, carrying the
            // callback.
            m_SyncTrig = new ImmediateAction();
            // The method group is cast to System.Action so it can be stored as the callback
            // delegate. This needs m_meas to be set, which is why the constructor assigns it
            // first.
            m_SyncTrig.CallbackDelegate = (System.Action)m_meas.SyncTrig;
            m_SyncTrigFlag.Key = "SyncTrigFlag"; 
            m_SyncTrigFlag.DisplayName = "m_SyncTrigFlag";
            m_SyncTrigFlag.DefaultValue = false; 
            m_SyncTrigFlag.Value = m_SyncTrigFlag.DefaultValue;

            m_ResetPeriod_Count.Key = "ResetPeriod_Count";
            // The range is 0 to 10 with a default of 0, the bottom of the range.
            m_ResetPeriod_Count.MinValue = 0; 
            m_ResetPeriod_Count.MaxValue = 10; 
            m_ResetPeriod_Count.DefaultValue = 0; 
            m_ResetPeriod_Count.Value = m_ResetPeriod_Count.DefaultValue;
            m_ResetPeriod_Count.SaveRecallType = SaveRecallType.State;

            m_EVMMeasType.Key = "EVM Meas Type";
            // The three measurement types are given the indices 1, 2 and 3. The other enum
            // parameters in this method number their members from 0.
            m_EVMMeasType.Members.Add(new EnumMemberInfo(enumEVMMeasType.PLCH, "PLCH", "PLCH", 1, true, true));
            m_EVMMeasType.Members.Add(new EnumMemberInfo(enumEVMMeasType.TimeSlot, "TS", "TS", 2, true, true));
            m_EVMMeasType.Members.Add(new EnumMemberInfo(enumEVMMeasType.Frame, "Frame", "FRAMe", 3, true, true));
            // PLCH is the default type. The PLCH, SLCH and time-slot parameters below are
            // configured whatever type is selected.
            m_EVMMeasType.DefaultValue = enumEVMMeasType.PLCH; 
            m_EVMMeasType.Value = m_EVMMeasType.DefaultValue;
            m_EVMMeasType.SaveRecallType = SaveRecallType.State;

            m_PLCHType.Key = "PLCHType";
            m_PLCHType.Members.Add(new EnumMemberInfo(enumPLCHType.SLCH, "SLCH", "SLCH", 0, true, true));
            m_PLCHType.Members.Add(new EnumMemberInfo(enumPLCHType.CLCH, "CLCH", "CLCH", 1, true, true));
            m_PLCHType.DefaultValue = enumPLCHType.SLCH; 
            m_PLCHType.Value = m_PLCHType.DefaultValue;
            m_PLCHType.SaveRecallType = SaveRecallType.State;

            // The key and the display name differ. The key is "SLCH Number" and the display name
            // is "SLCH Index".
            m_SLCHIndex.Key = "SLCH Number"; 
            m_SLCHIndex.DisplayName = "SLCH Index";
            m_SLCHIndex.MinValue = 0; 
            // The index runs from 0 to 38, which is 39 values. RpgProvider moves it by 1 and
            // StepProvider by 5, so one step from 0 reaches 5.
            m_SLCHIndex.MaxValue = 38; 
            m_SLCHIndex.DefaultValue = 0; 
            m_SLCHIndex.Value = m_SLCHIndex.DefaultValue;
            m_SLCHIndex.RpgProvider = new ConstantStepProvider(1.0);
            m_SLCHIndex.StepProvider = new ConstantStepProvider(5.0);
            m_SLCHIndex.SaveRecallType = SaveRecallType.State;

            // These are the same three modulation members as m_ModType, with the same default of
            // QPSK. The two are separate parameter objects with separate keys.
            m_PLCHModTypeDet.Key = "PLCHModTypeDet";
            m_PLCHModTypeDet.Members.Add(new EnumMemberInfo(enumModType.BPSK, "BPSK", "BPSK", 0, true, true));
            m_PLCHModTypeDet.Members.Add(new EnumMemberInfo(enumModType.QPSK, "QPSK", "QPSK", 1, true, true));
            m_PLCHModTypeDet.Members.Add(new EnumMemberInfo(enumModType.QAM16, "16QAM", "QAM16", 2, true, true));
            m_PLCHModTypeDet.DefaultValue = enumModType.QPSK;
            m_PLCHModTypeDet.Value = m_PLCHModTypeDet.DefaultValue;
            m_PLCHModTypeDet.SaveRecallType = SaveRecallType.State;

            m_TimeSlotStart.Key = "Time Slot Start"; 
            m_TimeSlotStart.DisplayName = "Start Timeslot";
            m_TimeSlotStart.MinValue = 0; 
            // The start ranges from 0 to 39, but its default is 1, not the minimum.
            m_TimeSlotStart.MaxValue = 39; 
            m_TimeSlotStart.DefaultValue = 1; 
            m_TimeSlotStart.Value = m_TimeSlotStart.DefaultValue;
            m_TimeSlotStart.RpgProvider = new ConstantStepProvider(1.0);
            m_TimeSlotStart.StepProvider = new ConstantStepProvider(5.0);
            m_TimeSlotStart.SaveRecallType = SaveRecallType.State;

            m_TimeSlotLen.Key = "Time Slot Len"; 
            m_TimeSlotLen.DisplayName = "Meas Timeslots";
            // The length ranges from 1 to 39 and its default is 1. Start and length are each
            // checked only against their own range here.
            m_TimeSlotLen.MinValue = 1; 
            m_TimeSlotLen.MaxValue = 39; 
            m_TimeSlotLen.DefaultValue = 1; 
            m_TimeSlotLen.Value = m_TimeSlotLen.DefaultValue;
            m_TimeSlotLen.RpgProvider = new ConstantStepProvider(1.0);
            m_TimeSlotLen.StepProvider = new ConstantStepProvider(5.0);
            // This suffix labels the count in the display, for example "3 slots".
            m_TimeSlotLen.FormattedValueSuffix = "slots";
            m_TimeSlotLen.SaveRecallType = SaveRecallType.State;

            m_ModType.Key = "ModType";
            m_ModType.Members.Add(new EnumMemberInfo(enumModType.BPSK, "BPSK", "BPSK", 0, true, true));
            m_ModType.Members.Add(new EnumMemberInfo(enumModType.QPSK, "QPSK", "QPSK", 1, true, true));
            m_ModType.Members.Add(new EnumMemberInfo(enumModType.QAM16, "16QAM", "QAM16", 2, true, true));
            m_ModType.DefaultValue = enumModType.QPSK;
            m_ModType.Value = m_ModType.DefaultValue;
            m_ModType.SaveRecallType = SaveRecallType.State;

            m_EVMRef.Key = "EVM calculation reference";
            m_EVMRef.Members.Add(new EnumMemberInfo(EVMRefEnum.RMS, "RMS", "RMS", 0, true, true));
            // The display label is "Max" and the SCPI-style name is "MAXimum"; RMS is the default
            // reference.
            m_EVMRef.Members.Add(new EnumMemberInfo(EVMRefEnum.MAX, "Max", "MAXimum", 1, true, true));
            m_EVMRef.DefaultValue = EVMRefEnum.RMS; 
            m_EVMRef.Value = m_EVMRef.DefaultValue;
            m_EVMRef.SaveRecallType = SaveRecallType.State;

            m_NumDemodSymbols.Key = "NumDemodSymbols"; 
            m_NumDemodSymbols.DisplayName = "Demod Symbol Number";
            // The range is 4 to 53 and the default is the minimum, 4. The same 1 and 5 step sizes
            // apply as for the index parameters.
            m_NumDemodSymbols.MinValue = 4; 
            m_NumDemodSymbols.MaxValue = 53; 
            m_NumDemodSymbols.DefaultValue = 4; 
            m_NumDemodSymbols.Value = m_NumDemodSymbols.DefaultValue;
            m_NumDemodSymbols.RpgProvider = new ConstantStepProvider(1.0);
            m_NumDemodSymbols.StepProvider = new ConstantStepProvider(5.0);

            m_MirrorSpecFlag.Key = "MirrorSpectrum"; 
            m_MirrorSpecFlag.Members.Add(new EnumMemberInfo(SpectrumEnum.Normal, "Normal", "NORMal", 0, true, true));
            m_MirrorSpecFlag.Members.Add(new EnumMemberInfo(SpectrumEnum.Invert, "Invert", "INVert", 1, true, true));
            m_MirrorSpecFlag.DefaultValue = SpectrumEnum.Normal;
            m_MirrorSpecFlag.Value = m_MirrorSpecFlag.DefaultValue;
            m_MirrorSpecFlag.SaveRecallType = SaveRecallType.State;

            m_SampleRate.Key = "Sample Rate"; 
            m_SampleRate.FormatString = "{0:A7} Hz";
            m_SampleRate.DisplayName = "Clock Rate";
            // The clock rate is limited to 9 MHz through 11 MHz, which is 10 MHz plus or minus 10
            // percent. The default is 10 MHz.
            m_SampleRate.MinValue = 9000000.0; 
            m_SampleRate.MaxValue = 11000000.0;
            m_SampleRate.DefaultValue = 10000000.0; 
            m_SampleRate.Value = m_SampleRate.DefaultValue;
            // The step providers move this value by 1.0 and 5.0 in its own unit. For a frequency
            // of about 10 MHz, those are very small increments.
            m_SampleRate.RpgProvider = new ConstantStepProvider(1.0);
            m_SampleRate.StepProvider = new ConstantStepProvider(5.0);
            m_SampleRate.SaveRecallType = SaveRecallType.State;

            m_SampleRateState.Key = "Sample Rate State"; 
            m_SampleRateState.DisplayName = "Clock Rate State";
            // This boolean defaults to true. SetScpis binds it to the CLKRate:AUTO path, separate
            // from the rate value itself.
            m_SampleRateState.DefaultValue = true; 
            m_SampleRateState.Value = m_SampleRateState.DefaultValue;
            m_SampleRateState.SaveRecallType = SaveRecallType.State;

            m_OutofBandFilteringFlag.Key = "OutofBandFilteringFlag"; 
            m_OutofBandFilteringFlag.DisplayName = "OutofBandFilteringFlag";
            m_OutofBandFilteringFlag.DefaultValue = false; 
            m_OutofBandFilteringFlag.Value = m_OutofBandFilteringFlag.DefaultValue;
            m_OutofBandFilteringFlag.SaveRecallType = SaveRecallType.State;

            m_Equalization.Key = "Equalization"; 
            m_Equalization.DisplayName = "Equalization";
            m_Equalization.DefaultValue = false; 
            m_Equalization.Value = m_Equalization.DefaultValue;
            m_Equalization.SaveRecallType = SaveRecallType.State;

            m_MERLimit.Key = "MERLimit"; 
            m_MERLimit.DisplayName = "MER Limit";
            // The MER limit ranges from 0 to 50 and defaults to 38. RpgProvider moves it by 0.5
            // and StepProvider by 1.0.
            m_MERLimit.MinValue = 0; 
            m_MERLimit.MaxValue = 50; 
            m_MERLimit.DefaultValue = 38; 
            m_MERLimit.Value = m_MERLimit.DefaultValue;
            m_MERLimit.RpgProvider = new ConstantStepProvider(0.5);
            m_MERLimit.StepProvider = new ConstantStepProvider(1.0);
            // Together with Fixed(1) accuracy, the default is shown with one decimal, as "38.0dB".
            m_MERLimit.FormatString = "{0:F1}dB";
            m_MERLimit.Accuracy = AccuracyFactory.Fixed(1);
            m_MERLimit.SaveRecallType = SaveRecallType.State;

            m_MERLimitState.Key = "MERLimitState"; 
            m_MERLimitState.DisplayName = "MER Limit State";
            // This defaults to true. SetScpis binds it to the MERLimit:AUTO path, next to the
            // limit value.
            m_MERLimitState.DefaultValue = true; 
            m_MERLimitState.Value = m_MERLimitState.DefaultValue;
            m_MERLimitState.SaveRecallType = SaveRecallType.State;

            m_DetcTrigDelay.Key = "DetcTrigDelay";
            m_DetcTrigDelay.DisplayName = "DetcTrigDelay";
            m_DetcTrigDelay.DefaultValue = true; 
            m_DetcTrigDelay.Value = m_DetcTrigDelay.DefaultValue;
            m_DetcTrigDelay.SaveRecallType = SaveRecallType.State;

            m_FFTStartPos.Key = "FFTStartPos";
            // There are nine members, from 0/8 to 8/8 of the cyclic prefix, and each index equals
            // the numerator. The default is CP_1of8, index 1, whose SCPI-style name is "CP18".
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_0of8, "0/8 CP", "CP08", 0, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_1of8, "1/8 CP", "CP18", 1, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_2of8, "2/8 CP", "CP28", 2, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_3of8, "3/8 CP", "CP38", 3, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_4of8, "4/8 CP", "CP48", 4, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_5of8, "5/8 CP", "CP58", 5, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_6of8, "6/8 CP", "CP68", 6, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_7of8, "7/8 CP", "CP78", 7, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_8of8, "8/8 CP", "CP88", 8, true, true));
            m_FFTStartPos.DefaultValue = FFTStartPosEnum.CP_1of8; 
            m_FFTStartPos.Value = m_FFTStartPos.DefaultValue;
            m_FFTStartPos.SaveRecallType = SaveRecallType.State;

            m_FrameTracking.Key = "FrameTracking";
            m_FrameTracking.DisplayName = "FrameTracking";
            m_FrameTracking.DefaultValue = true; 
            m_FrameTracking.Value = m_FrameTracking.DefaultValue;
            m_FrameTracking.SaveRecallType = SaveRecallType.State;

            // The two IF gain booleans have no display names. The automatic flag defaults to true
            // and the on/off flag to false.
            m_IfGainAutoMan.Key = "IFGainAuto"; 
            m_IfGainAutoMan.DefaultValue = true; 
            m_IfGainAutoMan.Value = m_IfGainAutoMan.DefaultValue;
            m_IfGainAutoMan.SaveRecallType = SaveRecallType.State;

            m_IfGainOnOff.Key = "IFGain"; 
            m_IfGainOnOff.DefaultValue = false; 
            m_IfGainOnOff.Value = m_IfGainOnOff.DefaultValue;
            m_IfGainOnOff.SaveRecallType = SaveRecallType.State;

            // The LO mapping decides the phase-noise option range. With spur avoidance the range
            // is 1 to 5, and without it 1 to 3.
            var loMapping = dictionary["LOMapping"] as ILoMapping;
            m_PhNoiseOpt.Key = "Phase Noise Opt"; 
            m_PhNoiseOpt.MaxValue = (loMapping.HasSpurAvoidance) ? 5 : 3;
            m_PhNoiseOpt.MinValue = 1;
            // The default comes from the LO mapping's auto rule, called with 2, and is not fixed
            // in this class.
            m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue(2);
            m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;

            m_InfoBw.Key = "SetupInfoBw"; 
            // Only a minimum of 1 MHz is set; no maximum is assigned here. The default is 7.56
            // MHz, shown with zero decimals. RpgTicksPerRevolution is set to 24.
            m_InfoBw.MinValue = 1e6;
            m_InfoBw.DefaultValue = 7.56e6;  
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
            m_InfoBw.RpgTicksPerRevolution = 24;
        }


        void SetScpis()
        {
            // The raw-data flag and MERDiffLimit are placed under the DIAGnostic subtree, while
            // the measurement settings below use the SENSe subtree.
            SetScpiCommand(m_needSaveRawData, ":DIAGnostic:EVM:SDATa:STATe");
            SetScpiCommand(m_MERDiffLimit, ":DIAGnostic:EVM:MERDiff");
            // The sync-trigger action is registered through the measurement's ScpiExtender rather
            // than SetScpiCommand, because it is an ImmediateAction and not a value parameter.
            // Running the command triggers the SyncTrig callback bound in InitializeDataObjects.
            m_meas.ScpiExtender.SetImmediateActionCommand(m_SyncTrig, "[:SENSe]:EVM:SFRame[:IMMediate]");

            // Bracketed nodes such as [:SENSe] are optional in SCPI syntax, so the command can be
            // sent with or without them. Five parameters, from the type through the modulation,
            // are registered with two extra true arguments.
            SetScpiCommand(m_EVMMeasType, "[:SENSe]:EVM:TYPE", true, true);
            SetScpiCommand(m_PLCHType, "[:SENSe]:EVM:PLCH:TYPE", true, true);
            SetScpiCommand(m_SLCHIndex, "[:SENSe]:EVM:PLCH:SLCH[:INDex]", true, true);
            SetScpiCommand(m_TimeSlotStart, "[:SENSe]:EVM:TS:STARt", true, true);
            // The time-slot length, shown as "Meas Timeslots", is reached through the MINTerval
            // node, not a LENgth node.
            SetScpiCommand(m_TimeSlotLen, "[:SENSe]:EVM:TS:MINTerval", true, true);
            SetScpiCommand(m_ModType, "[:SENSe]:EVM:TS:MODulation", true, true);
            SetScpiCommand(m_MirrorSpecFlag, "[:SENSe]:EVM:SPECtrum");
            SetScpiCommand(m_NumDemodSymbols, "[:SENSe]:EVM:DSYMbols");
            SetScpiCommand(m_SampleRate, "[:SENSe]:EVM:CLKRate");
            // Value and automatic state are paired on one node, with AUTO as a child, for both the
            // clock rate and the MER limit.
            SetScpiCommand(m_SampleRateState, "[:SENSe]:EVM:CLKRate:AUTO");
            SetScpiCommand(m_OutofBandFilteringFlag, "[:SENSe]:EVM:OBFiltering");
            SetScpiCommand(m_Equalization, "[:SENSe]:EVM:EQUalization:STATe");
            SetScpiCommand(m_MERLimit, "[:SENSe]:EVM:MERLimit");
            SetScpiCommand(m_MERLimitState, "[:SENSe]:EVM:MERLimit:AUTO");
            SetScpiCommand(m_FFTStartPos, "[:SENSe]:EVM:FFTStart");
            SetScpiCommand(m_FrameTracking, "[:SENSe]:EVM:FTRacking");
            // The automatic state uses the child path IF:GAIN:AUTO and the on/off state uses
            // IF:GAIN. Both end in an optional [:STATe] node.
            SetScpiCommand(m_IfGainAutoMan, "[:SENSe]:EVM:IF:GAIN:AUTO[:STATe]");
            SetScpiCommand(m_IfGainOnOff , "[:SENSe]:EVM:IF:GAIN[:STATe]");
            // The phase-noise command is registered only when the optimization is available now or
            // available for upgrade. The check runs once, at construction, so a later change in
            // availability does not add or remove the command for this instance.
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {
                // The range and default set from the LO mapping apply whether or not this command
                // is registered.
                SetScpiCommand(m_PhNoiseOpt , "[:SENSe]:EVM:FREQuency:SYNThesis[:STATe]");
            }
        } //End SetScpis
    }
}

/*
 * Builds the measurement's setup state: a fixed set of parameter objects, each given a key, a
 * default, and where needed a range, display format, step providers and a save/recall type. Most
 * parameters are then bound to SCPI command paths. Two immediate actions forward to methods on the
 * owning measurement. The constructor stores the measurement first, fills in the parameters, then
 * binds commands, because both later steps use the measurement and the binding step needs the keys
 * and members already in place. The phase-noise parameter's range and default come from the LO
 * mapping in the platform database passed in.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.ComponentModel;
using BriroDor.PlatformDatabase;
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// State factory registered under the name "MeasSetup"; all of its state lives in the parameter
    /// fields declared at the end of the class, which are created at declaration and configured
    /// here.
    /// </summary>
    [DesignerCategory("")]
    public class MeasSetupStateFactory : StateFactoryBase
    {
        #region Export/Import
        /// <summary>
        /// Takes the owning measurement, used for action callbacks and SCPI registration, and a
        /// data dictionary that must carry the platform database.
        /// </summary>
        public MeasSetupStateFactory(ISDBTEvmMeasurement meas, IDataDictionary data)
            : base("MeasSetup")
        {
            // Must be assigned before InitializeDataObjects, which builds delegates from
            // m_meas.AutoDetect and m_meas.DoCopyTrace, and before SetScpis, which reaches
            // m_meas.ScpiExtender.
            m_meas = meas;
            InitializeDataObjects(data);
            // Runs last so every parameter already has its key, enum members and default when it
            // is bound to a command.
            SetScpis();
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Sets up every parameter and action in place; each field object already exists from its
        /// initializer, so this only assigns properties, apart from m_AutoDetect, which gets a new
        /// instance.
        /// </summary>
        void InitializeDataObjects(IDataDictionary data)
        {
            // The platform database is read only by the phase-noise block at the end, to look up
            // the LO mapping.
            var platformdb = data.SafeGet<Hashtable>("PlatformDatabase");

            #region SaveNeedDataRaw
            m_needSaveRawData.Key = "NeedSaveRawData";
            m_needSaveRawData.DisplayName = "NeedSaveRawData";
            m_needSaveRawData.DefaultValue = false;
            // Starting Value is copied from DefaultValue, so a freshly built factory already
            // matches its preset state; the same pattern repeats for most parameters below.
            m_needSaveRawData.Value = m_needSaveRawData.DefaultValue;
            // This data is stored in the measurement setup state
            m_needSaveRawData.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion

            #region MERDiffLimit
            m_MERDiffLimit.Key = "MERDiffLimit";
            // Accepted range is 0.0 to 30.0 with a default of 5.0; this value is exposed through
            // the :DIAGnostic:EVM:MERDiff command.
            m_MERDiffLimit.MinValue = 0.0;
            m_MERDiffLimit.MaxValue = 30.0;
            m_MERDiffLimit.DefaultValue = 5.0;
            m_MERDiffLimit.Value = m_MERDiffLimit.DefaultValue;
            #endregion

            #region DecodingStateAutoStart
            m_DecodingStateAutoStart.Key = "DecodingStateAutoStart";
            m_DecodingStateAutoStart.DisplayName = "DecodingStateAutoStart";
            m_DecodingStateAutoStart.DefaultValue = false;
            m_DecodingStateAutoStart.Value = m_DecodingStateAutoStart.DefaultValue;
            // This data is stored in the measurement setup state
            m_DecodingStateAutoStart.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion

            #region TMCCState
            m_TMCCState.Key = "TMCCState";
            m_TMCCState.DisplayName = "TMCCState";
            m_TMCCState.DefaultValue = false;
            m_TMCCState.Value = m_TMCCState.DefaultValue;
            // This data is stored in the measurement setup state
            m_TMCCState.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion

            #region AutoDetect
            // Replaces the instance created by the field initializer; this new instance, with its
            // callback to the measurement's AutoDetect, is the one later bound to the
            // DETect:IMMediate command.
            m_AutoDetect = new ImmediateAction();
            m_AutoDetect.CallbackDelegate = new System.Action(m_meas.AutoDetect);
            #endregion AutoDetect

            #region m_AutoDetectFlag
            m_AutoDetectFlag.Key = "AutoDetectFlag";
            m_AutoDetectFlag.DisplayName = "m_AutoDetectFlag";
            m_AutoDetectFlag.DefaultValue = false;
            m_AutoDetectFlag.Value = m_AutoDetectFlag.DefaultValue;
            #endregion

            #region Eqm Ref state
            // Enum members are added to the parameter in array order, so RMS comes first and Max
            // second.
            var list = new EnumMemberInfo[]
            {
                new EnumMemberInfo (EVMRefEnum.RMS, "RMS", "RMS", 0, true, true) {},
                new EnumMemberInfo (EVMRefEnum.MAX, "Max", "MAXimum", 1, true, true) {},
            };

            m_EVMRef.Key = "EVMRef";
            foreach (var member in list)
            {
                m_EVMRef.Members.Add(member);
            }

            // RMS is the default and the initial value of this enum parameter.
            m_EVMRef.DefaultValue = EVMRefEnum.RMS;
            m_EVMRef.Value = m_EVMRef.DefaultValue;
            // This data is stored in the measurement setup state
            m_EVMRef.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion Eqm Ref state

            #region MirrorSpectrumFlag
            {
                var list1 = new EnumMemberInfo[]
                {
                    new EnumMemberInfo (SpectrumEnum.Normal, "Normal", "NORMal", 0, true, true) {},
                    new EnumMemberInfo (SpectrumEnum.Invert, "Invert", "INVert", 1, true, true) {},
                };

                // Stored under the key "MirrorSpectrum" and bound to [:SENSe]:EVM:SPECtrum; Normal
                // is the default, Invert the other member.
                m_MirrorSpecFlag.Key = "MirrorSpectrum";
                foreach (var member in list1)
                {
                    m_MirrorSpecFlag.Members.Add(member);
                }

                m_MirrorSpecFlag.DefaultValue = SpectrumEnum.Normal;
                m_MirrorSpecFlag.Value = m_MirrorSpecFlag.DefaultValue;
                // This data is stored in the measurement setup state
                m_MirrorSpecFlag.SaveRecallType = FactoryRegisteredSaveType.Setup;
            }
            #endregion MirrorSpectrumFlag

            #region Clock Rate Setup
            m_ClockRate.Key = "ClockRate";
            // Clock rate is held in Hz with a range of 7314285 to 8939683 and a default of
            // 8126984; the RPG and step providers are given constant steps of 1.0 and 5.0.
            m_ClockRate.FormatString = "{0:A8} Hz";
            m_ClockRate.DisplayName = "Clock Rate";
            m_ClockRate.MinValue = 7314285.0;
            m_ClockRate.MaxValue = 8939683.0;
            m_ClockRate.DefaultValue = 8126984.0;
            m_ClockRate.Value = m_ClockRate.DefaultValue;
            m_ClockRate.RpgProvider = new ConstantStepProvider(1.0);
            m_ClockRate.StepProvider = new ConstantStepProvider(5.0);
            // This data is stored in the measurement setup state
            m_ClockRate.SaveRecallType = FactoryRegisteredSaveType.Setup;

            // Companion on/off state for the clock rate, bound to CLKRate:AUTO and defaulting to
            // true.
            m_ClockRateState.Key = "ClockRateeState";
            m_ClockRateState.DisplayName = "Clock Rate State";
            m_ClockRateState.DefaultValue = true;
            m_ClockRateState.Value = m_ClockRateState.DefaultValue;
            // This data is stored in the measurement setup state
            m_ClockRateState.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion

            #region NumDemodSymbols Setup
            m_NumDemodSymbols.Key = "NumDemodSymbols";
            m_NumDemodSymbols.DisplayName = "Demod Symbol Number";
            // Demod symbol count runs from 4 to 50, and its default sits at the minimum of 4.
            m_NumDemodSymbols.MinValue = 4;
            m_NumDemodSymbols.MaxValue = 50;
            m_NumDemodSymbols.DefaultValue = 4;
            m_NumDemodSymbols.Value = m_NumDemodSymbols.DefaultValue;
            m_NumDemodSymbols.RpgProvider = new ConstantStepProvider(1.0);
            m_NumDemodSymbols.StepProvider = new ConstantStepProvider(5.0);
            #endregion

            #region OutofBandFilteringFlag
            m_OutofBandFilteringFlag.Key = "OutofBandFilteringFlag";
            m_OutofBandFilteringFlag.DisplayName = "OutofBandFilteringFlag";
            m_OutofBandFilteringFlag.DefaultValue = false;
            m_OutofBandFilteringFlag.Value = m_OutofBandFilteringFlag.DefaultValue;
            // This data is stored in the measurement setup state
            m_OutofBandFilteringFlag.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion OutofBandFilteringFlag

            #region EqualizationFlag
            m_EqualizationFlag.Key = "BlindEqualizationFlag";
            m_EqualizationFlag.DisplayName = "BlindEqualizationFlag";
            m_EqualizationFlag.DefaultValue = false;
            m_EqualizationFlag.Value = m_EqualizationFlag.DefaultValue;
            // This data is stored in the measurement setup state
            m_EqualizationFlag.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion EqualizationFlag

            #region InfoBw
            // Only a lower limit of 1 MHz is set here; the default is 6e6 Hz, and Fixed(0)
            // accuracy is applied to it.
            m_InfoBw.Key = "SetupInfoBw";
            
            m_InfoBw.MinValue = 1000000;
            m_InfoBw.DefaultValue = 6e6;
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
            m_InfoBw.RpgTicksPerRevolution = 24;
            #endregion InfoBw

            #region FFTStart Pos
            m_FFTStartPos.Key = "FFTStartPos";
            // Nine start positions cover 0/8 through 8/8 in eighths, added in that order; the
            // default CP_4of8 is the fifth entry, the middle of the list.
            var list10 = new EnumMemberInfo[]
            {
                new EnumMemberInfo (FFTStartPosEnum.CP_0of8, "0/8 GI", "GI08", 0, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_1of8, "1/8 GI", "GI18", 1, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_2of8, "2/8 GI", "GI28", 2, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_3of8, "3/8 GI", "GI38", 3, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_4of8, "4/8 GI", "GI48", 4, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_5of8, "5/8 GI", "GI58", 5, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_6of8, "6/8 GI", "GI68", 6, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_7of8, "7/8 GI", "GI78", 7, true, true) {},
                new EnumMemberInfo (FFTStartPosEnum.CP_8of8, "8/8 GI", "GI88", 8, true, true) {},
            };
            
            foreach (var member in list10)
            {
                m_FFTStartPos.Members.Add(member);
            }

            m_FFTStartPos.DefaultValue = FFTStartPosEnum.CP_4of8;
            m_FFTStartPos.Value = m_FFTStartPos.DefaultValue;
            // This data is stored in the measurement setup state
            m_FFTStartPos.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion FFTStart Pos



            #region Normalized Data State
            // Value is set to the literal false, which equals the default just assigned.
            m_normalState.Key = "NormalizeState";
            m_normalState.DefaultValue = false;
            m_normalState.Value = false;
            #endregion Normalized Data State

            #region Normalized Reference Level
            m_normRefLvl.Key = "NormalizeRefLevel";
            m_normRefLvl.DisplayName = "Normalized Ref Level";
            m_normRefLvl.DefaultValue = 0.0;
            m_normRefLvl.Value = 0.0;
            m_normRefLvl.Accuracy = AccuracyFactory.Fixed(2);
            // Limits are symmetric at ±327.6, and the "{0:F2} dB" format prints two decimals, so a
            // value of 3.5 is shown as "3.50 dB".
            m_normRefLvl.MinValue = -327.6;
            m_normRefLvl.MaxValue = 327.6;
            m_normRefLvl.FormatString = "{0:F2} dB";
            m_normRefLvl.StepProvider = new LinearSequenceProvider(10);
            m_normRefLvl.RpgProvider = new LinearSequenceProvider(0.1);
            m_normRefLvl.RpgTicksPerRevolution = 24;
            #endregion Normalized Reference Level

            #region Normalized Reference Position
            m_normRefPos.Key = "NormalizeRefPosition";
            m_normRefPos.DisplayName = "Normalized Ref Posn";
            // Position is an integer from 0 to 10, and the default of 10 is at the top of the
            // range.
            m_normRefPos.DefaultValue = 10;
            m_normRefPos.Value = 10;
            m_normRefPos.MinValue = 0;
            m_normRefPos.MaxValue = 10;
            m_normRefPos.StepProvider = new LinearSequenceProvider(1);
            m_normRefPos.RpgProvider = new LinearSequenceProvider(1);
            #endregion Normalized Reference Position

            #region Ref Trace Display On/Off
            m_refTraceDisplay.Key = "RefTraceDisplay";
            // Only the key and default are set for the reference-trace display flag; it is bound
            // to a TRACe<> command in SetScpis.
            m_refTraceDisplay.DefaultValue = false;
            #endregion Ref Trace Display

            #region Store Ref Trace
            m_storeRefTrace.CustomerVisible = true;
            m_storeRefTrace.DisabledErrorMessage = "";
            m_storeRefTrace.IsArray = false;
            m_storeRefTrace.MethodParameters = null;
            m_storeRefTrace.ScpiParameters = null;
            // Store action with no method or SCPI parameters; running it calls the measurement's
            // DoCopyTrace.
            m_storeRefTrace.CallbackDelegate = new System.Action(m_meas.DoCopyTrace);
            #endregion Store Ref Trace

            #region Ref Trace Exist
            // Holds whether a reference trace exists; it starts false and is given no SCPI command
            // here.
            m_refTraceExistFlag.Key = "RefTraceExistFlag";
            m_refTraceExistFlag.DefaultValue = false;
            m_refTraceExistFlag.Value = false;
            #endregion Ref Trace Exist

            #region Adjust Amptd Y Axis when normalized on or normalized reference off
            m_adjustAmptdYAxisFlag.Key = "AdjustNormalizeAmptdYAxisFlag";
            // Enum flag starting at Off, paired with the register value below that starts at 0.0.
            m_adjustAmptdYAxisFlag.DefaultValue = AdjustNormalizeYRefValueEnum.Off;
            m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.Off;
            #endregion

            #region Modify or normalize reference Value
            m_yRefValueReg.Key = "NormalizeYRefValueReg";
            m_yRefValueReg.DefaultValue = 0.0;
            m_yRefValueReg.Value = 0.0;
            #endregion

            #region IF Gain Setup
            // Two IF gain settings, an auto state that defaults to true and a gain state that
            // defaults to false, each bound to its own command.
            m_IfGainAutoMan.Key = "IFGainAuto";
            m_IfGainAutoMan.DefaultValue = true;
            m_IfGainAutoMan.Value = m_IfGainAutoMan.DefaultValue;
            // This data is stored in the measurement setup state
            m_IfGainAutoMan.SaveRecallType = FactoryRegisteredSaveType.Setup;

            m_IfGainOnOff.Key = "IFGain";
            m_IfGainOnOff.DefaultValue = false;
            m_IfGainOnOff.Value = m_IfGainOnOff.DefaultValue;
            // This data is stored in the measurement setup state
            m_IfGainOnOff.SaveRecallType = FactoryRegisteredSaveType.Setup;
            #endregion

            #region Phase Noise Optimization
            {
                ILoMapping loMapping = platformdb["LOMapping"] as ILoMapping;
                m_PhNoiseOpt.Key = "Phase Noise Opt";
                // Upper limit depends on the LO mapping: 5 when spur avoidance is reported,
                // otherwise 3, so the range is 1 to 5 or 1 to 3.
                m_PhNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
                m_PhNoiseOpt.MinValue = 1;
                m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue(2);
                // Value starts at DefaultValue, which comes from the LO mapping rule with 2
                // passed in, so construction and preset give the same setting.
                m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;
            }
            #endregion Phase Noise Optimization
        }

        /// <summary>
        /// Binds parameters to SCPI paths in which bracketed nodes such as [:SENSe] follow the SCPI
        /// convention for optional nodes.
        /// </summary>
        void SetScpis()
        {
            SetScpiCommand(m_needSaveRawData, ":DIAGnostic:EVM:SDATa:STATe");

            SetScpiCommand(m_MERDiffLimit, ":DIAGnostic:EVM:MERDiff");

            // Immediate actions are registered through the measurement's ScpiExtender rather than
            // SetScpiCommand.
            m_meas.ScpiExtender.SetImmediateActionCommand(m_AutoDetect, "[:SENSe]:EVM:DETect:IMMediate");

            SetScpiCommand(m_TMCCState, "[:SENSe]:EVM:DECoding:STATe");

            SetScpiCommand(m_MirrorSpecFlag, "[:SENSe]:EVM:SPECtrum");

            SetScpiCommand(m_ClockRate, "[:SENSe]:EVM:CLKRate");

            SetScpiCommand(m_ClockRateState, "[:SENSe]:EVM:CLKRate:AUTO");

            SetScpiCommand(m_NumDemodSymbols, "[:SENSe]:EVM:DSYMbols");

            SetScpiCommand(m_OutofBandFilteringFlag, "[:SENSe]:EVM:OBFiltering");            

            SetScpiCommand(m_EqualizationFlag, "[:SENSe]:EVM:EQUalization:STATe");

            SetScpiCommand(m_FFTStartPos, "[:SENSe]:EVM:FFTStart");

            // Phase-noise optimization gets its command only when it is available or available for
            // upgrade; otherwise it has no SCPI binding.
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable 
                || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {              
                SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:EVM:FREQuency:SYNThesis[:STATe]");
            }          

            SetScpiCommand(m_normalState, ":CALCulate:EVM:NTData[:STATe]");

            // Both normalization commands share this prefix, giving for example
            // ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:NRLevel".
            string parent = ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]";
            SetScpiCommand(m_normRefLvl, parent + ":NRLevel");
            SetScpiCommand(m_normRefPos, parent + ":NRPosition");

            // The reference-trace display flag and the store action both use command paths that
            // begin with the TRACe<> node.
            SetScpiCommand(m_refTraceDisplay, ":TRACe<>:EVM:RTRace:DISPlay");
            m_meas.ScpiExtender.SetImmediateActionCommand(m_storeRefTrace, "TRACe<>:EVM:RTRace:STORe[:IMMediate]");

            SetScpiCommand(m_IfGainAutoMan, "[:SENSe]:EVM:IF:GAIN:AUTO[:STATe]");
            SetScpiCommand(m_IfGainOnOff, "[:SENSe]:EVM:IF:GAIN[:STATe]");
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Owning measurement, supplying the action callbacks and the ScpiExtender used during
        /// construction.
        /// </summary>
        ISDBTEvmMeasurement m_meas;
        /// <summary>
        /// Every parameter is created at declaration, so InitializeDataObjects can set properties
        /// on it straight away.
        /// </summary>
        IBooleanParameter m_needSaveRawData = new BooleanParameter();
        IDoubleParameter m_MERDiffLimit = new DoubleParameter();

        IBooleanParameter m_DecodingStateAutoStart = new BooleanParameter();
        IBooleanParameter m_TMCCState = new BooleanParameter();
        /// <summary>
        /// This initial instance is replaced in InitializeDataObjects by one that carries the
        /// callback.
        /// </summary>
        ImmediateAction m_AutoDetect = new ImmediateAction();
        IBooleanParameter m_AutoDetectFlag = new BooleanParameter();

        IEnumParameter m_EVMRef = new EnumParameter<EVMRefEnum>();
        IEnumParameter m_MirrorSpecFlag = new EnumParameter<SpectrumEnum>();

        IFrequencyParameter m_ClockRate = new FrequencyParameter();
        IBooleanParameter m_ClockRateState = new BooleanParameter();

        IIntParameter m_NumDemodSymbols = new IntParameter();
        IBooleanParameter m_OutofBandFilteringFlag = new BooleanParameter();
        IBooleanParameter m_EqualizationFlag = new BooleanParameter();
        IFrequencyParameter m_InfoBw = new FrequencyParameter();
        IEnumParameter m_FFTStartPos = new EnumParameter<FFTStartPosEnum>();


        IBooleanParameter m_normalState = new BooleanParameter();
        IRelativeAmplitudeParameter m_normRefLvl = new RelativeAmplitudeParameter();
        IIntParameter m_normRefPos = new IntParameter();
        IBooleanParameter m_refTraceDisplay = new BooleanParameter();
        ImmediateAction m_storeRefTrace = new ImmediateAction();
        IBooleanParameter m_refTraceExistFlag = new BooleanParameter();
        IEnumParameter m_adjustAmptdYAxisFlag = new EnumParameter<AdjustNormalizeYRefValueEnum>();
        IDoubleParameter m_yRefValueReg = new DoubleParameter();

        IBooleanParameter m_IfGainAutoMan = new BooleanParameter();
        IBooleanParameter m_IfGainOnOff = new BooleanParameter();
        /// <summary>
        /// Integer range is set at construction from the LO mapping, with either 5 or 3 as its
        /// maximum.
        /// </summary>
        IIntParameter m_PhNoiseOpt = new IntParameter();

        #endregion
    }
}

/*
 * Builds and exposes the setup parameters of an OFDM broadcast demodulation measurement: guard
 * interval, FFT size, hierarchical alpha, HP/LP code rates, BER counting, clock rate, MER
 * monitoring, IF gain and normalized-trace display. The constructor first stores the owning
 * measurement. InitializeDataObjects then gives each parameter object its key, enum members,
 * limits, default, current value, step sizes and save/recall class, and points the immediate
 * actions at methods on the measurement. SetScpis then binds those same objects to SCPI paths
 * through the measurement's extender, adding RADio:STANdard aliases for the standard-defining
 * settings. The order matters because InitializeDataObjects replaces two action instances, and
 * SetScpis must register the replacements that carry the callbacks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;

using BriroDor.InstInterfaces;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api;


namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    // Controls for Measurement Setup Display
    [DesignerCategory("")]
    public class MeasSetupStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Owning measurement. InitializeDataObjects builds action callbacks from its methods, and
        /// SetScpis registers commands through its ScpiExtender, so it has to be assigned before
        /// either of them runs.
        /// </summary>
        private EVMDigitalVideoMeasurement m_meas;

        // Data Objects
        private ImmediateAction m_AutoTune = new ImmediateAction();
        private IBooleanParameter m_AutoTuneFlag = new BooleanParameter();

        /// <summary>
        /// The enum parameters get their members only in InitializeDataObjects, so their member
        /// lists are empty until that method has run.
        /// </summary>
        private IEnumParameter m_GuardInterval = new EnumParameter<enumGaurdInterval>(false, null);
        private IEnumParameter m_FFTSize = new EnumParameter<enumFFTSize>(false, null);
        private IBooleanParameter m_Transmission = new BooleanParameter();
        private IEnumParameter m_ModFormat = new EnumParameter<enumModFormat>(false, null);
        private IEnumParameter m_Alpha = new EnumParameter<enumAlpha>(false, null);

        private IBooleanParameter m_TPSAutoDetectorState = new BooleanParameter();
        private IBooleanParameter m_DecodingStateAutoStart = new BooleanParameter();

        private IEnumParameter m_InnerInterleaver = new EnumParameter<enumInnerInterleaver>(false, null);
        private IEnumParameter m_HPCodeRate = new EnumParameter<enumCodeRate>(false, null);
        private IEnumParameter m_LPCodeRate = new EnumParameter<enumCodeRate>(false, null);

        private IEnumParameter m_BERCountType = new EnumParameter<enumBERCountType>(false, null);
        /// <summary>
        /// A double rather than an int, because InitializeDataObjects allows counts up to 1e25
        /// bits, far above int.MaxValue (about 2.1e9).
        /// </summary>
        private IDoubleParameter m_BERBitCount = new DoubleParameter();

        private IEnumParameter m_payloadType = new EnumParameter<enumPayload>(false, null);
        private IEnumParameter m_EVMRef = new EnumParameter<enumEVMRef>(false, null);
        private IEnumParameter m_IQMismatchEstType = new EnumParameter<enumIQMismatchEstType>(false, null);
        private IEnumParameter m_DVBMirrorSpecFlag = new EnumParameter<enumSpectrum>(false, null);
        private IBooleanParameter m_EqualizationFlag = new BooleanParameter();

        /// <summary>
        /// Clock rate in Hz. InitializeDataObjects limits it to 8e6 through 11e6, from Math.Floor
        /// of one constant and Math.Ceiling of fmax.
        /// </summary>
        private IFrequencyParameter m_SampleRate = new FrequencyParameter();
        /// <summary>
        /// Companion switch for m_SampleRate. It is bound to the CLKRate:AUTO path and starts true.
        /// </summary>
        private IBooleanParameter m_SampleRateState = new BooleanParameter();
        private IFrequencyParameter m_UserDefineBW = new FrequencyParameter();

        // Demod number should be at least 4
        private IIntParameter m_NumDemodSymbols = new IntParameter();

        // Out of band filter; POR, False
        private IBooleanParameter m_OutofBandFilteringFlag = new BooleanParameter();

        // FFT Start Point
        private IEnumParameter m_FFTStartPos = new EnumParameter<FFTStartPosEnum>(false, null);

        // Phase Noise Optimization
        private IIntParameter m_PhNoiseOpt = new IntParameter();

        //MER vs time
        private IBooleanParameter m_MERMonitorAutoStart = new BooleanParameter();
        /// <summary>
        /// The MER-monitor objects begin here. The failed-point, total-point and total-time objects
        /// after m_MERvsTimeInterval are display values that InitializeDataObjects sets to
        /// SaveRecallType.None.
        /// </summary>
        private IBooleanParameter m_MERvsTimeState = new BooleanParameter();
        private IDoubleParameter m_MERMonitorTime = new DoubleParameter();
        private IIntParameter m_MERvsTimePointNumSetup = new IntParameter();
        private IDoubleParameter m_MERvsTimeLimit = new DoubleParameter();
        private IBooleanParameter m_MERLimitLineState = new BooleanParameter();
        private IIntParameter m_MaxRawDataFileNum = new IntParameter();
        private ImmediateAction m_DeleteAllRawDataFile = new ImmediateAction();
        private IBooleanParameter m_DeleteAllRawDataFileFlag = new BooleanParameter();
        private IBooleanParameter m_MEROverflowFlag = new BooleanParameter();
        private IIntParameter m_MERvsTimeInterval = new IntParameter();
        private IIntParameter MERTotalNum = new IntParameter();
        private IIntParameter m_MERFailedPoints = new IntParameter();
        private IIntParameter m_MERTotalPoints = new IntParameter();
        /// <summary>
        /// Elapsed monitor time split across four doubles, one for each unit suffix d, h, m and s.
        /// Each uses F0, so only whole numbers are shown.
        /// </summary>
        private IDoubleParameter m_MERTotalTime_D = new DoubleParameter();
        private IDoubleParameter m_MERTotalTime_H = new DoubleParameter();
        private IDoubleParameter m_MERTotalTime_M = new DoubleParameter();
        private IDoubleParameter m_MERTotalTime_S = new DoubleParameter();

        // Gain
        private IBooleanParameter m_IfGainAutoMan = new BooleanParameter();
        private IBooleanParameter m_IfGainOnOff = new BooleanParameter();

        private IBooleanParameter m_normalState = new BooleanParameter();
        /// <summary>
        /// Relative level limited to ±327.6 and held to two decimals by its accuracy setting.
        /// </summary>
        private IRelativeAmplitudeParameter m_normRefLvl = new RelativeAmplitudeParameter();
        private IIntParameter m_normRefPos = new IntParameter();
        private IBooleanParameter m_refTraceDisplay = new BooleanParameter();
        /// <summary>
        /// Unlike m_AutoTune and m_DeleteAllRawDataFile, this action keeps its field-initializer
        /// instance. InitializeDataObjects only sets its properties and callback.
        /// </summary>
        private ImmediateAction m_storeRefTrace = new ImmediateAction();
        private IBooleanParameter m_refTraceExistFlag = new BooleanParameter();

        // adjust amptd Y Axis
        private IEnumParameter m_adjustAmptdYAxisFlag = new EnumParameter<AdjustNormalizeYRefValueEnum>(false, null);
        private IDoubleParameter m_yRefValueReg = new DoubleParameter();
        
        /// <summary>
        /// Limited to 0..3. That gives four index values, the same as the minimum demod symbol
        /// count of 4.
        /// </summary>
        private IIntParameter m_AnalysisSymIndex = new IntParameter();

         // Demod bandwidth for Info BW and NDSubc
        private IFrequencyParameter m_InfoBw = new FrequencyParameter();

        // Factory
        public MeasSetupStateFactory(EVMDigitalVideoMeasurement meas, IDataDictionary data)
            : base("MeasSetup")
        {
            // Must come first: InitializeDataObjects dereferences m_meas to build the AutoTune,
            // DeleteRawDataFile and DoCopyTrace delegates.
            m_meas = meas;

            // Configuration runs before SCPI binding. SetScpis would otherwise register the
            // m_AutoTune and m_DeleteAllRawDataFile instances that this call replaces, and those
            // registrations would have no callback.
            InitializeDataObjects(data);
            SetScpis();
        }

        /// <summary>
        /// Configures the data objects in place and wires the action callbacks. It also reads the
        /// LO mapping from the platform database to set the phase noise optimization limits and
        /// default. It does not register any SCPI paths.
        /// </summary>
        private void InitializeDataObjects(IDataDictionary data)
        {
            // Get the Hashtable out of the data dictionary.
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            // Shared upper frequency bound before scaling to Hz. Math.Ceiling(10.057142857142857)
            // is 11, so the maximum for both m_SampleRate and m_UserDefineBW comes out as 11e6.
            double fmax = 10.057142857142857;
            // Replaces the instance created by the field initializer. Any registration made before
            // this line would point at the old object, which has no callback.
            m_AutoTune = new ImmediateAction();
            m_AutoTune.CallbackDelegate = new Action(m_meas.AutoTune);
            m_AutoTuneFlag.Key = "AutoTuneFlag";
            m_AutoTuneFlag.DisplayName = "m_AutoTuneFlag";
            m_AutoTuneFlag.DefaultValue = (bool)false;
            // The current value starts at the default. Most parameters below follow the same
            // pattern, so a fresh factory matches a preset.
            m_AutoTuneFlag.Value = m_AutoTuneFlag.DefaultValue;

            m_GuardInterval.Key = "Guard Interval";
            // Each member pairs an enum value with a display label, a mixed-case token such as
            // R1BY4, and an index that runs 0, 1, 2, 3 in list order.
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_4, "1/4", "R1BY4", 0, true, true));
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_8, "1/8", "R1BY8", 1, true, true));
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_16, "1/16", "R1BY16", 2, true, true));
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_32, "1/32", "R1BY32", 3, true, true));
            // GI_4 (index 0) is the preset. The other three ratios stay selectable.
            m_GuardInterval.DefaultValue = enumGaurdInterval.GI_4;
            m_GuardInterval.Value = m_GuardInterval.DefaultValue;
            m_GuardInterval.SaveRecallType = SaveRecallType.State;

            m_FFTSize.Key = "FFT Size";
            // Three sizes, indexed 0 to 2. The default is the first, 2K.
            m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num2k, "2K", "N2K", 0, true, true));
            m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num4k, "4K", "N4K", 1, true, true));
            m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num8k, "8K", "N8K", 2, true, true));
            m_FFTSize.DefaultValue = enumFFTSize.car_num2k;
            m_FFTSize.Value = m_FFTSize.DefaultValue;
            m_FFTSize.SaveRecallType = SaveRecallType.State;

            m_Transmission.Key = "Transmission";
            m_Transmission.DefaultValue = (bool)false;
            m_Transmission.Value = m_Transmission.DefaultValue;
            m_Transmission.SaveRecallType = SaveRecallType.State;

            m_ModFormat.Key = "Mod Format";
            m_ModFormat.Members.Add(new EnumMemberInfo(enumModFormat.QPSK, "QPSK", "QPSK", 0, true, true));
            m_ModFormat.Members.Add(new EnumMemberInfo(enumModFormat.QAM16, "16QAM", "QAM16", 1, true, true));
            m_ModFormat.Members.Add(new EnumMemberInfo(enumModFormat.QAM64, "64QAM", "QAM64", 2, true, true));
            m_ModFormat.DefaultValue = enumModFormat.QPSK;
            m_ModFormat.Value = m_ModFormat.DefaultValue;
            m_ModFormat.SaveRecallType = SaveRecallType.State;

            m_Alpha.Key = "Alpha";
            // Alpha members 1, 2 and 4 take indexes 0 to 2. The default is Alpha_1.
            m_Alpha.Members.Add(new EnumMemberInfo(enumAlpha.Alpha_1, "1", "ONE", 0, true, true));
            m_Alpha.Members.Add(new EnumMemberInfo(enumAlpha.Alpha_2, "2", "TWO", 1, true, true));
            m_Alpha.Members.Add(new EnumMemberInfo(enumAlpha.Alpha_4, "4", "FOUR", 2, true, true));
            m_Alpha.DefaultValue = enumAlpha.Alpha_1;
            m_Alpha.Value = m_Alpha.DefaultValue;
            m_Alpha.SaveRecallType = SaveRecallType.State;

            m_TPSAutoDetectorState.Key = "TPSAutoDetectorState";
            m_TPSAutoDetectorState.DisplayName = "TPSAutoDetectorState";
            m_TPSAutoDetectorState.DefaultValue = (bool)false;
            m_TPSAutoDetectorState.Value = m_TPSAutoDetectorState.DefaultValue;
            m_TPSAutoDetectorState.SaveRecallType = SaveRecallType.State;

            m_DecodingStateAutoStart.Key = "DecodingStateAutoStart";
            m_DecodingStateAutoStart.DisplayName = "DecodingStateAutoStart";
            m_DecodingStateAutoStart.DefaultValue = (bool)false;
            m_DecodingStateAutoStart.Value = m_DecodingStateAutoStart.DefaultValue;
            m_DecodingStateAutoStart.SaveRecallType = SaveRecallType.State;

            m_InnerInterleaver.Key = "InnerInterlvType";
            // The capitals in NATive and IDEPth mark the accepted SCPI short forms NAT and IDEP,
            // under the standard mixed-case convention.
            m_InnerInterleaver.Members.Add(new EnumMemberInfo(enumInnerInterleaver.Native, "Native", "NATive", 0, true, true));
            m_InnerInterleaver.Members.Add(new EnumMemberInfo(enumInnerInterleaver.InDepth, "In-depth", "IDEPth", 1, true, true));
            m_InnerInterleaver.DefaultValue = enumInnerInterleaver.Native;
            m_InnerInterleaver.Value = m_InnerInterleaver.DefaultValue;
            m_InnerInterleaver.SaveRecallType = SaveRecallType.State;

            m_HPCodeRate.Key = "HPCodeRate";
            // Five rates indexed 0 to 4. The LP list below repeats these members exactly, so both
            // streams accept the same tokens.
            m_HPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_1of2, "1/2", "R1BY2", 0, true, true));
            m_HPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_2of3, "2/3", "R2BY3", 1, true, true));
            m_HPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_3of4, "3/4", "R3BY4", 2, true, true));
            m_HPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_5of6, "5/6", "R5BY6", 3, true, true));
            m_HPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_7of8, "7/8", "R7BY8", 4, true, true));
            m_HPCodeRate.DefaultValue = enumCodeRate.CR_1of2;
            m_HPCodeRate.Value = m_HPCodeRate.DefaultValue;
            m_HPCodeRate.SaveRecallType = SaveRecallType.State;

            m_LPCodeRate.Key = "LPCodeRate";
            m_LPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_1of2, "1/2", "R1BY2", 0, true, true));
            m_LPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_2of3, "2/3", "R2BY3", 1, true, true));
            m_LPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_3of4, "3/4", "R3BY4", 2, true, true));
            m_LPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_5of6, "5/6", "R5BY6", 3, true, true));
            m_LPCodeRate.Members.Add(new EnumMemberInfo(enumCodeRate.CR_7of8, "7/8", "R7BY8", 4, true, true));
            m_LPCodeRate.DefaultValue = enumCodeRate.CR_1of2;
            m_LPCodeRate.Value = m_LPCodeRate.DefaultValue;
            m_LPCodeRate.SaveRecallType = SaveRecallType.State;

            m_BERCountType.Key = "BERCountType";
            // Four counting points, HP or LP, before Viterbi or before RS. They are indexed 0 to
            // 3, and HBViterbi is the default.
            m_BERCountType.Members.Add(new EnumMemberInfo(enumBERCountType.HBViterbi, "HP Before Viterbi", "HBViterbi", 0, true, true));
            m_BERCountType.Members.Add(new EnumMemberInfo(enumBERCountType.HBRS, "HP Before RS", "HBRS", 1, true, true));
            m_BERCountType.Members.Add(new EnumMemberInfo(enumBERCountType.LBViterbi, "LP Before Viterbi", "LBViterbi", 2, true, true));
            m_BERCountType.Members.Add(new EnumMemberInfo(enumBERCountType.LBRS, "LP Before RS", "LBRS", 3, true, true));
            m_BERCountType.DefaultValue = enumBERCountType.HBViterbi;
            m_BERCountType.Value = m_BERCountType.DefaultValue;
            m_BERCountType.SaveRecallType = SaveRecallType.State;

            m_BERBitCount.Key = "BERBitCount";
            m_BERBitCount.DisplayName = "BER Bit Count";
            // The count ranges from 1 to 1e25 with a default of 1e8. With format E4, the default
            // displays as 1.0000E+008 before the bits suffix.
            m_BERBitCount.MinValue = 1;
            m_BERBitCount.MaxValue = 1e25;
            m_BERBitCount.DefaultValue = 1e8;
            m_BERBitCount.Value = m_BERBitCount.DefaultValue;
            // The Rpg increment (1000) is finer than the step increment (100000). Both are far
            // smaller than the range, so they are useful mainly near the low end.
            m_BERBitCount.RpgProvider = new ConstantStepProvider(1000);
            m_BERBitCount.StepProvider = new ConstantStepProvider(100000);
            m_BERBitCount.FormatString = "{0:E4}";
            m_BERBitCount.FormattedValueSuffix = "bits";

            m_payloadType.Key = "PayloadType";
            m_payloadType.Members.Add(new EnumMemberInfo(enumPayload.DATA, "Data", "DATA", 0, true, true));
            m_payloadType.Members.Add(new EnumMemberInfo(enumPayload.NULL, "Null", "NULL", 1, true, true));
            m_payloadType.DefaultValue = enumPayload.DATA;
            m_payloadType.Value = m_payloadType.DefaultValue;
            m_payloadType.SaveRecallType = SaveRecallType.State;

            m_EVMRef.Key = "EVMRef";
            m_EVMRef.Members.Add(new EnumMemberInfo(enumEVMRef.RMS, "RMS", "RMS", 0, true, true));
            m_EVMRef.Members.Add(new EnumMemberInfo(enumEVMRef.MAX, "Max", "MAXimum", 1, true, true));
            // The default is MAX (index 1), not the first-listed RMS.
            m_EVMRef.DefaultValue = enumEVMRef.MAX;
            m_EVMRef.Value = m_EVMRef.DefaultValue;
            m_EVMRef.SaveRecallType = SaveRecallType.State;

            m_IQMismatchEstType.Key = "IQMismatchEstType";
            m_IQMismatchEstType.Members.Add(new EnumMemberInfo(enumIQMismatchEstType.STD, "STD", "STD", 0, true, true));
            m_IQMismatchEstType.Members.Add(new EnumMemberInfo(enumIQMismatchEstType.FAST, "Fast", "FAST", 1, true, true));
            // The default is FAST (index 1), not the first-listed STD.
            m_IQMismatchEstType.DefaultValue = enumIQMismatchEstType.FAST;
            m_IQMismatchEstType.Value = m_IQMismatchEstType.DefaultValue;
            m_IQMismatchEstType.SaveRecallType = SaveRecallType.State;

            m_DVBMirrorSpecFlag.Key = "DVBMirrorSpecFlag";
            m_DVBMirrorSpecFlag.Members.Add(new EnumMemberInfo(enumSpectrum.Normal, "Normal", "NORMal", 0, true, true));
            // Normal is index 0 and the default. Invert is the alternative, bound later to the
            // SPECtrum path.
            m_DVBMirrorSpecFlag.Members.Add(new EnumMemberInfo(enumSpectrum.Invert, "Invert", "INVert", 1, true, true));
            m_DVBMirrorSpecFlag.DefaultValue = enumSpectrum.Normal;
            m_DVBMirrorSpecFlag.Value = m_DVBMirrorSpecFlag.DefaultValue;
            m_DVBMirrorSpecFlag.SaveRecallType = SaveRecallType.State;

            m_EqualizationFlag.Key = "BlindEqualizationFlag";
            m_EqualizationFlag.DisplayName = "BlindEqualizationFlag";
            m_EqualizationFlag.DefaultValue = (bool)false;
            m_EqualizationFlag.Value = m_EqualizationFlag.DefaultValue;
            m_EqualizationFlag.SaveRecallType = SaveRecallType.State;

            m_SampleRate.Key = "SampleRate";
            m_SampleRate.FormatString = "{0:A7} Hz";
            m_SampleRate.DisplayName = "Clock Rate";
            // Math.Floor(8.228571428571428) is 8, so the minimum is 8e6. Paired with the 11e6
            // maximum, the default 9.142857142857144e6 lies inside the range.
            m_SampleRate.MinValue = Math.Floor(8.228571428571428) * 1e6;
            m_SampleRate.MaxValue = Math.Ceiling(fmax) * 1e6;
            m_SampleRate.DefaultValue = 9.142857142857144e6;
            m_SampleRate.Value = m_SampleRate.DefaultValue;
            // Increments of 1 Hz and 5 Hz are tiny relative to the 3 MHz span, so values are
            // adjusted at fine resolution.
            m_SampleRate.RpgProvider = new ConstantStepProvider(1);
            m_SampleRate.StepProvider = new ConstantStepProvider(5);
            m_SampleRate.SaveRecallType = SaveRecallType.State;

            m_SampleRateState.Key = "SampleRateState";
            m_SampleRateState.DisplayName = "Clock Rate State";
            m_SampleRateState.DefaultValue = (bool)true;
            m_SampleRateState.Value = m_SampleRateState.DefaultValue;
            m_SampleRateState.SaveRecallType = SaveRecallType.State;

            m_UserDefineBW.Key = "UserDefineBW";
            // Allowed from 0 to 11e6 (the same ceiling as the clock rate), with 0 as the default.
            m_UserDefineBW.MinValue = 0;
            m_UserDefineBW.MaxValue = Math.Ceiling(fmax) * 1e6;
            m_UserDefineBW.DefaultValue = 0;
            m_UserDefineBW.SaveRecallType = SaveRecallType.State;

            m_NumDemodSymbols.Key = "NumDemodSymbols";
            m_NumDemodSymbols.DisplayName = "Demod Symbol Number";
            m_NumDemodSymbols.MinValue = 4;
            m_NumDemodSymbols.MaxValue = 50;
            // The default sits at the lower limit of 4 inside 4..50, so the parameter starts at
            // its minimum.
            m_NumDemodSymbols.DefaultValue = 4;
            m_NumDemodSymbols.Value = m_NumDemodSymbols.DefaultValue;
            m_NumDemodSymbols.RpgProvider = new ConstantStepProvider(1);
            m_NumDemodSymbols.StepProvider = new ConstantStepProvider(5); ;

            m_OutofBandFilteringFlag.Key = "OutofBandFilteringFlag";
            m_OutofBandFilteringFlag.DisplayName = "OutofBandFilteringFlag";
            m_OutofBandFilteringFlag.DefaultValue = (bool)false;
            m_OutofBandFilteringFlag.Value = m_OutofBandFilteringFlag.DefaultValue;
            m_OutofBandFilteringFlag.SaveRecallType = SaveRecallType.State;

            m_FFTStartPos.Key = "FFTStartPos";
            // Nine start points from 0/8 to 8/8 of the guard interval, indexed 0 to 8. The
            // default, CP_4of8 (index 4), is the middle one.
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_0of8, "0/8 GI", "GI08", 0, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_1of8, "1/8 GI", "GI18", 1, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_2of8, "2/8 GI", "GI28", 2, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_3of8, "3/8 GI", "GI38", 3, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_4of8, "4/8 GI", "GI48", 4, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_5of8, "5/8 GI", "GI58", 5, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_6of8, "6/8 GI", "GI68", 6, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_7of8, "7/8 GI", "GI78", 7, true, true));
            m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_8of8, "8/8 GI", "GI88", 8, true, true));
            m_FFTStartPos.DefaultValue = FFTStartPosEnum.CP_4of8;
            m_FFTStartPos.Value = m_FFTStartPos.DefaultValue;
            m_FFTStartPos.SaveRecallType = SaveRecallType.State;

            // This requires the platform database to hold an ILoMapping under the LOMapping key.
            // Otherwise the as-cast yields null and the next line throws.
            ILoMapping loMapping = platformDatabase["LOMapping"] as ILoMapping;
            m_PhNoiseOpt.Key = "Phase Noise Opt";
            // The range is 1 to 5 when the LO mapping reports spur avoidance, and 1 to 3 when it
            // does not.
            m_PhNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
            m_PhNoiseOpt.MinValue = 1;
            // The default is taken from the LO mapping's auto rule, so it can differ between
            // instruments. The current value starts at that default, as a preset leaves it.
            m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue((int)YesNoAuto_Values.Auto);
            m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;

            //MER vs time
            m_MERMonitorAutoStart.Key = "MERMonitorAutoStart";
            // The monitor starts with auto start off and MERvsTimeState off. Both are saved with
            // instrument state.
            m_MERMonitorAutoStart.DisplayName = "MERMonitorAutoStart";
            m_MERMonitorAutoStart.DefaultValue = (bool)false;
            m_MERMonitorAutoStart.Value = m_MERMonitorAutoStart.DefaultValue;
            m_MERMonitorAutoStart.SaveRecallType = SaveRecallType.State;

            m_MERvsTimeState.Key = "MERvsTimeState";
            m_MERvsTimeState.DisplayName = "MERvsTimeState";
            m_MERvsTimeState.DefaultValue = (bool)false;
            m_MERvsTimeState.Value = m_MERvsTimeState.DefaultValue;
            m_MERvsTimeState.SaveRecallType = SaveRecallType.State;

            m_MERMonitorTime.Key = "MERMonitorTime";
            m_MERMonitorTime.DisplayName = "Monitor Time";
            // Monitor time is in hours from 0.1 to 240, held to one decimal. With F1, the default
            // of 1 displays as 1.0.
            m_MERMonitorTime.DefaultValue = 1;
            m_MERMonitorTime.MinValue = 0.1;
            m_MERMonitorTime.MaxValue = 240;
            m_MERMonitorTime.Accuracy = AccuracyFactory.Fixed(1);
            // The Rpg increment is half an hour and the step increment is one hour.
            m_MERMonitorTime.RpgProvider = new ConstantStepProvider(.5);
            m_MERMonitorTime.StepProvider = new ConstantStepProvider(1);
            m_MERMonitorTime.FormatString = "{0:F1}";
            m_MERMonitorTime.FormattedValueSuffix = "hour";
            m_MERMonitorTime.SaveRecallType = SaveRecallType.State;

            m_MERvsTimePointNumSetup.Key = "MERvsTimePointNumSetup";
            m_MERvsTimePointNumSetup.DisplayName = "Total Points";
            // Point count from 10 to 20000, default 2000. The Rpg increment is 10 and the step
            // increment is 100.
            m_MERvsTimePointNumSetup.MinValue = 10;
            m_MERvsTimePointNumSetup.MaxValue = 20000;
            m_MERvsTimePointNumSetup.DefaultValue = 2000;
            m_MERvsTimePointNumSetup.Value = m_MERvsTimePointNumSetup.DefaultValue;
            m_MERvsTimePointNumSetup.RpgProvider = new ConstantStepProvider(10);
            m_MERvsTimePointNumSetup.StepProvider = new ConstantStepProvider(100);
            m_MERvsTimePointNumSetup.SaveRecallType = SaveRecallType.State;

            m_MERvsTimeLimit.Key = "MERvsTimeLimit";
            m_MERvsTimeLimit.DisplayName = "Limit Line";
            m_MERvsTimeLimit.MinValue = 0;
            m_MERvsTimeLimit.MaxValue = 60;
            // The limit defaults to 32 within 0..60 and shows with F1 as 32.0 before the dB
            // suffix.
            m_MERvsTimeLimit.DefaultValue = 32;
            m_MERvsTimeLimit.Value = m_MERvsTimeLimit.DefaultValue;
            m_MERvsTimeLimit.RpgProvider = new ConstantStepProvider(0.1);
            m_MERvsTimeLimit.StepProvider = new ConstantStepProvider(1);
            m_MERvsTimeLimit.FormatString = "{0:F1}";
            m_MERvsTimeLimit.Accuracy = AccuracyFactory.Fixed(1);
            m_MERvsTimeLimit.FormattedValueSuffix = "dB";
            m_MERvsTimeLimit.SaveRecallType = SaveRecallType.State;

            m_MERLimitLineState.Key = "MERLimitLineState";
            m_MERLimitLineState.DisplayName = "MERLimitLineState";
            // The limit line is shown by default.
            m_MERLimitLineState.DefaultValue = (bool)true;
            m_MERLimitLineState.Value = m_MERLimitLineState.DefaultValue;
            m_MERLimitLineState.SaveRecallType = SaveRecallType.State;

            m_MaxRawDataFileNum.Key = "MaxRawDataFileNum";
            m_MaxRawDataFileNum.MinValue = 0;
            m_MaxRawDataFileNum.MaxValue = 20;
            // The chained assignment sets the default to 5 first, then copies it into Value. The
            // allowed range is 0 to 20.
            m_MaxRawDataFileNum.Value = m_MaxRawDataFileNum.DefaultValue = 5;
            m_MaxRawDataFileNum.RpgProvider = new ConstantStepProvider(1);
            m_MaxRawDataFileNum.StepProvider = new ConstantStepProvider(1);
            m_MaxRawDataFileNum.SaveRecallType = SaveRecallType.State;

            // Re-created for the same reason as m_AutoTune. SetScpis registers this new instance.
            m_DeleteAllRawDataFile = new ImmediateAction();
            // The delete action runs the measurement's DeleteRawDataFile, bound later to
            // MERMonitor:FILes:DELete.
            m_DeleteAllRawDataFile.CallbackDelegate = new Action(m_meas.DeleteRawDataFile);

            m_DeleteAllRawDataFileFlag.Key = "DeleteAllRawDataFileFlag";
            m_DeleteAllRawDataFileFlag.DisplayName = "m_DeleteAllRawDataFileFlag";
            m_DeleteAllRawDataFileFlag.DefaultValue = (bool)false;
            m_DeleteAllRawDataFileFlag.Value = m_DeleteAllRawDataFileFlag.DefaultValue;

            m_MEROverflowFlag.Key = "MEROverflowFlag";
            m_MEROverflowFlag.DisplayName = "MEROverflowFlag";
            m_MEROverflowFlag.DefaultValue = (bool)false;
            m_MEROverflowFlag.Value = m_MEROverflowFlag.DefaultValue;
            m_MEROverflowFlag.SaveRecallType = SaveRecallType.State;

            m_MERvsTimeInterval.Key = "MERvsTimeInterval";
            m_MERvsTimeInterval.DisplayName = "Time Interval";
            // Interval in minutes from 1 to 120, default 10. No save/recall class is set here.
            m_MERvsTimeInterval.MinValue = 1;
            m_MERvsTimeInterval.MaxValue = 120;
            m_MERvsTimeInterval.DefaultValue = 10;
            m_MERvsTimeInterval.Value = m_MERvsTimeInterval.DefaultValue;
            m_MERvsTimeInterval.RpgProvider = new ConstantStepProvider(1);
            m_MERvsTimeInterval.StepProvider = new ConstantStepProvider(5);
            m_MERvsTimeInterval.FormattedValueSuffix = "min";

            MERTotalNum.Key = "MERTotalNum";
            MERTotalNum.MinValue = 0;
            // Accepts any non-negative int up to int.MaxValue. No default is given here.
            MERTotalNum.MaxValue = int.MaxValue;

            // {0:D} prints the integer without decimals or grouping, so 1234 shows as 1234.
            m_MERFailedPoints.FormatString = "{0:D}";
            m_MERFailedPoints.Key = "MERFailedPoints"; //no relation to scpi
            m_MERFailedPoints.SaveRecallType = SaveRecallType.None;

            m_MERTotalPoints.FormatString = "{0:D}";
            m_MERTotalPoints.Key = "MERTotalPoints";
            m_MERTotalPoints.SaveRecallType = SaveRecallType.None;

            // F0 rounds to a whole number, so 2.6 would display as 3.
            m_MERTotalTime_D.FormatString = "{0:F0}";
            m_MERTotalTime_D.Key = "MERTotalTime_D";
            m_MERTotalTime_D.FormattedValueSuffix = "d";
            m_MERTotalTime_D.SaveRecallType = SaveRecallType.None;

            m_MERTotalTime_H.FormatString = "{0:F0}";
            m_MERTotalTime_H.Key = "MERTotalTime_H";
            m_MERTotalTime_H.FormattedValueSuffix = "h";
            m_MERTotalTime_H.SaveRecallType = SaveRecallType.None;

            m_MERTotalTime_M.FormatString = "{0:F0}";
            m_MERTotalTime_M.Key = "MERTotalTime_M";
            m_MERTotalTime_M.FormattedValueSuffix = "m";
            m_MERTotalTime_M.SaveRecallType = SaveRecallType.None;

            m_MERTotalTime_S.FormatString = "{0:F0}";
            m_MERTotalTime_S.Key = "MERTotalTime_S";
            m_MERTotalTime_S.FormattedValueSuffix = "s";
            m_MERTotalTime_S.SaveRecallType = SaveRecallType.None;

            // Gain
            m_IfGainAutoMan.Key = "IFGainAuto";
            // IF gain starts in auto mode (true) with the manual on/off switch off (false). Both
            // are saved with state.
            m_IfGainAutoMan.DefaultValue = true;
            m_IfGainAutoMan.Value = m_IfGainAutoMan.DefaultValue;
            m_IfGainAutoMan.SaveRecallType = SaveRecallType.State;

            m_IfGainOnOff.Key = "IFGain";
            m_IfGainOnOff.DefaultValue = false;
            m_IfGainOnOff.Value = m_IfGainOnOff.DefaultValue;
            m_IfGainOnOff.SaveRecallType = SaveRecallType.State;

            m_normalState.Key = "NormalizeState";
            // The normalize state and the reference trace values below set no save/recall class in
            // this code.
            m_normalState.DefaultValue = false;
            m_normalState.Value = false;

            m_normRefLvl.Key = "NormalizeRefLevel";
            m_normRefLvl.DisplayName = "Normalized Ref Level";
            // The level starts at 0 inside ±327.6. F2 gives two decimals, so 0 shows as 0.00 dB.
            m_normRefLvl.DefaultValue = 0;
            m_normRefLvl.Value = 0;
            m_normRefLvl.Accuracy = AccuracyFactory.Fixed(2);
            m_normRefLvl.MinValue = -327.6;
            m_normRefLvl.MaxValue = 327.6;
            m_normRefLvl.FormatString = "{0:F2} dB";
            // The step increment (10) is coarse and the Rpg increment (0.1) is fine. The Rpg is
            // configured at 24 ticks per revolution.
            m_normRefLvl.StepProvider = new LinearSequenceProvider(10);
            m_normRefLvl.RpgProvider = new LinearSequenceProvider(0.1);
            m_normRefLvl.RpgTicksPerRevolution = 24;

            m_normRefPos.Key = "NormalizeRefPosition";
            m_normRefPos.DisplayName = "Normalized Ref Posn";
            // The position starts at the top of its 0..10 range and moves in single steps.
            m_normRefPos.DefaultValue = 10;
            m_normRefPos.Value = 10;
            m_normRefPos.MinValue = 0;
            m_normRefPos.MaxValue = 10;
            m_normRefPos.StepProvider = new LinearSequenceProvider(1);
            m_normRefPos.RpgProvider = new LinearSequenceProvider(1);

            m_refTraceDisplay.Key = "RefTraceDisplay";
            m_refTraceDisplay.DefaultValue = false;

            // Empty method and SCPI parameter lists make this a no-argument action. Its callback
            // copies the trace on the measurement.
            m_storeRefTrace.CustomerVisible = true;
            m_storeRefTrace.DisabledErrorMessage = "";
            m_storeRefTrace.IsArray = false;
            m_storeRefTrace.MethodParameters = null;
            m_storeRefTrace.ScpiParameters = null;
            m_storeRefTrace.CallbackDelegate = new Action(m_meas.DoCopyTrace);

            m_refTraceExistFlag.Key = "RefTraceExistFlag";
            // Starts false, as it does for a fresh factory.
            m_refTraceExistFlag.DefaultValue = false;
            m_refTraceExistFlag.Value = false;

            // adjust amptd Y Axis
            m_adjustAmptdYAxisFlag.Key = "AdjustNormalizeAmptdYAxisFlag";
            // Y-axis adjustment starts Off, and the stored Y reference value starts at 0.
            m_adjustAmptdYAxisFlag.DefaultValue = AdjustNormalizeYRefValueEnum.Off;
            m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.Off;

            m_yRefValueReg.Key = "NormalizeYRefValueReg";
            m_yRefValueReg.DefaultValue = 0;
            m_yRefValueReg.Value = 0;

            m_AnalysisSymIndex.Key = "AnalysisSymIndex";
            m_AnalysisSymIndex.DisplayName = "Analysis Symbol Index";
            m_AnalysisSymIndex.MinValue = 0;
            // Index range 0..3 with default 0, bound later to a DIAGnostic path.
            m_AnalysisSymIndex.MaxValue = 3;
            m_AnalysisSymIndex.DefaultValue = 0;
            m_AnalysisSymIndex.Value = m_AnalysisSymIndex.DefaultValue;


            // Demod bandwidth for Info BW and NDSubc
            m_InfoBw.Key = "SetupInfoBw";
            // Minimum 1e6 and default 8e6, held to whole Hz by Fixed(0). No maximum is set here.
            m_InfoBw.MinValue = 1e6;
            m_InfoBw.DefaultValue = 8e6;
            m_InfoBw.Value = m_InfoBw.DefaultValue;
            m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
            m_InfoBw.RpgTicksPerRevolution = 24;
        }

        /// <summary>
        /// Set the SCPIs using the extender.
        /// </summary>
        private void SetScpis()
        {
            // The same AutoTune instance is registered under two paths, DETect and
            // DETect:IMMediate. The bracketed [:SENSe] is an optional SCPI node, so :EVM:DETect is
            // also accepted.
            m_meas.ScpiExtender.SetImmediateActionCommand(m_AutoTune, "[:SENSe]:EVM:DETect");
            m_meas.ScpiExtender.SetImmediateActionCommand(m_AutoTune, "[:SENSe]:EVM:DETect:IMMediate");

            SetScpiCommand(m_GuardInterval, "[:SENSe]:EVM:GINTerval:RATio");
            SetScpiCommand(m_FFTSize, "[:SENSe]:EVM:NFFT");
            SetScpiCommand(m_Transmission, "[:SENSe]:EVM:HIERarchical[:STATe]");
            SetScpiCommand(m_ModFormat, "[:SENSe]:EVM:MODulation");
            SetScpiCommand(m_Alpha, "[:SENSe]:EVM:ALPHa");
            // The TPS auto-detect flag is exposed as DECoding:STATe.
            SetScpiCommand(m_TPSAutoDetectorState, "[:SENSe]:EVM:DECoding:STATe");

            SetScpiCommand(m_InnerInterleaver, "[:SENSe]:EVM:IINTerleaver");
            SetScpiCommand(m_HPCodeRate, "[:SENSe]:EVM:CRATe:HPRatio");
            SetScpiCommand(m_LPCodeRate, "[:SENSe]:EVM:CRATe:LPRatio");

            SetScpiCommand(m_BERCountType, "[:SENSe]:EVM:BERCount:TYPE");
            SetScpiCommand(m_BERBitCount, "[:SENSe]:EVM:BERCount:BITS");

            SetScpiCommand(m_payloadType, "[:SENSe]:EVM:PAYLoad");
            SetScpiCommand(m_EVMRef, "[:SENSe]:EVM:CMODe");
            SetScpiCommand(m_IQMismatchEstType, "[:SENSe]:EVM:IQMismatch");
            SetScpiCommand(m_DVBMirrorSpecFlag, "[:SENSe]:EVM:SPECtrum");
            SetScpiCommand(m_EqualizationFlag, "[:SENSe]:EVM:EQUalization:STATe");

            // The clock rate and its auto switch share the CLKRate node. AUTO is a child path of
            // CLKRate.
            SetScpiCommand(m_SampleRate, "[:SENSe]:EVM:CLKRate");
            SetScpiCommand(m_SampleRateState, "[:SENSe]:EVM:CLKRate:AUTO");

            // This path sits under the :SERVice root instead of [:SENSe].
            SetScpiCommand(m_UserDefineBW, ":SERVice:EVM:UDBW");

            SetScpiCommand(m_NumDemodSymbols, "[:SENSe]:EVM:DSYMbols");
            SetScpiCommand(m_OutofBandFilteringFlag, "[:SENSe]:EVM:OBFiltering");
            SetScpiCommand(m_FFTStartPos, "[:SENSe]:EVM:FFTStart");

            // The phase noise path is registered only when the LO utilities report the feature as
            // available or available for upgrade. Otherwise the parameter has no SCPI path.
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {
                SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:EVM:FREQuency:SYNThesis[:STATe]");
            }

            // Eight standard-defining settings get a second path under RADio:STANdard that drives
            // the same object as its EVM path.
            SetScpiCommandAlias(m_GuardInterval, "[:SENSe]:RADio:STANdard:GINTerval:RATio");
            SetScpiCommandAlias(m_FFTSize, "[:SENSe]:RADio:STANdard:NFFT");
            SetScpiCommandAlias(m_Transmission, "[:SENSe]:RADio:STANdard:HIERarchical[:STATe]");
            SetScpiCommandAlias(m_ModFormat, "[:SENSe]:RADio:STANdard:MODulation");
            SetScpiCommandAlias(m_Alpha, "[:SENSe]:RADio:STANdard:ALPHa");

            SetScpiCommandAlias(m_InnerInterleaver, "[:SENSe]:RADio:STANdard:IINTerleaver");
            SetScpiCommandAlias(m_HPCodeRate, "[:SENSe]:RADio:STANdard:CRATe:HPRatio");
            SetScpiCommandAlias(m_LPCodeRate, "[:SENSe]:RADio:STANdard:CRATe:LPRatio");

            // Only the monitor settings get paths here. The failed-point, total-point and
            // total-time objects configured earlier are given none.
            SetScpiCommand(m_MERvsTimeState, "[:SENSe]:EVM:MERMonitor:STATe");
            SetScpiCommand(m_MERMonitorTime, "[:SENSe]:EVM:MERMonitor:TIME");
            SetScpiCommand(m_MERvsTimePointNumSetup, "[:SENSe]:EVM:MERMonitor:DPOints");
            SetScpiCommand(m_MERvsTimeLimit, "[:SENSe]:EVM:MERMonitor:LIMit");
            SetScpiCommand(m_MERLimitLineState, "[:SENSe]:EVM:MERMonitor:LIMit:STATe");
            SetScpiCommand(m_MaxRawDataFileNum, "[:SENSe]:EVM:MERMonitor:RDFiles:MAX");
            // The delete action is registered through the extender, like AutoTune, rather than
            // through SetScpiCommand.
            m_meas.ScpiExtender.SetImmediateActionCommand(m_DeleteAllRawDataFile, "[:SENSe]:EVM:MERMonitor:FILes:DELete");

            // Gain
            SetScpiCommand(m_IfGainAutoMan, "[:SENSe]:EVM:IF:GAIN:AUTO[:STATe]");
            SetScpiCommand(m_IfGainOnOff, "[:SENSe]:EVM:IF:GAIN[:STATe]");

            SetScpiCommand(m_normalState, ":CALCulate:EVM:NTData[:STATe]");
            var basePath = @":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y" + "[" + ":SCALe" + "]" + ":"; // This is to prevent the code analysis tool complaining of a URL string
            // With the shared base, this expands to
            // :DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:NRLevel.
            SetScpiCommand(m_normRefLvl, basePath + "NRLevel");
            SetScpiCommand(m_normRefPos, basePath + "NRPosition");
            // The reference trace display flag and the store action below both use a TRACe<> node.
            SetScpiCommand(m_refTraceDisplay, ":TRACe<>:EVM:RTRace:DISPlay");
            m_meas.ScpiExtender.SetImmediateActionCommand(m_storeRefTrace, "TRACe<>:EVM:RTRace:STORe[:IMMediate]");
            // The symbol index is exposed under the DIAGnostic root, with its 0..3 range from
            // InitializeDataObjects.
            SetScpiCommand(m_AnalysisSymIndex, "DIAGnostic:EVM:SYM:INDex");
        }
    }
}

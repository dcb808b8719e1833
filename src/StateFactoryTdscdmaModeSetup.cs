/*
 * Builds and configures the TD-SCDMA demodulation setup parameters and binds each one to a SCPI
 * command path. The constructor stores the data dictionary, creates every parameter object with
 * its key, range, step behaviour, default and save/recall type, and only then attaches SCPI nodes,
 * because those calls need the parameter fields to exist. A shared group of parameters is always
 * built. A second group is built only when the dictionary's Name is "TD-SCDMA", and that same name
 * test decides whether the second group gets SCPI nodes. License checks further limit which of
 * those TD-SCDMA parameters get a SCPI node, but they never limit which parameters are created.
 */
using BriroDor.Data;
namespace BriroDor.Measurements
{
    using Keysight.SA.Data;
    using Keysight.SA.AppCommon;
    using System;
    using System.ComponentModel;
    using Keysight.Ccl.Api.UI;
    using BriroDor.InstInterfaces;
    using BriroDor.Application;
    using BriroDor.Types;
    using BriroDor.Measurements.DemodMeasUtil;
    using BriroDor.LogicalLicenseInterfaces;
    
    
    /// <summary>
    /// The empty DesignerCategory stops the Visual Studio designer from opening this
    /// component-derived class as a design surface, so it always opens as code.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryTdscdmaModeSetup : StateFactoryBase
    {
                
        /// <summary>
        /// Sets the size of four per-channel arrays: mod format, code channel status, midamble
        /// shift and phase shift. It is also the bound of each loop that fills their elements, so
        /// valid indices run 0..79. Changing it resizes all four arrays and their initialisation
        /// together.
        /// </summary>
        public const int TOTAL_MOD_FORMAT_NUMBER = 80;       
        /// <summary>
        /// Sets the length of the zero-filled int array that seeds every Fixed Reference Channel
        /// list entry, so each list starts with 31 zeros.
        /// </summary>
        public const int MAX_CHANNEL_NUMBER = 31;
                
        /// <summary>
        /// Accepts 0..127 (0x7f) and defaults to 0. It is exposed at &lt;root&gt;:TDEMod:SCODe.
        /// </summary>
        private IIntParameter m_scrambleCode;
                
        /// <summary>
        /// Accepts 0..255 (0xff) and defaults to 0. It is exposed at &lt;root&gt;:TDEMod:UPTS.
        /// </summary>
        private IIntParameter m_uplinkPilot;
                
        /// <summary>
        /// Holds an EnumAnalysisTimeSlot and defaults to TS0. It gets one SCPI path for every
        /// dictionary and two more when the dictionary is TD-SCDMA.
        /// </summary>
        private IEnumParameter m_analysisTimeslot;
                
        private IEnumParameter m_syncType;
                
        /// <summary>
        /// Accepts 1..6 and defaults to 1. The TD-SCDMA branch gives it a second path under :RADio.
        /// </summary>
        private IIntParameter m_uplinkSwitchPoint;
                
        /// <summary>
        /// Boolean that defaults to true and is bound to :TDEMod:MODScheme:AUTO. It is separate
        /// from m_modFormat, and nothing here links the two.
        /// </summary>
        private IBooleanParameter m_modScheme;
                
        private IEnumParameter m_slotFreqRef;
                
        private IEnumParameter m_timingRef;
                
        /// <summary>
        /// The seven per-slot user limits below share the same settings: range 2..16, default 16,
        /// and knob and step increments of 2.
        /// </summary>
        private IIntParameter m_maxUserTS0;
                
        private IIntParameter m_maxUserTS1;
                
        private IIntParameter m_maxUserTS2;
                
        private IIntParameter m_maxUserTS3;
                
        private IIntParameter m_maxUserTS4;
                
        private IIntParameter m_maxUserTS5;
                
        private IIntParameter m_maxUserTS6;
                
        /// <summary>
        /// Accepts 1..16 and defaults to 16. Its knob and step moves come from the dedicated
        /// SpreadCodeLength providers rather than from a constant step.
        /// </summary>
        private IIntParameter m_spreadCodeLength;
                
        private IIntParameter m_codeChannel;
                
        private IEnumParameter m_codeChannelState;
                
        private IBooleanParameter m_selectAllCodeChannel;
                
        /// <summary>
        /// Holds a single mod format value, while m_modFormatArray keeps 80 per-channel values. No
        /// SCPI node is set for either of them in CreateScpiNodes.
        /// </summary>
        private IEnumParameter m_modFormat;
                
        private IEnumParameterArray m_modFormatArray;
                
        private IDoubleParameter m_filterAlpha;
                
        private IDoubleParameter m_activeSlotThreashold;
                
        private IDoubleParameter m_activeChannelThreashold;
                
        private IBooleanParameter m_activeChannelThreasholdState;
                
        private IEnumParameter m_evmResultIQOffset;
                
        private IBooleanParameter m_compensateIQImb;
                
        private IBooleanParameter m_compensateIQImbFreq;
                
        private IBooleanParameter m_rrcFilter;
                
        private IEnumParameter m_EqualizerMode;
        
        private IEnumParameter m_spectrum;
                
        private IBooleanParameter m_Normalize;
                
        /// <summary>
        /// Boolean form of code channel detection. m_codeChanDetAutoMan is a separate Auto/Man form
        /// on a sibling SCPI path. Each keeps its own value, and nothing here keeps them in step.
        /// </summary>
        private IBooleanParameter m_codeChanDet;
                
        private IAutoManParameter m_codeChanDetAutoMan;
                
        private IBooleanParameter m_codeChanStatus;
                
        private IBooleanParameterArray m_codeChanStatusArray;
                
        /// <summary>
        /// Scalar midamble shift in the range 1..16, alongside an 80-element array with the same
        /// range and default. No SCPI node is set for either here.
        /// </summary>
        private IIntParameter m_midambleShift;
                
        private IIntParameterArray m_MidambleShiftArray;
                
        private IBooleanParameter m_phaseShiftDetection;
                
        /// <summary>
        /// Phase shift in degrees over -360..360, alongside an 80-element array. No SCPI node is
        /// set for either here.
        /// </summary>
        private IDoubleParameter m_phaseRotate;
                
        private IDoubleParameterArray m_phaseRotateArray;
                
        /// <summary>
        /// Accepts -1..1 and defaults to -1. It has no SCPI node.
        /// </summary>
        private IIntParameter m_curChanConfPage;
                
        private IBooleanParameter m_hsdpa8psk;
                
        private IBooleanParameter m_multiCarrierDemod;
		  
        private IBooleanParameter m_measBarShowTimeSlot;

        /// <summary>
        /// Built by AttenParamFactory from the base class's SCPI extender, and only inside the
        /// TD-SCDMA branch.
        /// </summary>
        private IRelativeAmplitudeParameter m_peakToMeanRatio;

        /// <summary>
        /// Either the instance already stored in the data dictionary under "Radio Device" or, when
        /// none of that type is found, a new one that defaults to BS.
        /// </summary>
        private IEnumParameter<RadioDevice> m_radioDevice;

        /// <summary>
        /// Keyed "DisplayTimeSlotCount". It accepts 1..18 and defaults to 1.
        /// </summary>
        private IIntParameter m_diaplayTsCount;

        private IIntParameter m_demodCarrierNumber;

        private IIntParameter m_demodCarrierResult;

        private IEnumParameter m_FixedReferenceChannel;

        /// <summary>
        /// Three list parameters whose elements are ints. Each list starts as 31 zeros.
        /// </summary>
        private IListParameterArray _FRCVectorArray;
               
        /// <summary>
        /// Its Name decides whether the TD-SCDMA-only parameters are built and bound. Both Create
        /// methods read it, so it must be assigned before either of them runs.
        /// </summary>
        private IDataDictionary _data;

        #region============================================================Init part
        /// <summary>
        /// The scpiRoot default is "[:SENSe]", and every SCPI path is built by appending to the
        /// root. For example, the scramble code becomes "[:SENSe]:TDEMod:SCODe". In SCPI, the
        /// brackets mark the SENSe keyword as optional in commands.
        /// </summary>
        public StateFactoryTdscdmaModeSetup(IDataDictionary data, string scpiRoot = "[:SENSe]")
            : base("StateFactoryTdscdmaModeSetup")
        {
            // This assignment must come first, because CreateDataObjects reads _data.Name to
            // choose which parameters to build.
            _data = data;
            this.CreateDataObjects();
            // This call runs after CreateDataObjects because SetScpiCommand receives the parameter
            // fields. If the order were reversed, every field would still be null at this point.
            this.CreateScpiNodes(scpiRoot);
        }

        #region====================================================enumeration defination

        /// <summary>
        /// In declaration order, TS0 is 0, DwPTS is 1, UpPTS is 2, and TS1 through TS6 are 3
        /// through 8. slot23 is 9 and slot34 is 10, and these last two carry no ScpiName attribute.
        /// </summary>
        public enum EnumAnalysisTimeSlot
        {
            [ScpiName("TS0")]
            TS0,
            [ScpiName("DPTS")]
            DwPTS,
            [ScpiName("UPTS")]
            UpPTS,
            [ScpiName("TS1")]
            TS1,
            [ScpiName("TS2")]
            TS2,
            [ScpiName("TS3")]
            TS3,
            [ScpiName("TS4")]
            TS4,
            [ScpiName("TS5")]
            TS5,
            [ScpiName("TS6")]
            TS6,
            slot23,
            slot34,
        }

        /// <summary>
        /// The default is Pilot. Pilot, Midamble and Trigger each carry a ScpiName, while None
        /// carries none.
        /// </summary>
        public enum EnumSyncType
        {
            [ScpiName("PILot")]
            Pilot,
            [ScpiName("MIDamble")]
            Midamble,
            [ScpiName("TRIgger")]
            Trigger,
            None,
        }

        /// <summary>
        /// Defaults to Midamble in CreateDataObjects.
        /// </summary>
        public enum EnumSlotFreqRef
        {
            [ScpiName("PILot")]
            Pilot,
            [ScpiName("MIDamble")]
            Midamble,
        }

        /// <summary>
        /// Defaults to DwPTS in CreateDataObjects.
        /// </summary>
        public enum EnumTimingRef
        {
            [ScpiName("DPTS")]
            DwPTS,
            [ScpiName("UPTS")]
            UpPTS,
            [ScpiName("TRIGger")]
            Trigger
        }

        /// <summary>
        /// Auto through QAM64 have underlying values 0 through 4 and carry SCPI, GUI and localized
        /// GUI names. _32APSK has value 5 and carries none of these attributes.
        /// </summary>
        public enum EnumModFormat
        {
            [ScpiName("AUTO")]
            [GuiName("Auto")]        
            [EnumGuiName("CommonAuto")]
            Auto,
            [ScpiName("QPSK")]
            [GuiName("QPSK")]
            [EnumGuiName("ModulationQPSK")]
            QPSK,
            [ScpiName("PSK8")]
            [GuiName("8PSK")]
            [EnumGuiName("Modulation8PSK")]
            PSK8,
            [ScpiName("QAM16")]
            [GuiName("16QAM")]
            [EnumGuiName("Modulation16QAM")]
            QAM16,
            [ScpiName("QAM64")]
            [GuiName("64QAM")]
            [EnumGuiName("Modulation64QAM")]
            QAM64,
            _32APSK,
        }

        /// <summary>
        /// The values of EnumModFormat, in its order, under the names the demodulation code uses.
        /// </summary>
        public enum EnumModulationFormat
        {
            /// <summary>
            /// Each member copies the numeric value of its EnumModFormat counterpart: 0 for
            /// Unknown/Auto up to 4 for Sixtyfour_QAM. A cast between the two enums therefore keeps
            /// the meaning. The value 5 (_32APSK) has no name in this enum.
            /// </summary>
            Unknown = EnumModFormat.Auto,
            QPSK = EnumModFormat.QPSK,
            Eight_PSK = EnumModFormat.PSK8,
            Sixteen_QAM = EnumModFormat.QAM16,
            Sixtyfour_QAM = EnumModFormat.QAM64,
        }

        /// <summary>
        /// The parameter defaults to AllSelect. SINGle and ALL are the SCPI forms, where the
        /// uppercase part is the SCPI short form.
        /// </summary>
        public enum EnumTdscdmaCodeChannelState
        {
            [ScpiName("SINGle")]
            [GuiName("Single")]   
            [EnumGuiName("CommonSingle")]
            SingleSelect,
            [ScpiName("ALL")]
            [GuiName("All")]         
            [EnumGuiName("CommonAll")]
            AllSelect,
        }

        /// <summary>
        /// Included is declared with Standard's value 0. A parameter set to Included therefore
        /// cannot be told apart from Standard, and both use the SCPI text STANdard.
        /// </summary>
        public enum EnumEvmResultIqOffset
        {
            [ScpiName("STANdard")]
            [GuiName("Standard")]   
            [EnumGuiName("CommonStandard")]
            Standard,
            [ScpiName("EXClude")]
            [GuiName("Exclude")]
            [EnumGuiName("CommonExclude")]
            Exclude,
            // The IQ offset stays in the EVM unless excluded, i.e. Standard.
            [ScpiName("STANdard")]
            [GuiName("Standard")]
            [EnumGuiName("CommonStandard")]
            Included = Standard,
        }

        /// <summary>
        /// Selects between normal and inverted spectrum. It is bound to :TDEMod:SPECtrum:MIRRor
        /// only for TD-SCDMA and defaults to Normal.
        /// </summary>
        public enum EnumSpectrum
        {
            [ScpiName("NORMal")]
            [GuiName("Normal")]
            [EnumGuiName("CommonNormal")]
            Normal,
            [ScpiName("INVert")]
            [GuiName("Invert")]
            [EnumGuiName("CommonInvert")]
            Invert
        }
        /// <summary>
        /// Defaults to None. FRC1 to FRC3 are selectable, and the related vector array has three
        /// entries.
        /// </summary>
        public enum EnumFixedReferenceChannel
        {
            [ScpiName("NONE")]
            [GuiName("None")]
            [EnumGuiName("CommonNone")]
            None,
            [ScpiName("FRC1")]
            [GuiName("FRC1")]
            [EnumGuiName("FixedReferenceChannel1")]
            FRC1,
            [ScpiName("FRC2")]
            [GuiName("FRC2")]
            [EnumGuiName("FixedReferenceChannel2")]
            FRC2,
            [ScpiName("FRC3")]
            [GuiName("FRC3")]
            [EnumGuiName("FixedReferenceChannel3")]
            FRC3
        }
        #endregion
        #endregion

        #region============================================================create data object and set scpi
        /// <summary>
        /// Exposes the base class's SCPI extender, the same object passed to AttenParamFactory when
        /// the peak-to-average parameter is built.
        /// </summary>
        public ScpiExtender ScpiExtender 
        { 
            get 
            { 
                return this._scpiExtender;
            }
        }
                
        /// <summary>
        /// Each block follows the same pattern: set the key, set the range or the enum type, set
        /// the default, copy the default into Value, then mark the parameter for standard
        /// save/recall. The blocks are independent of one another, so their order does not matter.
        /// The exceptions are the TD-SCDMA branch, which depends on _data, and the radio device,
        /// which may come from the dictionary.
        /// </summary>
        private void CreateDataObjects()
        {
            #region == Scramble Code [Int32:0..127]

            m_scrambleCode = new IntParameter();
            m_scrambleCode.Key = "Scramble Code";
            m_scrambleCode.MaxValue = 0x7f;
            m_scrambleCode.MinValue = 0;
            m_scrambleCode.DefaultValue = 0;
            // Value is copied from DefaultValue after the range is set, so every parameter starts
            // at its default and inside its limits.
            m_scrambleCode.Value = m_scrambleCode.DefaultValue;
            m_scrambleCode.SaveRecallType = SaveRecallTypes.Standard;
            m_scrambleCode.DisplayName = "Scramble Code";

            #endregion

            #region == Uplink Pilot [Int32:0..255]

            m_uplinkPilot = new IntParameter();
            m_uplinkPilot.Key = "Uplink Pilot";
            m_uplinkPilot.MaxValue = 0xff;
            m_uplinkPilot.MinValue = 0;
            m_uplinkPilot.DefaultValue = 0;
            m_uplinkPilot.Value = m_uplinkPilot.DefaultValue;
            m_uplinkPilot.SaveRecallType = SaveRecallTypes.Standard;
            m_uplinkPilot.DisplayName = "Uplink Pilot";


            #endregion

            #region == AnalysisTimeslot[Enum: TS1..TS6. DwPTS, UpPTS, TS0]

            m_analysisTimeslot = new EnumParameter<EnumAnalysisTimeSlot>(true);
            m_analysisTimeslot.Key = "Analysis TimeSlot";
            m_analysisTimeslot.DefaultValue = EnumAnalysisTimeSlot.TS0;
            m_analysisTimeslot.Value = m_analysisTimeslot.DefaultValue;
            m_analysisTimeslot.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region == Sync Type [Enum:Pilot, Midamble, Trigger]

            // Defaults to Pilot. This parameter is bound to :TDEMod:SYNC for every dictionary.
            m_syncType = new EnumParameter<EnumSyncType>(true);
            m_syncType.Key = "Sync Type";
            m_syncType.DefaultValue = EnumSyncType.Pilot;
            m_syncType.Value = m_syncType.DefaultValue;
            m_syncType.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region == Uplink Switch Point [Int32:1..6]

            m_uplinkSwitchPoint = new IntParameter();
            m_uplinkSwitchPoint.Key = "Uplink Switch Point";
            // The range is 1..6 with a default of 1. With no step provider, any integer inside the
            // range is accepted.
            m_uplinkSwitchPoint.MaxValue = 6;
            m_uplinkSwitchPoint.MinValue = 1;
            m_uplinkSwitchPoint.DefaultValue = 1;
            m_uplinkSwitchPoint.Value = m_uplinkSwitchPoint.DefaultValue;
            m_uplinkSwitchPoint.SaveRecallType = SaveRecallTypes.Standard;
            m_uplinkSwitchPoint.DisplayName = "Uplink Switch Point";

            #endregion

            #region == Slot Freq Ref[Enum: Pilot, Midamble]

            // Defaults to Midamble, which differs from the Pilot default of the sync type.
            m_slotFreqRef = new EnumParameter<EnumSlotFreqRef>(true);
            m_slotFreqRef.Key = "Slot Freq Ref";
            m_slotFreqRef.DefaultValue = EnumSlotFreqRef.Midamble;
            m_slotFreqRef.Value = m_slotFreqRef.DefaultValue;
            m_slotFreqRef.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region == Timing Ref[Enum: DwPTS, UpPTS, Trigger]

            m_timingRef = new EnumParameter<EnumTimingRef>(true);
            m_timingRef.Key = "Timing Ref";
            m_timingRef.DefaultValue = EnumTimingRef.DwPTS;
            m_timingRef.Value = m_timingRef.DefaultValue;
            m_timingRef.SaveRecallType = SaveRecallTypes.Standard;

            #endregion             

            #region  == Maximum Users TS0 [Int32: 2..16]
            // Worked example: from the default of 16, one step down gives 14, and seven steps
            // reach the minimum of 2. A value can still be entered directly anywhere inside 2..16.
            m_maxUserTS0 = new IntParameter();
            m_maxUserTS0.Key = "TS 0";
            m_maxUserTS0.MaxValue = 0x10;
            m_maxUserTS0.MinValue = 2;
            m_maxUserTS0.DefaultValue = 0x10;
            m_maxUserTS0.Value = m_maxUserTS0.DefaultValue;
            // The knob (RPG) and the step keys both move by 2. The same pair appears in the six
            // blocks that follow.
            m_maxUserTS0.RpgProvider = new ConstantStepProvider(2);
            m_maxUserTS0.StepProvider = new ConstantStepProvider(2);
            m_maxUserTS0.SaveRecallType = SaveRecallTypes.Standard;
            m_maxUserTS0.DisplayName = "TS 0";
            #endregion             

            #region  == Maximum Users TS1 [Int32: 2..16]

            m_maxUserTS1 = new IntParameter();
            m_maxUserTS1.Key = "TS 1";
            m_maxUserTS1.MaxValue = 0x10;
            m_maxUserTS1.MinValue = 2;
            m_maxUserTS1.DefaultValue = 0x10;
            m_maxUserTS1.Value = m_maxUserTS1.DefaultValue;
            m_maxUserTS1.RpgProvider = new ConstantStepProvider(2);
            m_maxUserTS1.StepProvider = new ConstantStepProvider(2);
            m_maxUserTS1.SaveRecallType = SaveRecallTypes.Standard;
            m_maxUserTS1.DisplayName = "TS 1";
            #endregion

            #region  == Maximum Users TS2 [Int32: 2..16]
            m_maxUserTS2 = new IntParameter();
            m_maxUserTS2.Key = "TS 2";
            m_maxUserTS2.MaxValue = 0x10;
            m_maxUserTS2.MinValue = 2;
            m_maxUserTS2.DefaultValue = 0x10;
            m_maxUserTS2.Value = m_maxUserTS2.DefaultValue;
            m_maxUserTS2.RpgProvider = new ConstantStepProvider(2);
            m_maxUserTS2.StepProvider = new ConstantStepProvider(2);
            m_maxUserTS2.SaveRecallType = SaveRecallTypes.Standard;
            m_maxUserTS2.DisplayName = "TS 2";
            #endregion

            #region  == Maximum Users TS3 [Int32: 2..16]

            m_maxUserTS3 = new IntParameter();
            m_maxUserTS3.Key = "TS 3";
            m_maxUserTS3.MaxValue = 0x10;
            m_maxUserTS3.MinValue = 2;
            m_maxUserTS3.DefaultValue = 0x10;
            m_maxUserTS3.Value = m_maxUserTS3.DefaultValue;
            m_maxUserTS3.RpgProvider = new ConstantStepProvider(2);
            m_maxUserTS3.StepProvider = new ConstantStepProvider(2);
            m_maxUserTS3.SaveRecallType = SaveRecallTypes.Standard;
            m_maxUserTS3.DisplayName = "TS 3";
            #endregion 

            #region  == Maximum Users TS4 [Int32: 2..16]

            m_maxUserTS4 = new IntParameter();
            m_maxUserTS4.Key = "TS 4";
            m_maxUserTS4.MaxValue = 0x10;
            m_maxUserTS4.MinValue = 2;
            m_maxUserTS4.DefaultValue = 0x10;
            m_maxUserTS4.Value = m_maxUserTS4.DefaultValue;
            m_maxUserTS4.RpgProvider = new ConstantStepProvider(2);
            m_maxUserTS4.StepProvider = new ConstantStepProvider(2);
            m_maxUserTS4.SaveRecallType = SaveRecallTypes.Standard;
            m_maxUserTS4.DisplayName = "TS 4";
            #endregion

            #region  == Maximum Users TS5 [Int32: 2..16]

            m_maxUserTS5 = new IntParameter();
            m_maxUserTS5.Key = "TS 5";
            m_maxUserTS5.MaxValue = 0x10;
            m_maxUserTS5.MinValue = 2;
            m_maxUserTS5.DefaultValue = 0x10;
            m_maxUserTS5.Value = m_maxUserTS5.DefaultValue;
            m_maxUserTS5.RpgProvider = new ConstantStepProvider(2);
            m_maxUserTS5.StepProvider = new ConstantStepProvider(2);
            m_maxUserTS5.SaveRecallType = SaveRecallTypes.Standard;
            m_maxUserTS5.DisplayName = "TS 5";
            #endregion

            #region  == Maximum Users TS6 [Int32: 2..16]

            m_maxUserTS6 = new IntParameter();
            m_maxUserTS6.Key = "TS 6";
            m_maxUserTS6.MaxValue = 0x10;
            m_maxUserTS6.MinValue = 2;
            m_maxUserTS6.DefaultValue = 0x10;
            m_maxUserTS6.Value = m_maxUserTS6.DefaultValue;
            m_maxUserTS6.RpgProvider = new ConstantStepProvider(2);
            m_maxUserTS6.StepProvider = new ConstantStepProvider(2);
            m_maxUserTS6.SaveRecallType = SaveRecallTypes.Standard;
            m_maxUserTS6.DisplayName = "TS 6";
            #endregion

            #region  == Spread Code Length  [Int32: 1, 2, 4, 8, 16]
            // The range is 1..16 and the default is 16. Unlike the user limits, knob and step
            // moves are delegated to the SpreadCodeLength providers.
            m_spreadCodeLength = new IntParameter();
            m_spreadCodeLength.Key = "Spread Code Length";
            m_spreadCodeLength.MaxValue = 0x10;
            m_spreadCodeLength.MinValue = 1;
            m_spreadCodeLength.DefaultValue = 0x10;
            m_spreadCodeLength.Value = m_spreadCodeLength.DefaultValue;
            m_spreadCodeLength.RpgProvider = new SpreadCodeLengthRpgProvider();
            m_spreadCodeLength.StepProvider = new SpreadCodeLengthStepProvider();
            m_spreadCodeLength.SaveRecallType = SaveRecallTypes.Standard;
            m_spreadCodeLength.DisplayName = "Spread Code Length";
            #endregion

            #region  == Code Channel   [Int32: 0..15]

            // Accepts 0..15 and defaults to 0. It is bound to :TDEMod:CDCHannel.
            m_codeChannel = new IntParameter();
            m_codeChannel.Key = "Code Channel";
            m_codeChannel.MaxValue = 15;
            m_codeChannel.MinValue = 0;
            m_codeChannel.DefaultValue = 0;
            m_codeChannel.Value = m_codeChannel.DefaultValue;
            m_codeChannel.SaveRecallType = SaveRecallTypes.Standard;
            m_codeChannel.DisplayName = "Code Channel";
            #endregion

            #region  == Code Channel State  [Enum: SINGle | ALL]
            // Defaults to AllSelect. It sits beside the boolean m_selectAllCodeChannel (default
            // true) on a separate :SALL path, and nothing here keeps the two consistent.
            m_codeChannelState = new EnumParameter<EnumTdscdmaCodeChannelState>(true); 
            m_codeChannelState.Key = "Code Channel State";
            m_codeChannelState.DefaultValue = EnumTdscdmaCodeChannelState.AllSelect;
            m_codeChannelState.Value = m_codeChannelState.DefaultValue;
            m_codeChannelState.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Select All CodeChannel
            m_selectAllCodeChannel = new BooleanParameter();
            m_selectAllCodeChannel.Key = "Select All Code Channels";
            m_selectAllCodeChannel.DefaultValue = true;
            m_selectAllCodeChannel.Value = m_selectAllCodeChannel.DefaultValue;
            m_selectAllCodeChannel.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Mod Format [Auto|QPSK|8PSK|16QAM|64QAM]
            m_modFormat = new EnumParameter<EnumModFormat>(true);  
            m_modFormat.Key = "Mod Format";
            m_modFormat.DefaultValue = EnumModFormat.Auto;
            m_modFormat.Value = m_modFormat.DefaultValue;
            m_modFormat.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Mod Format Array [IEnumParameterArray]
            // The helper creates the array with Auto as its element default. The size and the
            // per-element values are then set explicitly below.
            m_modFormatArray = EnumParameterArray<EnumModFormat>.EasyCreateEnumParameterArray(EnumModFormat.Auto, true);

            m_modFormatArray.Key = "Mod Format Array";
            // Size must be set before the loop, because the loop indexes elements 0..79 and those
            // elements must already exist.
            m_modFormatArray.Size = TOTAL_MOD_FORMAT_NUMBER;
            for (int i = 0; i < TOTAL_MOD_FORMAT_NUMBER; i++)
            {
                m_modFormatArray[i].DefaultValue = EnumModFormat.Auto;
                m_modFormatArray[i].Value = m_modFormatArray[i].DefaultValue;
            }
            m_modFormatArray.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Modulation Scheme [Boolean: AUTO]
            // Defaults to true and is bound to :TDEMod:MODScheme:AUTO for every dictionary.
            m_modScheme = new BooleanParameter();  
            m_modScheme.Key = "Modulation Scheme";
            m_modScheme.DefaultValue = true;
            m_modScheme.Value = m_modScheme.DefaultValue;
            m_modScheme.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Code Channel Detection [Boolean: AUTO | MAN]
            // Defaults to true and is bound to :TDEMod:CDCHannel:DETection:AUTO.
            m_codeChanDet = new BooleanParameter();     
            m_codeChanDet.Key = "Code Channel Detection";
            m_codeChanDet.DefaultValue = true;
            m_codeChanDet.Value = m_codeChanDet.DefaultValue;
            m_codeChanDet.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Code Channel Detection AutoMan[AutoMan: AUTO|MAN]
            // Defaults to AutoMan.Auto and is bound to :TDEMod:CDCHannel:DETection, a separate
            // path from the boolean above.
            m_codeChanDetAutoMan = new AutoManParameter();         
            m_codeChanDetAutoMan.Key = "Code Channel Detection AutoMan";
            m_codeChanDetAutoMan.DefaultValue = AutoMan.Auto;
            m_codeChanDetAutoMan.Value = m_codeChanDetAutoMan.DefaultValue;
            m_codeChanDetAutoMan.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Code Channel Status [Bool]
            // Scalar code channel status that defaults to false. It has no SCPI node here.
            m_codeChanStatus = new BooleanParameter();      
            m_codeChanStatus.Key = "Code Channel Status";
            m_codeChanStatus.DefaultValue = false;
            m_codeChanStatus.Value = m_codeChanStatus.DefaultValue;
            m_codeChanStatus.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Code Channel Status Array [IBooleanParameterArray]

            // Eighty booleans, each with false as both default and value. Like the size, the loop
            // count comes from TOTAL_MOD_FORMAT_NUMBER.
            m_codeChanStatusArray = new BooleanParameterArray();    
            m_codeChanStatusArray.Key = "Code Channel Status Array";
            m_codeChanStatusArray.Size = TOTAL_MOD_FORMAT_NUMBER;
            for (int i = 0; i < TOTAL_MOD_FORMAT_NUMBER; i++)
            {
                m_codeChanStatusArray[i].DefaultValue = false;
                m_codeChanStatusArray[i].Value = m_codeChanStatusArray[i].DefaultValue;
            }
            m_codeChanStatusArray.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region  == Midamble Shift [Int32: 1..16, MAN]
            // Range 1..16 with a default of 1, and the knob and step each move by 1. For example,
            // one step up from 1 gives 2.
            m_midambleShift = new IntParameter();   
            m_midambleShift.Key = "Midamble Shift";
            m_midambleShift.MaxValue = 16;
            m_midambleShift.MinValue = 1;
            m_midambleShift.DefaultValue = 1;
            m_midambleShift.Value = m_midambleShift.DefaultValue;
            m_midambleShift.RpgProvider = new ConstantStepProvider(1);
            m_midambleShift.StepProvider = new ConstantStepProvider(1);
            m_midambleShift.SaveRecallType = SaveRecallTypes.Standard;
            m_midambleShift.DisplayName = "Midamble Shift";
            #endregion

            #region  == Midamble Shift Array [IIntParameterArray]

            // Each of the 80 elements gets its range before its value is assigned, so the starting
            // value of 1 lies inside 1..16.
            m_MidambleShiftArray = new IntParameterArray();  
            m_MidambleShiftArray.Key = "Midamble Shift Array";
            m_MidambleShiftArray.Size = TOTAL_MOD_FORMAT_NUMBER;      
            for (int i = 0; i < TOTAL_MOD_FORMAT_NUMBER; i++)
            {
                m_MidambleShiftArray[i].MinValue = 1;
                m_MidambleShiftArray[i].MaxValue = 16;
                m_MidambleShiftArray[i].DefaultValue = 1;
                m_MidambleShiftArray[i].Value = m_MidambleShiftArray[i].DefaultValue;
            }
            m_MidambleShiftArray.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region  == Phase Shift Detection [Boolean: AUTO]
            // Defaults to true. No SCPI node is set for it here.
            m_phaseShiftDetection = new BooleanParameter();    
            m_phaseShiftDetection.Key = "Phase Shift Detection";
            m_phaseShiftDetection.DefaultValue = true;
            m_phaseShiftDetection.Value = m_phaseShiftDetection.DefaultValue;
            m_phaseShiftDetection.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Phase Shift [Double: -360..360]

            // The range is -360..360 degrees and the default is 0. The value is formatted with two
            // decimals and shown with a degree suffix.
            m_phaseRotate = new DoubleParameter();      
            m_phaseRotate.Key = "Phase Shift";
            m_phaseRotate.FormatString = "{0:F2}";
            m_phaseRotate.FormattedValue = "1.000 ";
            m_phaseRotate.MaxValue = 360;
            m_phaseRotate.MinValue = -360;
            m_phaseRotate.DefaultValue = 0;
            // Two-decimal accuracy matches the "{0:F2}" format. For example, 45.678 is displayed
            // as 45.68.
            m_phaseRotate.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
            m_phaseRotate.RpgTicksPerRevolution = 1;
            m_phaseRotate.Value = m_phaseRotate.DefaultValue;
            // The knob moves by 0.1 and the step keys move by 1. For example, three knob ticks
            // from 0 give 0.3, while one step gives 1.
            m_phaseRotate.RpgProvider = new ConstantStepProvider(0.1);
            m_phaseRotate.StepProvider = new ConstantStepProvider(1);
            m_phaseRotate.SaveRecallType = SaveRecallTypes.Standard;
            m_phaseRotate.FormattedValueSuffix = "°";
            m_phaseRotate.DisplayName = "Phase Shift";
            #endregion

            #region  == Phase Shift Array[ADoubleParameterArray: -360..360]
            // Each of the 80 elements gets the same format, accuracy, range and default as the
            // scalar phase shift. The elements get no step or knob providers and no suffix.
            m_phaseRotateArray = new DoubleParameterArray();   
            m_phaseRotateArray.Key = "Phase Shift Array";
            m_phaseRotateArray.Size = TOTAL_MOD_FORMAT_NUMBER;

            for (int i = 0; i < TOTAL_MOD_FORMAT_NUMBER; i++)
            {
                m_phaseRotateArray[i].FormatString = "{0:F2}";
                m_phaseRotateArray[i].Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
                m_phaseRotateArray[i].MinValue = -360;
                m_phaseRotateArray[i].MaxValue = 360;
                m_phaseRotateArray[i].DefaultValue = 0;
                m_phaseRotateArray[i].Value = m_phaseRotateArray[i].DefaultValue;
            }
            m_phaseRotateArray.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region == Currently selected Channel Configuration Page
            // The range is -1..1 and the default is -1, with steps of 1. From the default, two
            // steps up reach the maximum of 1.
            m_curChanConfPage = new IntParameter();       
            m_curChanConfPage.Key = "Current Channel Configuration Page";
            m_curChanConfPage.MaxValue = 1;
            m_curChanConfPage.MinValue = -1;
            m_curChanConfPage.DefaultValue = -1;
            m_curChanConfPage.Value = m_curChanConfPage.DefaultValue;
            m_curChanConfPage.RpgProvider = new ConstantStepProvider(1);
            m_curChanConfPage.StepProvider = new ConstantStepProvider(1);
            m_curChanConfPage.SaveRecallType = SaveRecallTypes.Standard;
            m_curChanConfPage.DisplayName = "Current Channel Configuration Page";
            #endregion

            #region == Filter Alpha  [Double: 0.05..1.0]

            // The range is 0.05..1.0 and the default is 0.22, and NaN is rejected. A step changes
            // the value by 0.1 and a knob tick by 0.01. For example, one step up from 0.22 gives
            // 0.32, and one knob tick down gives 0.21.
            m_filterAlpha = new DoubleParameter();      
            m_filterAlpha.Key = "Filter Alpha";
            m_filterAlpha.Accuracy = (Accuracy)AccuracyFactory.Fixed(2);       
            m_filterAlpha.AllowReentrantCalls = false;
            m_filterAlpha.DefaultValue = 0.22;
            m_filterAlpha.DisabledErrorMessage = "";
            m_filterAlpha.DisplayName = "Filter Alpha";
            m_filterAlpha.DynamicMax = null;
            m_filterAlpha.DynamicMin = null;
            m_filterAlpha.EntryQuantizer = null;
            m_filterAlpha.FormatString = "{0:F2}";
            m_filterAlpha.FormattedValue = "0.0";
            m_filterAlpha.FormattedValueSuffix = "";
            m_filterAlpha.MaxValue = 1.0;
            m_filterAlpha.MinValue = 0.05;
            m_filterAlpha.Key = "Filter Alpha";
            m_filterAlpha.NanAllowed = false;   
            m_filterAlpha.StepProvider = new ConstantStepProvider(.1);
            m_filterAlpha.RpgProvider = new ConstantStepProvider(.01);
            m_filterAlpha.Value = m_filterAlpha.DefaultValue;
            m_filterAlpha.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region == Active Slot Threashold [Double: -120..0]

            // The range is -120..0 dBc and the default is -30. Values are shown with three
            // decimals. A step changes the value by 1 and a knob tick by 0.001.
            m_activeSlotThreashold = new DoubleParameter();     
            m_activeSlotThreashold.Key = "Active Slot Th";
            m_activeSlotThreashold.Accuracy = (Accuracy)AccuracyFactory.Fixed(3);       
            m_activeSlotThreashold.AllowReentrantCalls = false;
            m_activeSlotThreashold.DefaultValue = -30.0;
            m_activeSlotThreashold.DisabledErrorMessage = "";
            m_activeSlotThreashold.DisplayName = "Active Slot Th";
            m_activeSlotThreashold.DynamicMax = null;
            m_activeSlotThreashold.DynamicMin = null;
            m_activeSlotThreashold.EntryQuantizer = null;
            m_activeSlotThreashold.FormatString = "{0:F3}";
            m_activeSlotThreashold.FormattedValue = "0.0";
            m_activeSlotThreashold.FormattedValueSuffix = "dBc";
            m_activeSlotThreashold.MaxValue = 0.0;
            m_activeSlotThreashold.MinValue = -120.0;
            m_activeSlotThreashold.Key = "Active Slot Th";
            m_activeSlotThreashold.NanAllowed = false;
            m_activeSlotThreashold.StepProvider = new ConstantStepProvider(1);
            m_activeSlotThreashold.RpgProvider = new ConstantStepProvider(0.001);
            m_activeSlotThreashold.Value = m_activeSlotThreashold.DefaultValue;
            m_activeSlotThreashold.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region == Active Channel Threashold [Double: -120..0]

            // Same settings as the slot threshold: -120..0 dBc, default -30, three decimals. Its
            // on/off partner is m_activeChannelThreasholdState.
            m_activeChannelThreashold = new DoubleParameter();      
            m_activeChannelThreashold.Key = "Active Ch Th";
            m_activeChannelThreashold.Accuracy = (Accuracy)AccuracyFactory.Fixed(3);       
            m_activeChannelThreashold.AllowReentrantCalls = false;
            m_activeChannelThreashold.DefaultValue = -30.0;
            m_activeChannelThreashold.DisabledErrorMessage = "";
            m_activeChannelThreashold.DisplayName = "Active Ch Th";
            m_activeChannelThreashold.DynamicMax = null;
            m_activeChannelThreashold.DynamicMin = null;
            m_activeChannelThreashold.EntryQuantizer = null;
            m_activeChannelThreashold.FormatString = "{0:F3}";
            m_activeChannelThreashold.FormattedValue = "0.0";
            m_activeChannelThreashold.FormattedValueSuffix = "dBc";
            m_activeChannelThreashold.MaxValue = 0.0;
            m_activeChannelThreashold.MinValue = -120.0;
            m_activeChannelThreashold.Key = "Active Ch Th";
            m_activeChannelThreashold.NanAllowed = false;
            m_activeChannelThreashold.StepProvider = new ConstantStepProvider(1);
            m_activeChannelThreashold.RpgProvider = new ConstantStepProvider(0.001);
            m_activeChannelThreashold.Value = m_activeChannelThreashold.DefaultValue;
            m_activeChannelThreashold.SaveRecallType = SaveRecallTypes.Standard;

            #endregion

            #region  == Active Channel Threashold  State
            // Defaults to true. It is bound to :TDEMod:THReshold:CHANnel:AUTO, separately from the
            // threshold value.
            m_activeChannelThreasholdState = new BooleanParameter();       
            m_activeChannelThreasholdState.Key = "Active Ch Th State";
            m_activeChannelThreasholdState.DefaultValue = true;
            m_activeChannelThreasholdState.Value = m_activeChannelThreasholdState.DefaultValue;
            m_activeChannelThreasholdState.DisabledErrorMessage = "";
            m_activeChannelThreasholdState.FormatProvider = null;    
            m_activeChannelThreasholdState.WrapAround = true;
            m_activeChannelThreasholdState.SaveRecallType = SaveRecallTypes.Standard;
            #endregion
          
            #region  == EVM Result IQ Offset [ENum: STANdard | EXClude]
            // Defaults to Standard. Because Included has the same value as Standard, a parameter
            // set to Included reports as Standard.
            m_evmResultIQOffset = new EnumParameter<EnumEvmResultIqOffset>(true); 
            m_evmResultIQOffset.Key = "EVM Result IQ Offset";
            m_evmResultIQOffset.DisabledErrorMessage = "";
            m_evmResultIQOffset.FormatProvider = null;
            m_evmResultIQOffset.DefaultValue = EnumEvmResultIqOffset.Standard;
            m_evmResultIQOffset.WrapAround = true;   
            m_evmResultIQOffset.Value = m_evmResultIQOffset.DefaultValue;
            m_evmResultIQOffset.SaveRecallType = SaveRecallTypes.Standard;     
            #endregion

            #region  == Normalize [Boolean: ON | OFF]
            // Defaults to true and is bound to :TDEMod:NORMalize for every dictionary.
            m_Normalize = new BooleanParameter();      
            m_Normalize.Key = "Normalize";
            m_Normalize.DefaultValue = true;
            m_Normalize.Value = m_Normalize.DefaultValue;
            m_Normalize.DisabledErrorMessage = "";
            m_Normalize.FormatProvider = null;    
            m_Normalize.WrapAround = true;   
            m_Normalize.SaveRecallType = SaveRecallTypes.Standard;      
            #endregion
            // The branch runs only when the dictionary name equals "TD-SCDMA" exactly, with
            // case-sensitive string equality. Otherwise every field created inside it stays null,
            // which is why CreateScpiNodes repeats this test and null-checks these fields.
            if (_data.Name == "TD-SCDMA")
            {
                #region  == Compensate IQ amplitude  imbalance[Boolean: ON | OFF]
                // Defaults to false. It gets the :TDEMod:EVMMinimize:IQIMbalance path only when
                // the Enhanced license check passes.
                m_compensateIQImb = new BooleanParameter();      
                m_compensateIQImb.Key = "CompensateIQImb";
                m_compensateIQImb.DefaultValue = false;
                m_compensateIQImb.Value = m_compensateIQImb.DefaultValue;
                m_compensateIQImb.DisabledErrorMessage = "";
                m_compensateIQImb.FormatProvider = null;     
                m_compensateIQImb.WrapAround = true;
                m_compensateIQImb.SaveRecallType = SaveRecallTypes.Standard;
                #endregion

                #region  == Compensate IQ imbalance frequency dependency [Boolean: ON | OFF]
                m_compensateIQImbFreq = new BooleanParameter();    
                m_compensateIQImbFreq.Key = "CompensateIQImbFreq";
                m_compensateIQImbFreq.DefaultValue = false;
                m_compensateIQImbFreq.Value = m_compensateIQImb.DefaultValue;
                m_compensateIQImbFreq.DisabledErrorMessage = "";
                m_compensateIQImbFreq.FormatProvider = null;   
                m_compensateIQImbFreq.WrapAround = true;
                m_compensateIQImbFreq.SaveRecallType = SaveRecallTypes.Standard;
                #endregion

                #region  == RRC Filter[Boolean: ON | OFF]
                // Defaults to true. It gets a SCPI path only with the EnhancedU license.
                m_rrcFilter = new BooleanParameter();  
                m_rrcFilter.Key = "RRC Filter";
                m_rrcFilter.DefaultValue = true;
                m_rrcFilter.Value = true;
                m_rrcFilter.SaveRecallType = SaveRecallTypes.Standard;
                #endregion

                #region  == Spectrum [ENum: NORMal | INVert]
                // Defaults to Normal and has no license gate. It is bound whenever the dictionary
                // is TD-SCDMA.
                m_spectrum = new EnumParameter<EnumSpectrum>(true);     
                m_spectrum.Key = "Spectrum";
                m_spectrum.DisabledErrorMessage = "";
                m_spectrum.FormatProvider = null;
                m_spectrum.DefaultValue = EnumSpectrum.Normal;
                m_spectrum.WrapAround = true;    
                m_spectrum.Value = m_spectrum.DefaultValue;
                m_spectrum.SaveRecallType = SaveRecallTypes.Standard;
                #endregion

                #region  == Equalizer Mode [Enum]
                // Uses the MEqualizerModeType enum and defaults to its None member. It is bound to
                // :TDEMod:MEQ without a license check.
                m_EqualizerMode = new EnumParameter<MEqualizerModeType>(true); 
                m_EqualizerMode.Key = "MEqualizer Mode";
                m_EqualizerMode.DefaultValue = MEqualizerModeType.None;
                m_EqualizerMode.Value = m_EqualizerMode.DefaultValue;
                m_EqualizerMode.SaveRecallType = SaveRecallTypes.Standard;
                #endregion
                #region
                // The as-cast yields null when the lookup does not return an
                // IEnumParameter<RadioDevice>. In that case a new parameter is built below.
                // Otherwise the instance already stored in the dictionary is reused, and its
                // settings are left as they are.
                m_radioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                if (m_radioDevice == null)
                {
                    // The fallback parameter starts at BS, is marked customer-visible and uses
                    // standard save/recall, like the other parameters.
                    m_radioDevice = new EnumParameter<RadioDevice>(true);
                    m_radioDevice.AllowReentrantCalls = false;
                    m_radioDevice.CustomerVisible = true;
                    m_radioDevice.DefaultValue = RadioDevice.BS;
                    m_radioDevice.DisabledErrorMessage = "";
                    m_radioDevice.FormatProvider = null;
                    m_radioDevice.Key = "Radio Device";
                    m_radioDevice.Value = RadioDevice.BS;
                    m_radioDevice.WrapAround = true;
                    m_radioDevice.SaveRecallType = SaveRecallTypes.Standard;
                }
                #endregion
                #region  == peakToMeanRatio
                // The factory receives the SCPI extender from the base class, so this parameter
                // depends on that extender already being available when CreateDataObjects runs.
                m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(_scpiExtender, 12.4, false);
                #endregion
                #region
                // The range is 1..15 and the default is 1. It is bound to :TDEMod:CARrier:NUMber.
                m_demodCarrierNumber = new IntParameter();
                m_demodCarrierNumber.Key = "Carrier Number";
                m_demodCarrierNumber.MaxValue = 15;
                m_demodCarrierNumber.MinValue = 1;
                m_demodCarrierNumber.DefaultValue = 1;
                m_demodCarrierNumber.Value = m_demodCarrierNumber.DefaultValue;
                m_demodCarrierNumber.SaveRecallType = SaveRecallTypes.Standard;
                m_demodCarrierNumber.DisplayName = "Carrier Number";
                #endregion
                #region
                // Same range and default as the carrier number (1..15, default 1). It is bound
                // separately to :TDEMod:CARrier:RESult.
                m_demodCarrierResult = new IntParameter();
                m_demodCarrierResult.Key = "Carrier Result";
                m_demodCarrierResult.MaxValue = 15;
                m_demodCarrierResult.MinValue = 1;
                m_demodCarrierResult.DefaultValue = 1;
                m_demodCarrierResult.Value = m_demodCarrierResult.DefaultValue;
                m_demodCarrierResult.SaveRecallType = SaveRecallTypes.Standard;
                m_demodCarrierResult.DisplayName = "Carrier Result";
                #endregion
                #region
                // Defaults to None. It is bound to :TDEMod:EDCH:FRCHannel only with the EnhancedC
                // license.
                m_FixedReferenceChannel = new EnumParameter<EnumFixedReferenceChannel>(true);
                m_FixedReferenceChannel.Key = "Fixed Reference Channel";
                m_FixedReferenceChannel.DefaultValue = EnumFixedReferenceChannel.None;
                m_FixedReferenceChannel.Value = m_FixedReferenceChannel.DefaultValue;
                m_FixedReferenceChannel.SaveRecallType = SaveRecallTypes.Standard;
                #endregion
                #region  == Fixed Reference Channel Vector [IListParameterArray]
                // Holds three list parameters and is marked customer-visible. It shares the
                // EnhancedC license gate with the Fixed Reference Channel selector.
                _FRCVectorArray = new ListParameterArray();
                _FRCVectorArray.Key = "Fixed Reference Channel Vector";
                _FRCVectorArray.CustomerVisible = true;
                // Size must be set to 3 before the loop, so that indices 0..2 exist when each
                // element is given an int element type.
                _FRCVectorArray.Size = 3;
                for (int arrayIndex = 0; arrayIndex < 3; arrayIndex++)
                {
                    _FRCVectorArray[arrayIndex].ElementType = new IntParameter();
                }
                _FRCVectorArray.DisabledErrorMessage = "";
                _FRCVectorArray.SaveRecallType = SaveRecallTypes.Standard;
                // A new int array of length MAX_CHANNEL_NUMBER is zero-filled by C#, so each of
                // the three lists starts as 31 zeros.
                int[] di;
                di = new int[MAX_CHANNEL_NUMBER];     
                // For every entry, the default and the current value are each built as their own
                // ListValue object from the same array.
                _FRCVectorArray[0].DefaultValue = new ListValue(di);
                _FRCVectorArray[0].Value = new ListValue(di);
                _FRCVectorArray[1].DefaultValue = new ListValue(di);
                _FRCVectorArray[1].Value = new ListValue(di);
                _FRCVectorArray[2].DefaultValue = new ListValue(di);
                _FRCVectorArray[2].Value = new ListValue(di);
                #endregion
            }

            #region  == HSDPA/8PSK[Boolean: ON | OFF]
            // Defaults to false and is bound for every dictionary. In its SCPI path, the bracketed
            // :STATe keyword is optional.
            m_hsdpa8psk = new BooleanParameter();
            m_hsdpa8psk.Key = "HSDPA/8PSK";
            m_hsdpa8psk.DefaultValue = false;
            m_hsdpa8psk.Value = m_hsdpa8psk.DefaultValue;
            m_hsdpa8psk.DisabledErrorMessage = "";
            m_hsdpa8psk.FormatProvider = null;
            m_hsdpa8psk.WrapAround = true;
            m_hsdpa8psk.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == Multi Carrier Demod [Boolean: ON | OFF]
            // Defaults to false and is bound to :TDEMod:MCARrier for every dictionary.
            m_multiCarrierDemod = new BooleanParameter();
            m_multiCarrierDemod.Key = "Multi-Carrier Demod";
            m_multiCarrierDemod.DefaultValue = false;
            m_multiCarrierDemod.Value = m_multiCarrierDemod.DefaultValue;
            m_multiCarrierDemod.DisabledErrorMessage = "";
            m_multiCarrierDemod.FormatProvider = null;
            m_multiCarrierDemod.WrapAround = true;
            m_multiCarrierDemod.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region == = measBarShowTimeSlot

            // Defaults to true. No SCPI node is set for it here.
            m_measBarShowTimeSlot = new BooleanParameter(); 
            m_measBarShowTimeSlot.Key = "MeasBar Show TimeSlot";
            m_measBarShowTimeSlot.DefaultValue = true;
            m_measBarShowTimeSlot.Value = m_measBarShowTimeSlot.DefaultValue;
            m_measBarShowTimeSlot.DisabledErrorMessage = "";
            m_measBarShowTimeSlot.FormatProvider = null;
            m_measBarShowTimeSlot.WrapAround = true;
            m_measBarShowTimeSlot.SaveRecallType = SaveRecallTypes.Standard;
            #endregion

            #region  == == Display TimeSlot Count [Int32: 1..18]

            // Keyed "DisplayTimeSlotCount". The range is 1..18 and the default is 1, with no SCPI
            // node here.
            m_diaplayTsCount = new IntParameter();
            m_diaplayTsCount.Key = "DisplayTimeSlotCount";
            m_diaplayTsCount.MaxValue = 18;
            m_diaplayTsCount.MinValue = 1;
            m_diaplayTsCount.DefaultValue = 1;
            m_diaplayTsCount.Value = m_diaplayTsCount.DefaultValue;
            m_diaplayTsCount.SaveRecallType = SaveRecallTypes.Standard;
            m_diaplayTsCount.DisplayName = "DisplayTimeSlotCount";
            #endregion

        }
        
        /// <summary>
        /// Every path is the root followed by a fixed suffix. For example, the default root and
        /// ":TDEMod:ALPHa" give "[:SENSe]:TDEMod:ALPHa". The first group is registered for any
        /// dictionary. The TD-SCDMA group adds alias paths and mode-only parameters, part of them
        /// behind license checks.
        /// </summary>
        private void CreateScpiNodes(string scpiName)
        {
            #region == Measurement:TD-SCDMA:Demod
            SetScpiCommand(m_scrambleCode, scpiName + ":TDEMod:SCODe");
            SetScpiCommand(m_uplinkPilot, scpiName + ":TDEMod:UPTS");
            // This is the first of up to three paths to the same time slot parameter. The TD-SCDMA
            // branch adds :TDEMod:ANALysis:TIMSlot and :RADio:SLOT.
            SetScpiCommand(m_analysisTimeslot, scpiName + ":SLOT");
            SetScpiCommand(m_syncType, scpiName + ":TDEMod:SYNC");
            SetScpiCommand(m_uplinkSwitchPoint, scpiName + ":TDEMod:ULSPoint");
            SetScpiCommand(m_slotFreqRef, scpiName + ":TDEMod:SREFerence");
            SetScpiCommand(m_timingRef, scpiName + ":TDEMod:TREFerence");
            SetScpiCommand(m_maxUserTS0, scpiName + ":TDEMod:MXUSer:TS0");
            SetScpiCommand(m_maxUserTS1, scpiName + ":TDEMod:MXUSer:TS1");
            SetScpiCommand(m_maxUserTS2, scpiName + ":TDEMod:MXUSer:TS2");
            SetScpiCommand(m_maxUserTS3, scpiName + ":TDEMod:MXUSer:TS3");
            SetScpiCommand(m_maxUserTS4, scpiName + ":TDEMod:MXUSer:TS4");
            SetScpiCommand(m_maxUserTS5, scpiName + ":TDEMod:MXUSer:TS5");
            SetScpiCommand(m_maxUserTS6, scpiName + ":TDEMod:MXUSer:TS6");
            SetScpiCommand(m_spreadCodeLength, scpiName + ":TDEMod:SCLength");
            SetScpiCommand(m_codeChannel, scpiName + ":TDEMod:CDCHannel");
            SetScpiCommand(m_codeChannelState, scpiName + ":TDEMod:CDCHannel:SELect");
            SetScpiCommand(m_selectAllCodeChannel, scpiName + ":TDEMod:CDCHannel:SALL");
            // The boolean scheme and detection parameters use :AUTO paths. The Auto/Man detection
            // parameter uses the bare :DETection path.
            SetScpiCommand(m_modScheme, scpiName + ":TDEMod:MODScheme:AUTO");
            SetScpiCommand(m_codeChanDet, scpiName + ":TDEMod:CDCHannel:DETection:AUTO");
            SetScpiCommand(m_codeChanDetAutoMan, scpiName + ":TDEMod:CDCHannel:DETection");
            SetScpiCommand(m_filterAlpha, scpiName + ":TDEMod:ALPHa");
            SetScpiCommand(m_activeSlotThreashold, scpiName + ":TDEMod:THReshold:SLOT");
            SetScpiCommand(m_activeChannelThreashold, scpiName + ":TDEMod:THReshold:CHANnel");
            SetScpiCommand(m_activeChannelThreasholdState, scpiName + ":TDEMod:THReshold:CHANnel:AUTO");
            SetScpiCommand(m_evmResultIQOffset, scpiName + ":TDEMod:EVMResult:IQOFfset");
            SetScpiCommand(m_Normalize, scpiName + ":TDEMod:NORMalize");
            // This path sits under :RADio:CONFigure, unlike most paths here, which sit under
            // :TDEMod.
            SetScpiCommand(m_hsdpa8psk, scpiName + ":RADio:CONFigure:HSDPa[:STATe]");
            SetScpiCommand(m_multiCarrierDemod, scpiName + ":TDEMod:MCARrier");

            // TD-SCDMA Mode UI
            if (_data.Name == "TD-SCDMA")
            {
                // These lines add alias paths to parameters that already have a node above, so the
                // same object answers to several commands.
                SetScpiCommand(m_analysisTimeslot, scpiName + ":TDEMod:ANALysis:TIMSlot");
                SetScpiCommand(m_analysisTimeslot, scpiName + ":RADio:SLOT");
                SetScpiCommand(m_uplinkSwitchPoint, scpiName + ":RADio:ULSPoint");

                // The license result gates only SCPI registration. Without the license, the IQ
                // imbalance parameters still exist at their defaults but get no SCPI path.
                bool hasTdscdmaEnhancedBasic = TdscdmaCommonUtil.CheckTdscdmaEnhancedLicense(TDSCDMAType.Enhanced);
                if (hasTdscdmaEnhancedBasic)
                {
                    // Both IQ imbalance fields were created under the same name test in
                    // CreateDataObjects, so inside this branch they are normally non-null.
                    if (m_compensateIQImb != null)
                    {
                        SetScpiCommand(m_compensateIQImb, scpiName + ":TDEMod:EVMMinimize:IQIMbalance");
                    }
                    if(m_compensateIQImbFreq != null)
                    {
                        SetScpiCommand(m_compensateIQImbFreq, scpiName + ":TDEMod:IQIMbalance:FCOMpen");
                    }
                }

                // The RRC filter gets its path only when the EnhancedU check passes. The optional
                // bracketed keywords allow the short form :TDEMod:FILTer.
                bool isHasTDSCDMAEnhancedU = TdscdmaCommonUtil.CheckTdscdmaEnhancedLicense(TDSCDMAType.EnhancedU);
                if (isHasTDSCDMAEnhancedU)
                {
                    if (m_rrcFilter != null)
                    {
                        SetScpiCommand(m_rrcFilter, scpiName + ":TDEMod:FILTer[:RRC][:STATe]");
                    }
                }

                // Both the FRC selector and its three-entry vector array need the EnhancedC
                // license to get SCPI paths.
                bool isHasTDSCDMAEnhancedC = TdscdmaCommonUtil.CheckTdscdmaEnhancedLicense(TDSCDMAType.EnhancedC);
                if (isHasTDSCDMAEnhancedC)
                {
                    if (m_FixedReferenceChannel != null)
                    {
                        SetScpiCommand(m_FixedReferenceChannel, scpiName + ":TDEMod:EDCH:FRCHannel");
                    }
                    if (_FRCVectorArray != null)
                    {
                        // Binds the three-element list array to a single path with an index
                        // suffix.
                        SetScpiCommand(_FRCVectorArray, scpiName + ":TDEMod:EDCH:FRCHannel:TS<3>");
                    }
                }

                // No license check applies to the equalizer, so it is bound whenever the
                // dictionary is TD-SCDMA.
                if (m_EqualizerMode != null)
                {
                    SetScpiCommand(m_EqualizerMode, scpiName + ":TDEMod:MEQ");
                }

                if (m_spectrum != null)
                {
                    SetScpiCommand(m_spectrum, scpiName + ":TDEMod:SPECtrum:MIRRor");
                }
                // The radio device may be the shared dictionary instance. It gets three alias
                // paths: :RADio:STANdard:DEVice, :RADio:DEVSelect and :RADio:DEVice.
                if (m_radioDevice != null)
                {
                    SetScpiCommand(m_radioDevice, scpiName + ":RADio:STANdard:DEVice");
                    SetScpiCommand(m_radioDevice, scpiName + ":RADio:DEVSelect");
                    SetScpiCommand(m_radioDevice, scpiName + ":RADio:DEVice");
                }

                // The carrier number and carrier result are each bound only inside this TD-SCDMA
                // branch, after their null checks.
                if(m_demodCarrierNumber != null)
                {
                    SetScpiCommand(m_demodCarrierNumber, scpiName + ":TDEMod:CARrier:NUMber");
                }

                if(m_demodCarrierResult != null)
                {
                    SetScpiCommand(m_demodCarrierResult, scpiName + ":TDEMod:CARrier:RESult");
                }
            }

            #endregion

            #region == Special Funciton Scpi Node

            SetupScpiCommand(scpiName + ":TDEMod");
            SetupSpecialScpiCommand(scpiName + ":TDEMod");
            #endregion
        }

        protected void SetupScpiCommand(string node)
        {
        }

        protected void SetupSpecialScpiCommand(string node)
        {
        }

        #endregion
    }
}

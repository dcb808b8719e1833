/*
 * Builds the complete set of setup parameters for a digital CATV EVM measurement and keeps each in
 * a private field. The constructor stores the owning measurement and then calls
 * InitializeDataObjects once, which creates every parameter in a fixed sequence. Most parameters
 * follow the same pattern: set a key, a default, a starting value equal to that default, a range,
 * a save/recall type, step and knob providers, and often a command path passed to SetScpiCommand.
 * The data dictionary supplies a platform database table whose LO mapping sets the phase-noise
 * option's range and default. Whether that option gets a command path depends on LOModeUtilities.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Agilent.SAPhysics.Interfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Graph.DrawEngine;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using Agilent.Vsa.Measurement.Interop;
using mmArrayInterop = Agilent.Vsa.Measurement.Interop.gpvArrayTypes;
using BriroDor.Data;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// MeasSetupStateFactory builds a macManagedState template tree to operate as the states (settings) for the 
    /// Digital CATV EVM measurement setup.
    [DesignerCategory("")]
    public class MeasSetupStateFactory : StateFactoryBase
    {
        #region Private Member Variables

        // Reference to the ScalarMeasurement that will own these settings
        private DigitalCATVEvmMeasurement m_evmMeas;

        // Information bandwidth.
        private IFrequencyParameter m_infoBW;

        // Measurement interval.
        private IIntParameter m_measInterval;

        // Points per symbol
        private IIntParameter m_outPointsPerSymbol;

        // Measurement filter type
        private IEnumParameter m_measFilterType;

        // reference filter type

        private IEnumParameter m_refFilterType;

        // RRc filter state


        private IBooleanParameter m_rrcFilterState;

        // RRC (square roots cosine) filter Alpha
        private IDoubleParameter m_rrcFilterAlpha;

        // Anti-aliasing filters flag
        private IBooleanParameter m_antiAliasingFilteringFlag;
        // EVM Reference Type
        private IEnumParameter m_EvmReferenceType;

        // Inverts the spectrum for spectrum
        private IEnumParameter m_spectrumInversionType;

        // Clock Delay Adjust
        private IDoubleParameter m_clockDelayAdjust;

        // Lower SNR Flag
        private IBooleanParameter m_lowerSNRFlag;

        // Equalizer Filter On/Off flag
        private IBooleanParameter m_equalizerFlag;

        // Equalizer Output On/Off flag
        private IBooleanParameter m_equalizerOutputFlag;

        // Equalizer Hold flag
        private IBooleanParameter m_equalizerHoldFlag;

        // Equalizer Length
        private IIntParameter m_equalizerLength;

        // Equalizer Adaptation Constant
        private IDoubleParameter m_equalizerAdaptationConstant;

        // Equalizer Reset Flag on MAC
        private IBooleanParameter m_equalizerResetFlag_Mac;

        // Data Block Size on MAC
        private IIntParameter m_dataBlockSize;

        // Data Split Auto on MAC
        private IBooleanParameter m_dataSplitAuto;

        // Enable Data Split for Sync on MAC
        private IBooleanParameter m_enableDataSpiltForSync;

        // Decoing record flag after each decoding []:SENSe]:EVM:DECoding:Flag
        private IBooleanParameter m_decodingFlagRecord;

        // Decoing flag []:SENSe]:EVM:DECoding[:STATe]
        private IBooleanParameter m_decodingFlag;

        //Payload Type
        private IEnumParameter m_payloadType;

        //BER count type
        private IEnumParameter m_berCountType;

        // BER count BITs target
        private IDoubleParameter m_bitsCountBERTarget;

        //BER Processing Flag
        private IBooleanParameter m_BERProcessingFlag;   
        /// <summary>
        /// Start and done flags that go with m_BERProcessingFlag; all three start false and get no
        /// command path.
        /// </summary>
        private IBooleanParameter m_BERCalcualtionStart;
        private IBooleanParameter m_BERCalculationDone;

        // Level Interleave for Decoding
        private IEnumParameter m_interleaveLevel;

        // IF Gain Auto/Manual
        private IBooleanParameter m_IfGainAutoMan = new BooleanParameter();

        // IF Gain On/Off
        private IBooleanParameter m_IfGainOnOff = new BooleanParameter();

        /// <summary>
        /// Created last because its upper limit and default come from the LO mapping in the
        /// platform database table.
        /// </summary>
        private IIntParameter m_PhNoiseOpt;

        #endregion

        #region Constructor
        /// <summary>
        /// The data dictionary must hold a "PlatformDatabase" Hashtable with an "LOMapping" entry,
        /// because initialization reads it while building the phase-noise option; every parameter
        /// exists once the constructor returns.
        /// </summary>
        public MeasSetupStateFactory(DigitalCATVEvmMeasurement meas, IDataDictionary data)
            : base("MeasSetupStateFactory")
        {
            m_evmMeas = meas;
            InitializeDataObjects(data);
        }
        #endregion

        #region InitializeDataObjects

        /// <summary>
        /// Creates the parameters one after another and configures them with no branching, except
        /// for the phase-noise option. Fields created at their declaration, the two IF gain flags,
        /// are only configured here and are not re-created.
        /// </summary>
        private void InitializeDataObjects(IDataDictionary data)
        {
            // Only the table's "LOMapping" entry is used, near the end of this method.
            Hashtable table = data.SafeGet<Hashtable>("PlatformDatabase");

            m_infoBW = new FrequencyParameter();
            m_infoBW.Key = "SetupInfoBw";
            // Lower limit of 1 MHz and default of 8 MHz; no maximum and no command path are set
            // for this parameter.
            m_infoBW.MinValue = 1e6;
            m_infoBW.DefaultValue = 8e6;
            m_infoBW.Value = m_infoBW.DefaultValue;
            m_infoBW.Accuracy = AccuracyFactory.Fixed(0); // low precision prevents frequency entry in mHz and keeps consistency with other measurements
            m_infoBW.RpgTicksPerRevolution = 24;

            m_measInterval = new IntParameter();
            m_measInterval.Key = "NumSymbols";
            m_measInterval.DisplayName = "Meas Interval";
            m_measInterval.FormattedValueSuffix = "symbols";
            // The interval in symbols ranges from 100 to 50000 and defaults to 1000.
            m_measInterval.MinValue = 100;
            m_measInterval.MaxValue = 50000;
            m_measInterval.DefaultValue = 1000;
            m_measInterval.Value = m_measInterval.DefaultValue;

            m_measInterval.SaveRecallType = SaveRecallTypes.SettingState;
            m_measInterval.RpgTicksPerRevolution = 24;

            SetScpiCommand(m_measInterval, "[:SENSe]:EVM:SWEep:POINts");

            // Points per symbol
            m_outPointsPerSymbol = new IntParameter();
            m_outPointsPerSymbol.Key = "OutputPtsPerSymbol";
            m_outPointsPerSymbol.DisplayName = "Points/Symbol";
            // With both limits at 1, the only value in range is 1, even though the step and knob
            // lists below run from 1 to 20.
            m_outPointsPerSymbol.MinValue = 1;
            m_outPointsPerSymbol.MaxValue = 1; // 2019-01-25 this is currently the only supported value by design decision
            m_outPointsPerSymbol.DefaultValue = 1;
            m_outPointsPerSymbol.Value = m_outPointsPerSymbol.DefaultValue;
            m_outPointsPerSymbol.SaveRecallType = SaveRecallTypes.SettingState;
            m_outPointsPerSymbol.StepProvider = new PredefinedStepProvider(new double[] { 1, 2, 4, 5, 10, 20 });
            m_outPointsPerSymbol.RpgProvider = new PredefinedStepProvider(new double[] { 1, 2, 4, 5, 10, 20 });
            m_outPointsPerSymbol.RpgTicksPerRevolution = 12;

            // Measurement filter type
            m_measFilterType = new EnumParameter<MeasFilterType>(true);
            m_measFilterType.Key = "MeasFilterType";
            m_measFilterType.DefaultValue = MeasFilterType.RootRaisedCosine;
            m_measFilterType.Value = m_measFilterType.DefaultValue;
            m_measFilterType.SaveRecallType = SaveRecallTypes.SettingState;

            //reference filter type
            m_refFilterType = new EnumParameter<RefFilterType>(true);
            m_refFilterType.Key = "RefFilterType";
            m_refFilterType.DefaultValue = RefFilterType.RaisedCosine;
            m_refFilterType.Value = m_refFilterType.DefaultValue;
            m_refFilterType.SaveRecallType = SaveRecallTypes.SettingState;

            //RRC filter States
            m_rrcFilterState = new BooleanParameter();
            m_rrcFilterState.Key = "RRCFilterState";
            m_rrcFilterState.DefaultValue = true;
            m_rrcFilterState.Value = m_rrcFilterState.DefaultValue;
            m_rrcFilterState.SaveRecallType = SaveRecallTypes.SettingState;
            SetScpiCommand(m_rrcFilterState, "[:SENSe]:EVM:FILTer[:RRC][:STATe]");


            // RRC (square roots cosine) filter Alpha
            m_rrcFilterAlpha = new DoubleParameter();
            // Alpha ranges from 0.01 to 1 and defaults to 0.15, which the F2 format shows as
            // "0.15".
            m_rrcFilterAlpha.Key = "FilterAlpha";
            m_rrcFilterAlpha.DisplayName = "Filter Alpha";
            m_rrcFilterAlpha.FormatString = "{0:F2}";
            m_rrcFilterAlpha.DefaultValue = 0.15;
            m_rrcFilterAlpha.MaxValue = 1;
            m_rrcFilterAlpha.MinValue = .01;
            m_rrcFilterAlpha.Value = m_rrcFilterAlpha.DefaultValue;

            m_rrcFilterAlpha.SaveRecallType = SaveRecallTypes.SettingState;

            // Relative accuracy of 6; the step key and the knob use digit step providers with
            // arguments 1 and 2.
            m_rrcFilterAlpha.Accuracy = AccuracyFactory.Relative(6);

            m_rrcFilterAlpha.StepProvider = new DigitStepProvider(1);
            m_rrcFilterAlpha.RpgProvider = new DigitStepProvider(2);
            m_rrcFilterAlpha.RpgTicksPerRevolution = 24;

            SetScpiCommand(m_rrcFilterAlpha, "[:SENSe]:EVM:FILTer[:RRC]:ALPHa");


            // Anti-Aliasing Filter state
            m_antiAliasingFilteringFlag = new BooleanParameter();
            // Off by default; bound to the out-of-band filtering command path.
            m_antiAliasingFilteringFlag.Key = "AntiAliasingFilteringFlag";
            m_antiAliasingFilteringFlag.DefaultValue = false;
            m_antiAliasingFilteringFlag.Value = m_antiAliasingFilteringFlag.DefaultValue;
            m_antiAliasingFilteringFlag.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_antiAliasingFilteringFlag, "[:SENSe]:EVM:OBFiltering");

            // Clock Delay Adjust
            m_clockDelayAdjust = new DoubleParameter();
            // The minimum and maximum are both 0, so the range holds only the value 0; the step of
            // 0.1 and knob step of 0.01 are still set, and no command path is bound.
            m_clockDelayAdjust.Key = "ClockDelayAdjust";
            m_clockDelayAdjust.DisplayName = "Clock Adjust";
            m_clockDelayAdjust.FormatString = "{0:F2}";
            m_clockDelayAdjust.FormattedValueSuffix = "symbols";
            m_clockDelayAdjust.DefaultValue = 0;
            m_clockDelayAdjust.MinValue = 0;
            m_clockDelayAdjust.MaxValue = 0;
            m_clockDelayAdjust.Value = m_clockDelayAdjust.DefaultValue;
            m_clockDelayAdjust.SaveRecallType = SaveRecallTypes.SettingState;

            m_clockDelayAdjust.Accuracy = AccuracyFactory.Relative(6);

            m_clockDelayAdjust.StepProvider = new ConstantStepProvider(0.1);
            m_clockDelayAdjust.RpgProvider = new ConstantStepProvider(0.01);
            m_clockDelayAdjust.RpgTicksPerRevolution = 12;

            // EVM Reference
            m_EvmReferenceType = new EnumParameter<enumEVMRef>();
            // The two members are added in order, RMS at position 0 and MAX at 1; MAX is the
            // default.
            m_EvmReferenceType.Key = "EvmReferenceType";
            m_EvmReferenceType.Members.Add(new EnumMemberInfo(enumEVMRef.RMS, "RMS", "RMS", 0, true, true));
            m_EvmReferenceType.Members.Add(new EnumMemberInfo(enumEVMRef.MAX, "Max", "MAXimum", 1, true, true));
            m_EvmReferenceType.DefaultValue = enumEVMRef.MAX;
            m_EvmReferenceType.Value = m_EvmReferenceType.DefaultValue;
            m_EvmReferenceType.SaveRecallType = SaveRecallTypes.SettingState;

            base.SetScpiCommand(m_EvmReferenceType, "[:SENSe]:EVM:CMODe");

            // Spectrum Inversion
            m_spectrumInversionType = new EnumParameter<enumSpectrum>();
            // Normal at position 0 and Invert at 1; the spectrum starts out not inverted.
            m_spectrumInversionType.Key = "SpectrumInversionType";
            m_spectrumInversionType.Members.Add(new EnumMemberInfo(enumSpectrum.Normal, "Normal", "NORMal", 0, true, true));
            m_spectrumInversionType.Members.Add(new EnumMemberInfo(enumSpectrum.Invert, "Invert", "INVert", 1, true, true));
            m_spectrumInversionType.DefaultValue = enumSpectrum.Normal;
            m_spectrumInversionType.Value = m_spectrumInversionType.DefaultValue;
            m_spectrumInversionType.SaveRecallType = SaveRecallTypes.SettingState;

            base.SetScpiCommand(m_spectrumInversionType, "[:SENSe]:EVM:SPECtrum");

            // Lower SNR Flag
            m_lowerSNRFlag = new BooleanParameter();
            // Off by default; bound to the low-SNR command path.
            m_lowerSNRFlag.Key = "LowSNRFlag";
            m_lowerSNRFlag.DefaultValue = false;
            m_lowerSNRFlag.Value = m_lowerSNRFlag.DefaultValue;
            m_lowerSNRFlag.SaveRecallType = SaveRecallTypes.SettingState;

            base.SetScpiCommand(m_lowerSNRFlag, "[:SENSe]:EVM:LSNR");

            // Equalizer Filter On/Off flag 
            m_equalizerFlag = new BooleanParameter();
            // The equalizer starts off, and other equalizer settings below depend on this flag.
            m_equalizerFlag.Key = "EqualizerFlag";
            m_equalizerFlag.DefaultValue = false;
            m_equalizerFlag.Value = m_equalizerFlag.DefaultValue;
            m_equalizerFlag.SaveRecallType = SaveRecallTypes.SettingState;

            base.SetScpiCommand(m_equalizerFlag, "[:SENSe]:EVM:EQUalization:STATe");

            // Equalizer Output On/Off flag - by default it is based on the above Equalization On/Off flag,
            // but if SetEQOutput is used, they may be different.  When Equalizater Flag is OFF, always show measured EVM.
            m_equalizerOutputFlag = new BooleanParameter();
            // Its own default is true, but the starting value is copied from the equalizer flag's
            // default of false, so it begins false. No command path is bound here.
            m_equalizerOutputFlag.Key = "EqualizerOutputFlag";
            m_equalizerOutputFlag.DefaultValue = true;
            m_equalizerOutputFlag.Value = m_equalizerFlag.DefaultValue;
            m_equalizerOutputFlag.SaveRecallType = SaveRecallTypes.SettingState;

            // Equalizer Hold flag 
            m_equalizerHoldFlag = new BooleanParameter();
            // Off by default; bound to the equalization hold command path.
            m_equalizerHoldFlag.Key = "EqualizerHoldFlag";
            m_equalizerHoldFlag.DefaultValue = false;
            m_equalizerHoldFlag.Value = m_equalizerHoldFlag.DefaultValue;
            m_equalizerHoldFlag.SaveRecallType = SaveRecallTypes.SettingState;

            base.SetScpiCommand(m_equalizerHoldFlag, "[:SENSe]:EVM:EQUalization:HOLD");

            // Equalizer Length
            m_equalizerLength = new IntParameter();
            // Length in symbols ranges from 3 to 99 and starts at 21. The step key moves it by 10,
            // and the knob moves it by 2 with 10 ticks per turn; for example, 21 becomes 31 with
            // one step up.
            m_equalizerLength.Key = "EqualizerLength";
            m_equalizerLength.DisplayName = "Filter Length";
            m_equalizerLength.FormatString = "{0:F0}";
            m_equalizerLength.FormattedValueSuffix = "symbols";
            m_equalizerLength.DefaultValue = 21;  // Changed from 41 to 21
            m_equalizerLength.MinValue = 3;
            m_equalizerLength.MaxValue = 99;
            m_equalizerLength.Value = m_equalizerLength.DefaultValue;
            m_equalizerLength.SaveRecallType = SaveRecallTypes.SettingState;

            m_equalizerLength.StepProvider = new ConstantStepProvider(10);
            m_equalizerLength.RpgProvider = new ConstantStepProvider(2);
            m_equalizerLength.RpgTicksPerRevolution = 10;

            SetScpiCommand(m_equalizerLength, "[:SENSe]:EVM:EQUalization:FLENgth");

            // Equalizer Adaptation Constant
            m_equalizerAdaptationConstant = new DoubleParameter();
            // Ranges from 0.000001 to 100 and defaults to 10; the F6 format shows the default as
            // "10.000000", so values as small as the minimum stay visible.
            m_equalizerAdaptationConstant.Key = "EqualizerAdaptationConstant";
            m_equalizerAdaptationConstant.DisplayName = "Convergence";
            m_equalizerAdaptationConstant.FormatString = "{0:F6}";
            m_equalizerAdaptationConstant.DefaultValue = 10;
            m_equalizerAdaptationConstant.MaxValue = 100;
            m_equalizerAdaptationConstant.MinValue = .000001;
            m_equalizerAdaptationConstant.Value = m_equalizerAdaptationConstant.DefaultValue;
            m_equalizerAdaptationConstant.SaveRecallType = SaveRecallTypes.SettingState;

            m_equalizerAdaptationConstant.Accuracy = AccuracyFactory.Relative(6);

            SetScpiCommand(m_equalizerAdaptationConstant, "[:SENSe]:EVM:EQUalization:CONVergence");

            // RRC (square roots cosine) filter Alpha
            m_rrcFilterAlpha = new DoubleParameter();
            m_rrcFilterAlpha.Key = "FilterAlpha";
            m_rrcFilterAlpha.DisplayName = "Filter Alpha";
            m_rrcFilterAlpha.FormatString = "{0:F2}";
            m_rrcFilterAlpha.DefaultValue = 0.15;
            m_rrcFilterAlpha.MaxValue = 1;
            m_rrcFilterAlpha.MinValue = .01;
            m_rrcFilterAlpha.Value = m_rrcFilterAlpha.DefaultValue;
            m_rrcFilterAlpha.SaveRecallType = SaveRecallTypes.SettingState;


            m_rrcFilterAlpha.Accuracy = AccuracyFactory.Relative(6);

            m_rrcFilterAlpha.StepProvider = new DigitStepProvider(1);
            m_rrcFilterAlpha.RpgProvider = new DigitStepProvider(2);
            m_rrcFilterAlpha.RpgTicksPerRevolution = 24;

            SetScpiCommand(m_rrcFilterAlpha, "[:SENSe]:EVM:FILTer[:RRC]:ALPHa");

            // Equalizer Reset Flag on MAC
            m_equalizerResetFlag_Mac = new BooleanParameter();
            // Off by default, with no command path, so it is reached only through its key.
            m_equalizerResetFlag_Mac.Key = "EqualizerResetFlag";
            m_equalizerResetFlag_Mac.DefaultValue = false;
            m_equalizerResetFlag_Mac.Value = m_equalizerResetFlag_Mac.DefaultValue;
            m_equalizerResetFlag_Mac.SaveRecallType = SaveRecallTypes.SettingState;

            // Payload Type
            m_payloadType = new EnumParameter<enumPayload>();
            // Data at position 0 and Null at 1; the default is Data.
            m_payloadType.Key = "PayloadType";
            m_payloadType.Members.Add(new EnumMemberInfo(enumPayload.DATA, "Data", "DATA", 0, true, true));
            m_payloadType.Members.Add(new EnumMemberInfo(enumPayload.NULL, "Null", "NULL", 1, true, true));
            m_payloadType.DefaultValue = enumPayload.DATA;
            m_payloadType.Value = m_payloadType.DefaultValue;
            m_payloadType.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_payloadType, "[:SENSe]:EVM:PAYLoad");

            //Decoding Flag
            m_decodingFlag = new BooleanParameter();
            // Off by default; bound to the decoding state command path.
            m_decodingFlag.Key = "DecodingFlag";
            m_decodingFlag.DefaultValue = false;
            m_decodingFlag.Value = m_decodingFlag.DefaultValue;
            m_decodingFlag.SaveRecallType = SaveRecallTypes.SettingState;
            SetScpiCommand(m_decodingFlag, "[:SENSe]:EVM:DECoding:STATe");

            m_decodingFlagRecord = new BooleanParameter();  // This is to record the actual flag for producion test = submit measured EVM result, not flag!!
            // Unlike m_decodingFlag, this one gets no command path.
            m_decodingFlagRecord.Key = "DecodingFlagRecord";
            m_decodingFlagRecord.DefaultValue = false;
            m_decodingFlagRecord.Value = m_decodingFlagRecord.DefaultValue;
            m_decodingFlagRecord.SaveRecallType = SaveRecallTypes.SettingState;

            //BER count type
            m_berCountType = new EnumParameter<BERCountType>();
            // Before RS at position 0 and After RS at 1; counting starts before RS.
            m_berCountType.Key = "BERCountType";
            m_berCountType.Members.Add(new EnumMemberInfo(BERCountType.BeforeRS, "Before RS", "BRS", 0, true, true)); 
            m_berCountType.Members.Add(new EnumMemberInfo(BERCountType.AfterRS, "After RS", "ARS", 1, true, true)); 
            
            m_berCountType.DefaultValue = BERCountType.BeforeRS;
            m_berCountType.Value = m_berCountType.DefaultValue;
            m_berCountType.SaveRecallType = SaveRecallTypes.SettingState;
            SetScpiCommand(m_berCountType, "[:SENSe]:EVM:BERCount:TYPE");

            m_bitsCountBERTarget = new DoubleParameter();
            // Ranges from 1 to 1e25 and defaults to 1e8 bits. The E4 format shows the default as
            // "1.0000E+008". No save/recall type is assigned here, so it keeps whatever
            // DoubleParameter starts with.
            m_bitsCountBERTarget.Key = "BitsCountBERTarget";
            m_bitsCountBERTarget.DefaultValue = 1E8;
           	m_bitsCountBERTarget.Value = 1E8;
      	    m_bitsCountBERTarget.MinValue = 1;
      	    m_bitsCountBERTarget.MaxValue= 1E25;
            // The knob moves the target by 1000 and the step key by 100000; for example, 1e8 plus
            // one step gives 100100000.
            m_bitsCountBERTarget.RpgProvider = new ConstantStepProvider(1000);
            m_bitsCountBERTarget.StepProvider = new ConstantStepProvider(100000);
            m_bitsCountBERTarget.DisplayName = "BER Bit Count";
            m_bitsCountBERTarget.FormatString = "{0:E4}";
            m_bitsCountBERTarget.FormattedValueSuffix = "bits";

            SetScpiCommand(m_bitsCountBERTarget, "[:SENSe]:EVM:BERCount:BITS");

           //BER Processing Flag
            m_BERProcessingFlag = new BooleanParameter();
            // This flag and the start and done flags after it all start false and use
            // InstrumentLifetime instead of SettingState. None of them gets a command path.
            m_BERProcessingFlag.Key = "BERProcessingFlag";
            m_BERProcessingFlag.DefaultValue = false;
            m_BERProcessingFlag.Value = false;
            m_BERProcessingFlag.SaveRecallType = SaveRecallTypes.InstrumentLifetime; 

            m_BERCalcualtionStart = new BooleanParameter();
            m_BERCalcualtionStart.Key = "BERCalculationStart";
            m_BERCalcualtionStart.DefaultValue = false;
            m_BERCalcualtionStart.Value = false;
            m_BERCalcualtionStart.SaveRecallType = SaveRecallTypes.InstrumentLifetime; 

           //BER Calculation Done
            m_BERCalculationDone = new BooleanParameter();
            m_BERCalculationDone.Key = "BERCalculationDone";
            m_BERCalculationDone.DefaultValue = false;
            m_BERCalculationDone.Value = false;
            m_BERCalculationDone.SaveRecallType = SaveRecallTypes.InstrumentLifetime;   


        

            ////Interleaver Level
            m_interleaveLevel = new EnumParameter<enumInterleaveLevel>();
            // Level1 at position 0 and Level2 at 1; decoding starts at Level2.
            m_interleaveLevel.Key = "InterleaverLevel";
            m_interleaveLevel.Members.Add(new EnumMemberInfo(enumInterleaveLevel.Level1, "Level1", "LEVel1", 0, true, true));
            m_interleaveLevel.Members.Add(new EnumMemberInfo(enumInterleaveLevel.Level2, "Level2", "LEVel2", 1, true, true));
            m_interleaveLevel.DefaultValue = enumInterleaveLevel.Level2;
            m_interleaveLevel.Value = m_interleaveLevel.DefaultValue;
            m_interleaveLevel.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_interleaveLevel, "[:SENSe]:EVM:DECoding:INTerleave");

            m_dataBlockSize = new IntParameter();
            // Block size in symbols ranges from 100 to 20000 and defaults to 4000. It is bound to
            // a service production command path rather than a sense path.
            m_dataBlockSize.Key = "DataBlockSizeInSymbol";
            m_dataBlockSize.DefaultValue = 4000;
            m_dataBlockSize.MinValue = 100;
            m_dataBlockSize.MaxValue = 20000;
            m_dataBlockSize.Value = m_dataBlockSize.DefaultValue;
            m_dataBlockSize.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_dataBlockSize, ":SERVice[:PRODuction]:EVM:DECoding:BLOCk:SPLit:SIZE");

            m_enableDataSpiltForSync = new BooleanParameter();
            // On by default; bound to the service path that enables block splitting.
            m_enableDataSpiltForSync.Key = "EnableDataSplitForSync";
            m_enableDataSpiltForSync.DefaultValue = true;
            m_enableDataSpiltForSync.Value = m_enableDataSpiltForSync.DefaultValue;
            m_enableDataSpiltForSync.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_enableDataSpiltForSync, ":SERVice[:PRODuction]:EVM:DECoding:BLOCk:SPLit[:ENABle]");

            m_dataSplitAuto = new BooleanParameter();
            // On by default; bound to the service path for automatic block splitting.
            m_dataSplitAuto.Key = "DataSplitAuto";
            m_dataSplitAuto.DefaultValue = true;
            m_dataSplitAuto.Value = m_dataSplitAuto.DefaultValue;
            m_dataSplitAuto.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_dataSplitAuto, ":SERVice[:PRODuction]:EVM:DECoding:BLOCk:SPLit:AUTO");

            // IF Gain Auto/Manual
            m_IfGainAutoMan.Key = "IFGainAuto";
            m_IfGainAutoMan.DefaultValue = true;
            m_IfGainAutoMan.Value = m_IfGainAutoMan.DefaultValue;
            m_IfGainAutoMan.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_IfGainAutoMan, "[:SENSe]:EVM:IF:GAIN:AUTO[:STATe]");

            // IF Gain On/Off
            m_IfGainOnOff.Key = "IFGain";
            m_IfGainOnOff.DefaultValue = false;
            m_IfGainOnOff.Value = m_IfGainOnOff.DefaultValue;
            m_IfGainOnOff.SaveRecallType = SaveRecallTypes.SettingState;

            SetScpiCommand(m_IfGainOnOff, "[:SENSe]:EVM:IF:GAIN[:STATe]");

            // The table entry is cast with "as", so the value is used directly as the LO mapping
            // for the next steps.
            ILoMapping mapping = table["LOMapping"] as ILoMapping;
            m_PhNoiseOpt = new IntParameter();
            m_PhNoiseOpt.Key = "Phase Noise Opt";
            // The upper limit is 5 when the mapping reports spur avoidance and 3 otherwise; the
            // lower limit is 1 in both cases.
            m_PhNoiseOpt.MaxValue = mapping.HasSpurAvoidance ? 5 : 3;
            m_PhNoiseOpt.MinValue = 1;
            // The default comes from the LO mapping rule, with 2 passed in. The current value
            // starts at that default, as a preset leaves it.
            m_PhNoiseOpt.DefaultValue = mapping.AutoRule_PhaseNoiseOptDefaultValue(2);
            m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;

            // The command path is bound only if phase-noise optimization is available now or as an
            // upgrade. Otherwise the parameter still exists with its range and value, but it has
            // no command.
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable
                || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {
                SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:EVM:FREQuency:SYNThesis[:STATe]");
            }
        
        }

        #endregion
    }
}

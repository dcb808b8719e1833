#region Using Directives

using System;
using System.Reflection;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstConfiguration;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFrameworkInternal;
using Keysight.SA.Data;

#endregion

#region Namespace

namespace BriroDor.Measurements.NoiseFigure
{
    #region
    [System.ComponentModel.DesignerCategory("")]
    public class NoiseFigureMeasSetupParamStateFactory : StateFactoryBase
    {
        #region MemberVariables

        private int m_attenStepSize;

        /// <summary>
        /// This limit caps every table list built below: the measurement and calibration ENR
        /// frequency and value lists and the loss before/after frequency and value lists. A
        /// frequency list and its value list share this limit, so they can hold the same number of
        /// points.
        /// </summary>
        readonly int MAX_POINTS = 501;

        #region Sweep Average Group

        private Keysight.SA.Data.IBooleanParameter m_sweepAverageState;
        private Keysight.SA.Data.IIntParameter m_sweepAverageNumber;
        private Keysight.SA.Data.IIntParameter m_sweepAverageCounter;
        private Keysight.SA.Data.IEnumParameter m_averageMode;
        private Keysight.SA.Data.IBooleanParameter m_calibrationPending;
        #endregion Sweep Average Group

        #region ENR Group
        private Keysight.SA.Data.IEnumParameter m_ENRMode;
        private Keysight.SA.Data.IEnumParameter m_ENRStatus;
        private Keysight.SA.Data.IBooleanParameter m_UseCommonENRTable;
        private Keysight.SA.Data.IListParameter m_MeasENRFrequencies;
        private Keysight.SA.Data.IListParameter m_MeasENRValues;
        private Keysight.SA.Data.IListParameter m_CalENRFrequencies;
        private Keysight.SA.Data.IListParameter m_CalENRValues;
        #endregion ENR Group

        #region User Calibration Group
        private Keysight.SA.Data.IOnOffParameter m_applyCal;
        private Keysight.SA.Data.IEnumParameter m_CalType;
        private Keysight.SA.Data.IDoubleParameter m_minAtten;
        private Keysight.SA.Data.IDoubleParameter m_maxAtten;
        private Keysight.SA.Data.IStringParameter m_MeasSerialNumber;
        private Keysight.SA.Data.IStringParameter m_MeasModelID;
        private Keysight.SA.Data.IStringParameter m_CalSerialNumber;
        private Keysight.SA.Data.IStringParameter m_CalModelID;
        private Keysight.SA.Data.IOnOffParameter m_autoLoadENR;
        #endregion User Calibration Group

        #region Hot/Cold Source Group
        private Keysight.SA.Data.IEnumParameter m_noiseSourcePreference;
        private Keysight.SA.Data.IEnumParameter m_NoiseSourceState;
        private Keysight.SA.Data.IBooleanParameter m_SNSAttached;
        private Keysight.SA.Data.IEnumParameter m_SpotENRMode;
        private Keysight.SA.Data.IDoubleParameter m_SpotENR;
        private Keysight.SA.Data.ITemperatureParameter m_SpotTHot;
        private Keysight.SA.Data.IEnumParameter m_TColdMode;
        private Keysight.SA.Data.IBooleanParameter m_BWCC_TColdOnOff;
        private Keysight.SA.Data.ITemperatureParameter m_TCold;
        private Keysight.SA.Data.IBooleanParameter m_SNSTColdMode;
        private Keysight.SA.Data.IDoubleParameter m_SNSTColdValue;
        private Keysight.SA.Data.IBooleanParameter m_UserTColdFromSNS;
        #endregion Hot/Cold Source Group

        #region Loss Compensation Group
        private Keysight.SA.Data.IEnumParameter m_LossCompType;
        private Keysight.SA.Data.IEnumParameter m_LossBeforeDUTMode;
        private Keysight.SA.Data.IBooleanParameter m_BWCC_LossBeforeDUTMode;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_LossBeforeDUTFixedValue;
        private Keysight.SA.Data.ITemperatureParameter m_LossBeforeDUTTemperature;

        private Keysight.SA.Data.IEnumParameter m_LossAfterDUTMode;
        private Keysight.SA.Data.IBooleanParameter m_BWCC_LossAfterDUTMode;
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_LossAfterDUTFixedValue;
        private Keysight.SA.Data.ITemperatureParameter m_LossAfterDUTTemperature;
        #endregion Loss Compensation Group

        #region Cal Settings Group
        private Keysight.SA.Data.ITimeParameter m_noiseSourceSettlingTime;
        private Keysight.SA.Data.IBooleanParameter m_OptimisePreselectorPending; //This is used for pending status of the Optimise Preselector function
        private Keysight.SA.Data.IListParameter m_LossBeforeDUTFrequencies;
        private Keysight.SA.Data.IListParameter m_LossBeforeDUTValues;
        private Keysight.SA.Data.IListParameter m_LossAfterDUTFrequencies;
        private Keysight.SA.Data.IListParameter m_LossAfterDUTValues;
        #endregion Cal Settings Group
        private Keysight.SA.Data.IBooleanParameter m_DeleteUserCalPending; //This is used for pending status of the Delete User Cal function
        #endregion // MemberVariables

        #region Constructor

        /// <summary>
        /// Creates a new NoiseFigureMeasSetupParamStateFactory.
        /// Use const strings in the base constructor to prevent string duplication
        /// in case we wish to change it from the BaseState.
        /// </summary>
        /// <param name="dd">Data dictionary.</param>
        public NoiseFigureMeasSetupParamStateFactory(IDataDictionary dd) : base("NoiseFigureMeasSetupParamStateFactory")
        {
            EngineeringFormatter formatter = new EngineeringFormatter();

            // The step size is read once, here, from the data dictionary and reused for the entry
            // quantizer, knob and step providers of both attenuation range parameters. A later
            // change to the dictionary value does not reach those providers. The cast assumes the
            // entry is an IIntParameter, and a missing or differently typed entry stops
            // construction.
            m_attenStepSize = ((Keysight.SA.Data.IIntParameter)dd["Mechanical Atten Step Size"]).Value;
            //////////////////////////////////////////////////////////////////////////
            //////////////////           sweep average group         /////////////////
            //////////////////////////////////////////////////////////////////////////

            // Initialize the avgState parameters.
            m_sweepAverageState = new Keysight.SA.Data.BooleanParameter
            {
                CustomerVisible = true,
                DefaultValue = false,
                DisabledErrorMessage = "",
                Enabled = true,
                Key = "Sweep Average State",
                SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting
            };
            // The object initializer sets DefaultValue but not Value, so Value is copied from the
            // default here. Without this line the state would start at the type's own default
            // rather than the one declared above.
            m_sweepAverageState.Value = m_sweepAverageState.DefaultValue;
            _scpiExtender.SetScpiCommand(m_sweepAverageState, "[:SENSe][:NFIGure]:AVERage[:STATe]");
            _scpiExtender.SetScpiQuery(m_sweepAverageState, "[:SENSe][:NFIGure]:AVERage[:STATe]");


            // Initialize the avgNum parameter.
            {
                // This is the averaging count a user sets. Its range is 1 to 10000.
                m_sweepAverageNumber = new Keysight.SA.Data.IntParameter
                {
                    CustomerVisible = true,
                    DefaultValue = 10,
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.AvgNum,
                    EntryQuantizer = null,
                    FormatProvider = formatter,
                    FormatString = "{0:D}",
                    FormattedValue = "1",
                    Key = "Sweep Average Number",
                    MaxValue = 10000,
                    MinValue = 1,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting
                };
                _scpiExtender.SetScpiCommand(m_sweepAverageNumber, "[:SENSe][:NFIGure]:AVERage:COUNt");
                _scpiExtender.SetScpiQuery(m_sweepAverageNumber,   "[:SENSe][:NFIGure]:AVERage:COUNt");
                // This alias maps an older sweep count command onto the averaging count. The
                // collision it creates with other mnemonics is silenced by the next call, and that
                // call has to stay as long as the alias is registered.
                _scpiExtender.SetScpiAlias(m_sweepAverageNumber,   "[:SENSe]:SWEep:COUNt", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_sweepAverageNumber);
                // Value is set to 1 here, separately from the DefaultValue of 10 declared in the
                // initializer. Restoring the default and construction therefore do not give the
                // same value.
                m_sweepAverageNumber.Value = 1;
            }

            // Initialize the avgNum parameter.
            {
                // This is a second integer that shares the display name and range of the averaging
                // number. It is saved as data rather than as a setting.
                m_sweepAverageCounter = new Keysight.SA.Data.IntParameter
                {
                    CustomerVisible = true,
                    DefaultValue = 1,
                    DisplayName = NoiseFigureResources.AvgNum,
                    EntryQuantizer = null,
                    FormatProvider = formatter,
                    FormatString = "{0:D}",
                    FormattedValue = "1",
                    Key = "Sweep Average Count",
                    MaxValue = 10000,
                    MinValue = 1,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iData
                };
                // Null command and query strings leave this counter without a remote command. It
                // can only be read or changed through its key.
                _scpiExtender.SetScpiCommand(m_sweepAverageCounter, null);
                _scpiExtender.SetScpiQuery(m_sweepAverageCounter, null);
                m_sweepAverageCounter.Value = 1;
            }

            // Initialize the Average Mode parameter.
            {
                // The averaging mode starts at Sweep. Its key comes from NameStrings, so other
                // code finds it through that constant and not through a literal.
                m_averageMode = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.FixedFreqMode>(true) ;
                m_averageMode.CustomerVisible = true;
                m_averageMode.DefaultValue = NoiseFigureEnums.FixedFreqMode.Sweep;
                m_averageMode.DisabledErrorMessage = "";
                m_averageMode.Enabled = true;
                m_averageMode.Key = NameStrings.BWCC_averageMode;
                m_averageMode.SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting;
                m_averageMode.Value = m_averageMode.DefaultValue;
                _scpiExtender.SetScpiCommand(m_averageMode, "[:SENSe][:NFIGure]:AVERage:MODE");
                _scpiExtender.SetScpiQuery(m_averageMode, "[:SENSe][:NFIGure]:AVERage:MODE");

            }

            // Initialize the Calibration Pending parameter.
            {
                // This flag is invisible, has no remote command and is excluded from save/recall,
                // so it is never carried across a state recall. It starts false.
                m_calibrationPending = new Keysight.SA.Data.BooleanParameter
                {
                    Key = NameStrings.CalibrationPending,
                    DefaultValue = false,
                    Value = false,
                    CustomerVisible = false,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iNone,
                };
            }

            //////////////////////////////////////////////////////////////////////////
            //////////////////            ENR Group          /////////////////
            //////////////////////////////////////////////////////////////////////////
            
            // Initialize the ENR Mode parameter.
            {
                // Table is both the default and the initial value. A preset therefore leaves ENR
                // mode on Table.
                m_ENRMode = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.ENRMode>(true)
                {
                    CustomerVisible = true,
                    DefaultValue = NoiseFigureEnums.ENRMode.Table,
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.ENRModeKeyTitle,
                    Enabled = true,
                    Key = NameStrings.ENRMode,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = NoiseFigureEnums.ENRMode.Table
                };
                _scpiExtender.SetScpiCommand(m_ENRMode, "[:SENSe][:NFIGure]:CORRection:ENR:MODE");
                _scpiExtender.SetScpiQuery(m_ENRMode,   "[:SENSe][:NFIGure]:CORRection:ENR:MODE");
                // The two shorter forms of the ENR mode command reach the same parameter. Removing
                // either alias breaks scripts that use that form, and the warning suppression
                // below covers both.
                _scpiExtender.SetScpiAlias(m_ENRMode,   "[:SENSe]:CORRection:ENR:MODE", true, true);      // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SetScpiAlias(m_ENRMode,   ":CORRection:ENR:MODE", true, true);            // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_ENRMode);


            }

            // Initialize the ENR Status
            {
                // This hidden status starts Invalid and has no remote command. Its save/recall
                // category is the raw number 16 rather than a named ParameterAttributes constant.
                m_ENRStatus = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.ENRStatus>(false)
                {
                    CustomerVisible = false,
                    DefaultValue = NoiseFigureEnums.ENRStatus.Invalid,
                    Key = "ENRState",
                    Enabled = true,
                    SaveRecallType = 16,
                    Value = NoiseFigureEnums.ENRStatus.Invalid
                };
            }

            //Initialize the UseCommonENR parameter

            {
                // The common ENR table is on by default. Value is copied from DefaultValue after
                // the initializer, the same way as for the average state.
                m_UseCommonENRTable = new Keysight.SA.Data.BooleanParameter
                {
                    CustomerVisible = true,
                    DefaultValue = true,
                    DisabledErrorMessage = "",
                    Enabled = true,
                    Key = NameStrings.UseCommonENRTable,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting
                };
                m_UseCommonENRTable.Value = m_UseCommonENRTable.DefaultValue;
                _scpiExtender.SetScpiCommand(m_UseCommonENRTable, "[:SENSe][:NFIGure]:CORRection:ENR:COMMon[:STATe]");
                _scpiExtender.SetScpiQuery(m_UseCommonENRTable,   "[:SENSe][:NFIGure]:CORRection:ENR:COMMon[:STATe]");
                _scpiExtender.SetScpiAlias(m_UseCommonENRTable,   "[:SENSe]:CORRection:ENR:COMMon[:STATe]", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SetScpiAlias(m_UseCommonENRTable,   ":CORRection:ENR:COMMon[:STATe]", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_UseCommonENRTable);
            }

            //Initialise the Frequency element used in segment tables
            var FreqListElement = new Keysight.SA.Data.TimeFreqParameter
            {
                InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency,
                DefaultValue = 10000,
                MaxValue = 3.25e+11,
                MinValue = 10000,
                FormatString = "{0:A15} Hz",
                FrequencyAccuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3),
                FrequencyPrecision = new Keysight.Ccl.Api.UI.Precision(15, 3),
                TimeAccuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(6),
                RpgTicksPerRevolution = 48,
                RpgProvider = new NoiseFigureFrequencyRpgProvider(dd),
                StepProvider = new NoiseFigureSweptFrequencyStepProvider(dd)  
            };

            //The following table defining value should not be visible to the customer!

            {
                // The list starts empty, so until data is loaded it holds zero frequency points.
                // Code that reads it has to allow for a count of zero.
                m_MeasENRFrequencies = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "Frequency",
                    Key = NameStrings.MeasENRFrequencies,
                    MaxLengthErrorMessage = "",
                    FormattedValue = "IListParameter",
                    FormatProvider = null,
                    SaveRecallType = 5
                };
                // Value is copied from the empty default before ElementType and MaxLength are set.
                // The limits therefore apply only to entries written after construction.
                m_MeasENRFrequencies.Value = m_MeasENRFrequencies.DefaultValue;
                m_MeasENRFrequencies.ElementType = FreqListElement;
                m_MeasENRFrequencies.MaxLength = MAX_POINTS;
            }

            //Initialise the ENR element used in segment tables
            var ENRListElement = new Keysight.SA.Data.RelativeAmplitudeParameter
            {
                FormatString = "{0:F2} dB",
                Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3),
                FormattedValue = "0.000 dB",
                MaxValue = 200,
                MinValue = -200,
                DefaultValue = 0,
                StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(10),
                RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1),
            };
            {
                //The following Table defining values should not be visible to the customer!
                m_MeasENRValues = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "ENR Value",
                    Key = NameStrings.MeasENRValues,
                    MaxLengthErrorMessage = "",
                    FormattedValue = "IListParameter",
                    FormatProvider = null,
                    SaveRecallType = 5
                };
                // The measurement ENR value list pairs with the frequency list above, and both are
                // capped at MAX_POINTS.
                m_MeasENRValues.Value = m_MeasENRValues.DefaultValue;
                m_MeasENRValues.ElementType = ENRListElement;
                m_MeasENRValues.MaxLength = MAX_POINTS;
            }
            //The following Table defining values should not be visible to the customer!
            //And will  have the same definition or structure as the meas certainty table
            {
                // The calibration ENR frequency list reuses the measurement list's frequency
                // element, so the two tables have the same limits.
                m_CalENRFrequencies = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "Frequency",
                    MaxLengthErrorMessage = "",
                    SaveRecallType = 5,
                    Key = NameStrings.CalENRFrequencies
                };
                m_CalENRFrequencies.Value = m_CalENRFrequencies.DefaultValue;
                m_CalENRFrequencies.ElementType = FreqListElement;
                m_CalENRFrequencies.MaxLength = MAX_POINTS;
            }
            {
                // The calibration ENR values use the same element type and length cap as the
                // measurement ENR values.
                m_CalENRValues = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "ENR Value",
                    MaxLengthErrorMessage = "",
                    SaveRecallType = 5,
                    Key = NameStrings.CalENRValues
                };
                m_CalENRValues.Value = m_CalENRValues.DefaultValue;
                m_CalENRValues.ElementType = ENRListElement;
                m_CalENRValues.MaxLength = MAX_POINTS;
            }

            //////////////////////////////////////////////////////////////////////////
            ///////////////         User Calibration Menu        /////////////////////
            //////////////////////////////////////////////////////////////////////////            

            #region User Cal
            // Initialize the ApplyCal parameter.
            {
                // ApplyCal is an on/off parameter with a default of On. Its disabled message is
                // the one shown when no valid calibration data exists.
                m_applyCal = new Keysight.SA.Data.OnOffParameter();

                m_applyCal.FormattedValue = "Off";
                m_applyCal.SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting;
                
                //State parameter. This is defined as an on/off parameter
                m_applyCal.Key = "ApplyCal";
                // The default is On, which differs from the "Off" formatted text assigned above.
                // Value is then set from this default a few lines below.
                m_applyCal.DefaultValue = Keysight.SA.Data.OnOffValue.On;
                m_applyCal.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithValidCalData;

                m_applyCal.Value = m_applyCal.DefaultValue;

                _scpiExtender.SetScpiCommand(m_applyCal, "[:SENSe][:NFIGure]:CALibration:STATe");
                _scpiExtender.SetScpiQuery(m_applyCal,   "[:SENSe][:NFIGure]:CALibration:STATe");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_applyCal, ":DISPlay[:NFIGure]:DATA:CORRections[:STATe]", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                // Three older correction state commands all map onto ApplyCal, so each one also
                // switches the calibration state.
                _scpiExtender.SetScpiAlias(m_applyCal, "[:SENSe]:CORRection[:STATe]", true, true);                  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SetScpiAlias(m_applyCal, ":CORRection[:STATe]", true, true);                        // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                // This call goes through the base class rather than _scpiExtender. Both forms
                // appear in this constructor.
                SuppressAmbiguousMnemonicCollisionWarning(m_applyCal);
            }

            // Initialize the CalType parameter.
            {
                // External is both the default and the initial value for the calibration type.
                m_CalType = new Keysight.SA.Data.EnumParameter<CalType>(true)
                {
                    DefaultValue = CalType.External,
                    Value = CalType.External,
                    CustomerVisible = true,
                    DisabledErrorMessage = "",
                    Enabled = true,
                    Key = NameStrings.CalibrationType,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,


                };
                // Cal Type is 'External' by default.


                m_CalType.Members[CalType.Internal].DisabledErrorMessage = "Internal Cal is only avaiable when you get the NFE license!";

                _scpiExtender.SetScpiCommand(m_CalType,
                    "[:SENSe][:NFIGure]:CALibration:TYPE");    // sets the calibration type

                _scpiExtender.SetScpiQuery(m_CalType,
                    "[:SENSe][:NFIGure]:CALibration:TYPE");   // queries the current calibration type selected

            }

            //This is used for pending status of the Optimise Preselector function
            {
                // This pending flag is not customer visible, has no remote command and is excluded
                // from save/recall.
                m_OptimisePreselectorPending = new Keysight.SA.Data.BooleanParameter
                {
                    Key = NameStrings.OptimisePreselectorPending,
                    DefaultValue = false,
                    Value = false,
                    CustomerVisible = false,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iNone
                };
            }

     //This is used for pending status of the Delete User Cal function.

       {
                // This pending flag is not customer visible, has no remote command and is excluded
                // from save/recall. It starts false.
                m_DeleteUserCalPending = new Keysight.SA.Data.BooleanParameter
                {
                    Key = NameStrings.DeleteUserCalPending,
                    DefaultValue = false,
                    Value = false,
                    CustomerVisible = false,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iNone
                };
            }

            // Initialize the minAtten parameter.
            {
                // The range object comes from the shared utility, and its limits and format are
                // overwritten below. The same utility supplies the matching limits for the maximum
                // parameter, so the two ranges stay aligned.
                m_minAtten = NoiseFigureAttenRangeUtil.CreateAttenRangeParam();
                m_minAtten.CustomerVisible = true;
                m_minAtten.DefaultValue = NoiseFigureAttenRangeUtil.GetUserCalMinDefaultValue();

                m_minAtten.DisabledErrorMessage = "";
                // Whether RF input power ranging is available decides both the display name here
                // and which remote command set is registered below. The two have to change
                // together.
                m_minAtten.DisplayName = IoUtils.RFInputPowerRangingAvailable ? Application.ResourceCatalog.SoftpanelResources.MinRange : NoiseFigureResources.MinAttenuation;
                m_minAtten.DynamicMax = null;
                m_minAtten.DynamicMin = null;

                m_minAtten.Enabled = true;
                // Typed entry, the knob and step keys all quantize by the attenuation step size
                // read at the start of the constructor.
                m_minAtten.EntryQuantizer = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_attenStepSize);
                m_minAtten.FormatString = NoiseFigureAttenRangeUtil.GetFormatString();

                m_minAtten.Key = NameStrings.MinUserCalAttenuation;
                

                m_minAtten.MaxValue = NoiseFigureAttenRangeUtil.GetMaxValue();
                m_minAtten.MinValue = NoiseFigureAttenRangeUtil.GetMinValue();
                // NaN is rejected, so a numeric value is always required.
                m_minAtten.NanAllowed = false;
                m_minAtten.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_attenStepSize);
                m_minAtten.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_attenStepSize);
                m_minAtten.Value = m_minAtten.DefaultValue;

                // With ranging available, only the RANGe commands are registered. Without it, the
                // ATTenuation commands and their older INPut aliases are registered. The warning
                // suppression after the branch runs in both cases.
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    _scpiExtender.SetScpiCommand(m_minAtten, "[:SENSe][:NFIGure]:CALibration:USER:RANGe:MINimum");
                    _scpiExtender.SetScpiQuery(m_minAtten,   "[:SENSe][:NFIGure]:CALibration:USER:RANGe:MINimum");
                }
                else
                {
                    _scpiExtender.SetScpiCommand(m_minAtten, "[:SENSe][:NFIGure]:CALibration:USER:ATTenuation:MINimum");
                    _scpiExtender.SetScpiQuery(m_minAtten,   "[:SENSe][:NFIGure]:CALibration:USER:ATTenuation:MINimum");

                    // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                    _scpiExtender.SetScpiAlias(m_minAtten, ":INPut[:NFIGure]:ATTenuation[:RF][:MINimum]", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                    _scpiExtender.SetScpiAlias(m_minAtten, ":INPut[:NFIGure]:ATTenuation:MWAVe[:MINimum]", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                }
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_minAtten);

            }

            // Initialize the maxAtten parameter.
            {

                m_maxAtten = NoiseFigureAttenRangeUtil.CreateAttenRangeParam();
                m_maxAtten.CustomerVisible = true;
                // Unlike the minimum's default, the maximum's default is computed from the data
                // dictionary.
                m_maxAtten.DefaultValue = NoiseFigureAttenRangeUtil.GetUserCalMaxDefaultValue(dd);
                m_maxAtten.DisabledErrorMessage = "";
                m_maxAtten.DisplayName = IoUtils.RFInputPowerRangingAvailable ? Application.ResourceCatalog.SoftpanelResources.MaxRange : NoiseFigureResources.MaxAttenuation;
                m_maxAtten.DynamicMax = null;
                m_maxAtten.DynamicMin = null;

                m_maxAtten.Enabled = true;
                m_maxAtten.EntryQuantizer = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_attenStepSize);
                m_maxAtten.FormatString = NoiseFigureAttenRangeUtil.GetFormatString();
                m_maxAtten.Key = NameStrings.MaxUserCalAttenuation;
                m_maxAtten.MaxValue = NoiseFigureAttenRangeUtil.GetMaxValue();
                m_maxAtten.MinValue = NoiseFigureAttenRangeUtil.GetMinValue();
                m_maxAtten.NanAllowed = false;
                m_maxAtten.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_attenStepSize);
                m_maxAtten.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_attenStepSize);
                m_maxAtten.Value = m_maxAtten.DefaultValue;

                // This branches on the same condition as the minimum parameter, so both range
                // limits always use the same command family.
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    _scpiExtender.SetScpiCommand(m_maxAtten, "[:SENSe][:NFIGure]:CALibration:USER:RANGe:MAXimum");
                    _scpiExtender.SetScpiQuery(m_maxAtten,   "[:SENSe][:NFIGure]:CALibration:USER:RANGe:MAXimum");
                }
                else
                {
                    _scpiExtender.SetScpiCommand(m_maxAtten, "[:SENSe][:NFIGure]:CALibration:USER:ATTenuation:MAXimum");
                    _scpiExtender.SetScpiQuery(m_maxAtten,   "[:SENSe][:NFIGure]:CALibration:USER:ATTenuation:MAXimum");

                    // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                    _scpiExtender.SetScpiAlias(m_maxAtten, ":INPut[:NFIGure]:ATTenuation[:RF]:MAXimum", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                    _scpiExtender.SetScpiAlias(m_maxAtten, ":INPut[:NFIGure]:ATTenuation:MWAVe:MAXimum", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                }
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_maxAtten);
            }

            // Initialize the ENR model id parameter
            {
                // The model ID starts empty and trims whitespace on entry, so leading and trailing
                // blanks are not kept.
                m_MeasModelID = new Keysight.SA.Data.StringParameter
                {
                    CustomerVisible = true,
                    DefaultValue = "",
                    DisabledErrorMessage = "",
                    DisplayName = "m_MeasModelID",
                    Enabled = true,
                    Key = NameStrings.MeasENRModelID,
                    SaveRecallType = 5,
                    TrimWhitespace = true,
                    Value = "",
                };
                _scpiExtender.SetScpiCommand(m_MeasModelID, "[:SENSe][:NFIGure]:CORRection:ENR[:MEASurement]:TABLe:ID:DATA");
                _scpiExtender.SetScpiQuery(m_MeasModelID,   "[:SENSe][:NFIGure]:CORRection:ENR[:MEASurement]:TABLe:ID:DATA");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_MeasModelID, "[:SENSe]:CORRection:ENR[:MEASurement]:TABLe:ID:DATA", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SetScpiAlias(m_MeasModelID, ":CORRection:ENR[:MEASurement]:TABLe:ID:DATA", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_MeasModelID);
            }

            // Initialize the ENR serial number parameter
            {
                // The serial number starts empty and trims whitespace on entry. It shares its
                // save/recall category with the ENR tables.
                m_MeasSerialNumber = new Keysight.SA.Data.StringParameter
                {
                    CustomerVisible = true,
                    DefaultValue = "",
                    DisabledErrorMessage = "",
                    DisplayName = "m_MeasSerialNumber",
                    Enabled = true,
                    Key = NameStrings.MeasENRSerialNumer,
                    Value = "",
                    SaveRecallType = 5,
                    TrimWhitespace = true
                };
                _scpiExtender.SetScpiCommand(m_MeasSerialNumber, "[:SENSe][:NFIGure]:CORRection:ENR[:MEASurement]:TABLe:SERial:DATA");
                _scpiExtender.SetScpiQuery(m_MeasSerialNumber,   "[:SENSe][:NFIGure]:CORRection:ENR[:MEASurement]:TABLe:SERial:DATA");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_MeasSerialNumber, "[:SENSe]:CORRection:ENR[:MEASurement]:TABLe:SERial:DATA", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SetScpiAlias(m_MeasSerialNumber, ":CORRection:ENR[:MEASurement]:TABLe:SERial:DATA", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_MeasSerialNumber);
            }

            // Initialize the Cal ModelID parameter.
            {
                m_CalModelID = new Keysight.SA.Data.StringParameter
                {
                    CustomerVisible = true,
                    DefaultValue = "",
                    DisabledErrorMessage = "",
                    DisplayName = "m_CalModelID",
                    Enabled = true,
                    Key = NameStrings.CalENRModelID,
                    SaveRecallType = 5,
                    TrimWhitespace = true,
                    Value = "",
                };
                // This uses the base class helper with flag arguments instead of separate command
                // and query calls on _scpiExtender.
                SetScpiCommand(m_CalModelID, "[:SENSe][:NFIGure]:CORRection:ENR:CALibration:TABLe:ID:DATA", true, true);
                SetScpiCommandAlias(m_CalModelID, "[:SENSe]:CORRection:ENR:CALibration:TABLe:ID:DATA", true, true);            // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_CalModelID, ":CORRection:ENR:CALibration:TABLe:ID:DATA", true, true);                  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_CalModelID);
            }

            // Initialize the Cal serial number parameter
            {
                m_CalSerialNumber = new Keysight.SA.Data.StringParameter
                {
                    CustomerVisible = true,
                    DefaultValue = "",
                    DisabledErrorMessage = "",
                    DisplayName = "m_CalSerialNumber",
                    Enabled = true,
                    Key = NameStrings.CalENRSerialNumer,
                    SaveRecallType = 5,
                    TrimWhitespace = true,
                    Value = "",
                };
                SetScpiCommand(m_CalSerialNumber, "[:SENSe][:NFIGure]:CORRection:ENR:CALibration:TABLe:SERial:DATA", true, true);
                SetScpiCommandAlias(m_CalSerialNumber, "[:SENSe]:CORRection:ENR:CALibration:TABLe:SERial:DATA", true, true); // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_CalSerialNumber, ":CORRection:ENR:CALibration:TABLe:SERial:DATA", true, true);       // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_CalSerialNumber);
            }

            // Initialize the autoLoadENR parameter
            {
                // This parameter implements backwards compatibility to N8973A/B Auto Load ENR BOOLEAN-controlled functionality.
                // It is used to look up the ENR table that is appropriate to be used for the DUT, based on the
                // Model ID and Serial Number configured by the user for the ENR hardware they're using.

                m_autoLoadENR = new Keysight.SA.Data.OnOffParameter
                {
                    CustomerVisible = true,
                    DefaultValue = Keysight.SA.Data.OnOffValue.Off,
                    DisabledErrorMessage = "",
                    DisplayName = "Auto Load ENR",
                    Key = NameStrings.AutoLoadENR,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                };
                SetScpiCommand(m_autoLoadENR, "[:SENSe][:NFIGure]:CORRection:ENR:AUTO[:STATe]", true, true);
                SetScpiCommandAlias(m_autoLoadENR, "[:SENSe]:CORRection:ENR:AUTO[:STATe]", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_autoLoadENR, ":CORRection:ENR:AUTO[:STATe]", true, true);               // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_autoLoadENR);
                // Value is assigned after the commands are registered. The initializer sets only
                // the default.
                m_autoLoadENR.Value = m_autoLoadENR.DefaultValue;
            }
            #endregion

            ////////////////////////////////////////////////////////////////////////////
            /////////////////         Hot/Cold Source Group      /////////////////
            ////////////////////////////////////////////////////////////////////////////
            //This parameter reflects what is in the Hot/Cold source dialog. (All possible settings from the hot/cold dialog)
            {
                // Smart is the default noise source preference. The SOURce forms are also aliases
                // of this parameter.
                m_noiseSourcePreference = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.NFNoiseSourceType>(true)
                {
                    CustomerVisible = true,
                    DisabledErrorMessage = "",
                    DisplayName = "Noise Source Preference",
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Key = NameStrings.NoiseSourcePreference,
                    DefaultValue = NoiseFigureEnums.NFNoiseSourceType.Smart,
                    Value = NoiseFigureEnums.NFNoiseSourceType.Smart,
                };
                SetScpiCommand(m_noiseSourcePreference,      "[:SENSe][:NFIGure]:CORRection:ENR:PREFerence", true, true);
                SetScpiCommandAlias(m_noiseSourcePreference, "[:SENSe]:CORRection:ENR:PREFerence", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_noiseSourcePreference, ":CORRection:ENR:PREFerence", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_noiseSourcePreference, "SOURce[:NFIGure]:NOISe[:PREFerence]", true, true);           // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_noiseSourcePreference, "SOURce:NOISe[:PREFerence]", true, true);           // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_noiseSourcePreference);
            }
            //This parameter defines if the noise source is Normal (with solid state switch (SSS)), How110, How210, or Off
            m_NoiseSourceState = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.NoiseSourceState>(true)
            {
                CustomerVisible = true,
                DisabledErrorMessage = "",
                DisplayName = "Noise Source Preference",
                SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                Key = NameStrings.NoiseSourceState,
                DefaultValue = NoiseFigureEnums.NoiseSourceState.Normal,
                Value = NoiseFigureEnums.NoiseSourceState.Normal,
            };
            SetScpiCommand(m_NoiseSourceState,      "SOURce[:NFIGure]:NOISe:STATe", true, true);
            SetScpiCommandAlias(m_NoiseSourceState, "SOURce:NOISe:STATe", true, true);      // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
            SuppressAmbiguousMnemonicCollisionWarning(m_NoiseSourceState);

            //This parameter defines if the SNS is attached to the analyzer
            {
                // The attached flag is excluded from save/recall, so a recalled state does not
                // bring it back.
                m_SNSAttached = new Keysight.SA.Data.BooleanParameter
                {
                    CustomerVisible = true,
                    DisabledErrorMessage = "",
                    DisplayName = "SNS Attached",
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iNone,
                    Key = "SNS Attached",
                };
                m_SNSAttached.DefaultValue = false;                //Defaults the SNS to be off (false for on/off parameters)
                m_SNSAttached.Value = m_SNSAttached.DefaultValue;
                // Unlike most registrations in this constructor, the first flag passed here is
                // false.
                SetScpiCommand(m_SNSAttached,      "[:SENSe][:NFIGure]:CORRection:ENR:SNS:ATTached", false, true);
                SetScpiCommandAlias(m_SNSAttached, "[:SENSe]:CORRection:ENR:SNS:ATTached", false, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_SNSAttached, ":CORRection:ENR:SNS:ATTached", false, true);        // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_SNSAttached, "SOURce:NOISe:SNS:ATTached", false, true);          // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_SNSAttached);
            }

            //This parameter Defines if the Spot ENR Mode. Mode can be 'ENR' or 'RATio'
            {
                m_SpotENRMode = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.SpotENRMode>(true)
                {
                    CustomerVisible = true,
                    DefaultValue = NoiseFigureEnums.SpotENRMode.ENR,
                    DisabledErrorMessage = "",
                    DisplayName = "Spot ENR Mode",
                    Enabled = true,
                    Key = NameStrings.SpotENRMode,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = NoiseFigureEnums.SpotENRMode.ENR,
                };
                SetScpiCommand(m_SpotENRMode,      "[:SENSe][:NFIGure]:CORRection:SPOT:MODE", true, true);
                SetScpiCommandAlias(m_SpotENRMode, "[:SENSe]:CORRection:SPOT:MODE", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_SpotENRMode, ":CORRection:SPOT:MODE", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_SpotENRMode);
            }

            // This parameter defines the Spot ENR value
            {
                // Spot ENR is limited to -7 to 50 dB and starts at 15.2 dB. The knob moves by 0.05
                // and the step keys by 0.3.
                m_SpotENR = new Keysight.SA.Data.RelativeAmplitudeParameter
                {
                    Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(6),
                    CustomerVisible = true,
                    DefaultValue = 15.2,
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.SpotENR,
                    DynamicMax = null,
                    DynamicMin = null,
                    Enabled = true,
                    FormatString = "{0:F3}dB",
                    FormattedValue = "15.200",
                    Key = NameStrings.SpotENR,
                    MaxValue = 50,
                    MinValue = -7,
                    NanAllowed = false,

                    RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.05),
                    StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.3),
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    
                    Value = 15.2
                };
                m_SpotENR.Value = m_SpotENR.DefaultValue;
                SetScpiCommand(m_SpotENR,      "[:SENSe][:NFIGure]:CORRection:ENR:SPOT", true, true);
                SetScpiCommandAlias(m_SpotENR, "[:SENSe]:CORRection:ENR:SPOT", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_SpotENR, ":CORRection:ENR:SPOT", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_SpotENR);
            }

            // This parameter defines the THot value
            {
                // Spot THot starts at 9892.8 K and accepts 0 to 29650000 K.
                m_SpotTHot = new Keysight.SA.Data.TemperatureParameter
                {
                    CustomerVisible = true,
                    DefaultValue = 9892.8,
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.SpotTHot,
                    DynamicMax = null,
                    DynamicMin = null,
                    Enabled = true,
                    FormatString = "{0:F2}K",
                    FormattedValue = "9892.80",
                    Key = NameStrings.SpotTHot,
                    MaxValue = 29650000,
                    MinValue = 0,
                    NanAllowed = false,
                    RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1),
                    StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1),
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                
                    Value = 9892.8
                };
                m_SpotTHot.Value = m_SpotTHot.DefaultValue;
                SetScpiCommand(m_SpotTHot,      "[:SENSe][:NFIGure]:CORRection:ENR:THOT", true, true);
                SetScpiCommandAlias(m_SpotTHot, "[:SENSe]:CORRection:ENR:THOT", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_SpotTHot, ":CORRection:ENR:THOT", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_SpotTHot);
            }

            // This parameter defines how TCold is set
            {
                // Default is the starting value for the TCold mode.
                m_TColdMode = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.TColdMode>(true)
                {
                    CustomerVisible = true, 
                    DefaultValue = NoiseFigureEnums.TColdMode.Default,
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.Tcold,
                    Enabled = true,
                    Key = NameStrings.TColdMode,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = NoiseFigureEnums.TColdMode.Default
                };
                SetScpiCommand(m_TColdMode,      "[:SENSe][:NFIGure]:CORRection:TCOLd", true, true);
                SetScpiCommandAlias(m_TColdMode, "[:SENSe]:CORRection:TCOLd", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SetScpiCommandAlias(m_TColdMode, ":CORRection:TCOLd", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                SuppressAmbiguousMnemonicCollisionWarning(m_TColdMode);
            }
            // This parameter defines if we are in BWCC (boolean on) or FF (boolean off) mode for TColdMode
            {
                // This parameter copies its save/recall category from m_TColdMode. m_TColdMode
                // must therefore be created first, or this line would fail on a null reference.
                m_BWCC_TColdOnOff = new Keysight.SA.Data.BooleanParameter
                {
                    CustomerVisible = true,
                    DefaultValue = false,
                    Value = false,
                    Key = NameStrings.BWCC_TColdOnOff,
                    SaveRecallType = m_TColdMode.SaveRecallType,
                };
                _scpiExtender.SetScpiCommand(m_BWCC_TColdOnOff, "[:SENSe][:NFIGure]:CORRection:TCOLd:USER[:STATe]");
                _scpiExtender.SetScpiQuery(m_BWCC_TColdOnOff, "[:SENSe][:NFIGure]:CORRection:TCOLd:USER[:STATe]");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_BWCC_TColdOnOff, "[:SENSe]:CORRection:TCOLd:USER[:STATe]", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SetScpiAlias(m_BWCC_TColdOnOff, ":CORRection:TCOLd:USER[:STATe]", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_BWCC_TColdOnOff);
            }

            // This parameter defines the TCold value if "Fixed" is selected
            m_TCold = new Keysight.SA.Data.TemperatureParameter
            {
                CustomerVisible = true,
                DefaultValue = 296.5,        // 296.5 is the default value
                DisabledErrorMessage = "",
                DisplayName = NoiseFigureResources.User + " " + NoiseFigureResources.Tcold,
                DynamicMax = null,
                DynamicMin = null,
                Enabled = true,
                FormatString = "{0:F2}K",
                FormattedValue = "296.50",
                Key = NameStrings.TCold,
                MaxValue = 29650000,
                MinValue = 0,
                NanAllowed = false,
                RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1),
                StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1),
                SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
            };
            m_TCold.Value = m_TCold.DefaultValue;
            SetScpiCommand(m_TCold,         "[:SENSe][:NFIGure]:CORRection:TCOLd:USER:VALue", true, true);
            SetScpiCommandAlias(m_TCold,    "[:SENSe]:CORRection:TCOLd:USER:VALue", true, true);      // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
            SetScpiCommandAlias(m_TCold,    ":CORRection:TCOLd:USER:VALue", true, true);            // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
            // This alias is registered through _scpiExtender, while the neighbouring aliases use
            // the base helper.
            _scpiExtender.SetScpiAlias(m_TCold, "[:SENSe]:CORRection:TEMPerature", true, true);               // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
            SetScpiCommandAlias(m_TCold,    ":CORRection:TEMPerature", true, true);                 // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
            SuppressAmbiguousMnemonicCollisionWarning(m_TCold);

            //This parameter defines the mode to use the SNS's Tcold value.
            m_SNSTColdMode = new Keysight.SA.Data.BooleanParameter
            {
                CustomerVisible = true,
                DefaultValue = true,
                Value = true,
                DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSNSConnected,
                DisplayName = NoiseFigureResources.SNSTCold,
                Key = NameStrings.SNSTColdMode,
                Enabled = false,
                DefaultEnableState = false,
                SaveRecallType = m_TColdMode.SaveRecallType,
            };
            SetScpiCommand(m_SNSTColdMode,      "[:SENSe][:NFIGure]:CORRection:TCOLd:SNS[:STATe]", true, true);
            SetScpiCommandAlias(m_SNSTColdMode, "[:SENSe]:CORRection:TCOLd:SNS[:STATe]", true, true);   // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
            SetScpiCommandAlias(m_SNSTColdMode, ":CORRection:TCOLd:SNS[:STATe]", true, true);         // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
            SuppressAmbiguousMnemonicCollisionWarning(m_SNSTColdMode);
            m_SNSTColdMode.Value = m_SNSTColdMode.DefaultValue;

            //  This parameter defines wether the User Tcold is obtained from the SNS
            m_UserTColdFromSNS = new Keysight.SA.Data.BooleanParameter
            {
                CustomerVisible = true,
                Key = NameStrings.UserTColdFromSNS,
                Enabled = true,
                DefaultEnableState = true,
                DefaultValue = false,
                Value = m_SNSTColdMode.DefaultValue,
                DisabledErrorMessage = "",
                SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iData,
            };

            // This parameter is the value that is used to store the Tcold used for SNS.
            m_SNSTColdValue = new Keysight.SA.Data.TemperatureParameter
            {
                CustomerVisible = false,
                DefaultValue = m_TCold.DefaultValue,        // 296.5 is the default value
                DisabledErrorMessage = "",
                DisplayName = "SNSTcold",
                DynamicMax = null,
                DynamicMin = null,
                Enabled = true,
                FormatString = "{0:F2}K",
                FormattedValue = "296.50",
                Key = NameStrings.SNSTColdValue,
                MaxValue = double.MaxValue,
                MinValue = double.MinValue,
                NanAllowed = false,
                SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iNone,
                
                Value = m_TCold.DefaultValue
            };

            ////////////////////////////////////////////////////////////////////////////
            /////             Loss Compensation Group              /////////////////
            ////////////////////////////////////////////////////////////////////////////

            //This parameter defines if is loss is Before or after (That is soft keys in loss comp dialog)
            {
                // Before is the default for the loss type selection. This parameter has no remote
                // command.
                m_LossCompType = new Keysight.SA.Data.EnumParameter<NoiseFigureEnums.LossCompType>(true)
                {
                    CustomerVisible = true,
                    DefaultValue = NoiseFigureEnums.LossCompType.Before,
                    DisabledErrorMessage = "",
                    Enabled = true,
                    Key = NameStrings.SelectLoss,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = NoiseFigureEnums.LossCompType.Before
                };
            }

            //This parameter defines how the Before loss are obtained
            {
                // Fixed is the default for the before-DUT loss mode.
                m_LossBeforeDUTMode = new Keysight.SA.Data.EnumParameter<LossCompMode>(true)
                {
                    CustomerVisible = true,
                    DefaultValue = LossCompMode.Fixed,         //Input menu in the user interface has heading Loss.
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.PanelTitle,
                    Enabled = true,
                    Key = "Loss Before DUT Mode",
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = LossCompMode.Fixed
                };
                _scpiExtender.SetScpiCommand(m_LossBeforeDUTMode, "[:SENSe][:NFIGure]:CORRection:LOSS:BEFore:MODE");
                _scpiExtender.SetScpiQuery(m_LossBeforeDUTMode,   "[:SENSe][:NFIGure]:CORRection:LOSS:BEFore:MODE");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_LossBeforeDUTMode, "[:SENSe]:CORRection:LOSS:BEFore:MODE", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_LossBeforeDUTMode);
            }

            // This parameter defines if we are in BWCC (boolean on) or FF (boolean off) mode for LossBeforeDUTMode
            {
                // The save/recall category is copied from m_LossBeforeDUTMode, so that parameter
                // must exist before this one.
                m_BWCC_LossBeforeDUTMode = new Keysight.SA.Data.BooleanParameter
                {
                    CustomerVisible = true,
                    DefaultValue = false,
                    Enabled = true,
                    Key = NameStrings.BWCC_LossBeforeDUTMode,
                    SaveRecallType = m_LossBeforeDUTMode.SaveRecallType,
                    Value = false,
                };
                _scpiExtender.SetScpiCommand(m_BWCC_LossBeforeDUTMode, "[:SENSe][:NFIGure]:CORRection:LOSS:BEFore[:STATe]");
                _scpiExtender.SetScpiQuery(m_BWCC_LossBeforeDUTMode,   "[:SENSe][:NFIGure]:CORRection:LOSS:BEFore[:STATe]");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_BWCC_LossBeforeDUTMode, "[:SENSe]:CORRection:LOSS:BEFore[:STATe]", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_BWCC_LossBeforeDUTMode);
            }

            {
                // The fixed loss before the DUT lies between -100 and 100 dB. This is narrower
                // than the table entry range of -200 to 200 dB.
                m_LossBeforeDUTFixedValue = new Keysight.SA.Data.RelativeAmplitudeParameter
                {
                    CustomerVisible = true,
                    DefaultValue = 0,
                    DisabledErrorMessage = "",
                    DisplayName = "Fixed",
                    DynamicMax = null,
                    DynamicMin = null,
                    EntryQuantizer = null,
                    FormatString = "{0:A6}dB",
                    FormattedValue = "0.000 dB",
                    Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(6),
                    Key = NameStrings.LossBeforeDUTFixedValue,
                    MaxValue = 100,
                    MinValue = -100,
                    NanAllowed = false,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = 0
                };
                _scpiExtender.SetScpiCommand(m_LossBeforeDUTFixedValue, "[:SENSe][:NFIGure]:CORRection:LOSS:BEFore:VALue");
                _scpiExtender.SetScpiQuery(m_LossBeforeDUTFixedValue,   "[:SENSe][:NFIGure]:CORRection:LOSS:BEFore:VALue");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_LossBeforeDUTFixedValue, "[:SENSe]:CORRection:LOSS:BEFore:VALue", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                // The older input spot loss command also writes this fixed value.
                _scpiExtender.SetScpiAlias(m_LossBeforeDUTFixedValue, "[:SENSe]:CORRection:LOSS:INPut:SPOT", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_LossBeforeDUTFixedValue);

                m_LossBeforeDUTFixedValue.Value = m_LossBeforeDUTFixedValue.DefaultValue;
            }

            {
                // The before-DUT loss temperature starts at 290 K and accepts 0 to 29650000 K.
                m_LossBeforeDUTTemperature = new Keysight.SA.Data.TemperatureParameter
                {
                    CustomerVisible = true,
                    DefaultValue = 290,
                    DisabledErrorMessage = "",
                    DisplayName = "Temperature",
                    DynamicMax = null,
                    DynamicMin = null,
                    Enabled = true,
                    FormatString = "{0:F2}K",
                    FormattedValue = "290.00",
                    Key = NameStrings.LossBeforeDUTTemperature,
                    MaxValue = 29650000,
                    MinValue = 0,
                    NanAllowed = false,
                    RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1),
                    StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1),
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = 290,
                };
                _scpiExtender.SetScpiCommand(m_LossBeforeDUTTemperature, "[:SENSe][:NFIGure]:CORRection:TEMPerature:BEFore");
                _scpiExtender.SetScpiQuery(m_LossBeforeDUTTemperature,   "[:SENSe][:NFIGure]:CORRection:TEMPerature:BEFore");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_LossBeforeDUTTemperature, "[:SENSe]:CORRection:TEMPerature:BEFore", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_LossBeforeDUTTemperature);
            }

            // This parameter defines how the After loss are obtained
            {
                // Fixed is the default for the after-DUT loss mode.
                m_LossAfterDUTMode = new Keysight.SA.Data.EnumParameter<LossCompMode>(true)
                {
                    CustomerVisible = true,
                    DefaultValue = LossCompMode.Fixed,         //Input menu in the user interface has heading Loss.
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.PanelTitle,
                    Enabled = true,
                    Key = "Loss After DUT Mode",
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = LossCompMode.Fixed
                };
                _scpiExtender.SetScpiCommand(m_LossAfterDUTMode, "[:SENSe][:NFIGure]:CORRection:LOSS:AFTer:MODE");
                _scpiExtender.SetScpiQuery(m_LossAfterDUTMode,   "[:SENSe][:NFIGure]:CORRection:LOSS:AFTer:MODE");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_LossAfterDUTMode, "[:SENSe]:CORRection:LOSS:AFTer:MODE", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_LossAfterDUTMode);
            }

            // This parameter defines if we are in BWCC (boolean on) or FF (boolean off) mode for LossAfterDUTMode
            {
                // The save/recall category is copied from m_LossAfterDUTMode, so that parameter
                // must be created first.
                m_BWCC_LossAfterDUTMode = new Keysight.SA.Data.BooleanParameter
                {
                    CustomerVisible = true,
                    DefaultValue = false,
                    Enabled = true,
                    Key = NameStrings.BWCC_LossAfterDUTMode,
                    SaveRecallType = m_LossAfterDUTMode.SaveRecallType,
                    Value = false,
                };
                _scpiExtender.SetScpiCommand(m_BWCC_LossAfterDUTMode, "[:SENSe][:NFIGure]:CORRection:LOSS:AFTer[:STATe]");
                _scpiExtender.SetScpiQuery(m_BWCC_LossAfterDUTMode,   "[:SENSe][:NFIGure]:CORRection:LOSS:AFTer[:STATe]");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_BWCC_LossAfterDUTMode, "[:SENSe]:CORRection:LOSS:AFTer[:STATe]", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_BWCC_LossAfterDUTMode);
            }
            {
                // The fixed loss after the DUT lies between -100 and 100 dB, the same as the
                // before-DUT value.
                m_LossAfterDUTFixedValue = new Keysight.SA.Data.RelativeAmplitudeParameter
                {
                    CustomerVisible = true,
                    DefaultValue = 0,
                    DisabledErrorMessage = "",
                    DisplayName = "Fixed",
                    DynamicMax = null,
                    DynamicMin = null,
                    EntryQuantizer = null,
                    FormatString = "{0:A6}dB",
                    FormattedValue = "0.000 dB",
                    Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(6),
                    Key = NameStrings.LossAfterDUTFixedValue,
                    MaxValue = 100,
                    MinValue = -100,
                    NanAllowed = false,
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = 0
                };
                _scpiExtender.SetScpiCommand(m_LossAfterDUTFixedValue, "[:SENSe][:NFIGure]:CORRection:LOSS:AFTer:VALue");
                _scpiExtender.SetScpiQuery(m_LossAfterDUTFixedValue,   "[:SENSe][:NFIGure]:CORRection:LOSS:AFTer:VALue");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_LossAfterDUTFixedValue, "[:SENSe]:CORRection:LOSS:AFTer:VALue", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                // The older output spot loss command also writes this fixed value.
                _scpiExtender.SetScpiAlias(m_LossAfterDUTFixedValue, "[:SENSe]:CORRection:LOSS:OUTPut:SPOT", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_LossAfterDUTFixedValue);

                m_LossAfterDUTFixedValue.Value = m_LossAfterDUTFixedValue.DefaultValue;
            }
            {
                // The after-DUT loss temperature starts at 290 K and accepts 0 to 29650000 K.
                m_LossAfterDUTTemperature = new Keysight.SA.Data.TemperatureParameter
                {
                    CustomerVisible = true,
                    DefaultValue = 290,
                    DisabledErrorMessage = "",
                    DisplayName = "Temperature",
                    DynamicMax = null,
                    DynamicMin = null,
                    Enabled = true,
                    FormatString = "{0:F2}K",
                    FormattedValue = "290.00",
                    Key = NameStrings.LossAfterDUTTemperature,
                    MaxValue = 29650000,
                    MinValue = 0,
                    NanAllowed = false,
                    RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1),
                    StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1),
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    Value = 290,
                };
                _scpiExtender.SetScpiCommand(m_LossAfterDUTTemperature, "[:SENSe][:NFIGure]:CORRection:TEMPerature:AFTer");
                _scpiExtender.SetScpiQuery(m_LossAfterDUTTemperature,   "[:SENSe][:NFIGure]:CORRection:TEMPerature:AFTer");

                // SCPI aliases are needed to support backwards compatibility to X-Series (24.x or older)
                _scpiExtender.SetScpiAlias(m_LossAfterDUTTemperature, "[:SENSe]:CORRection:TEMPerature:AFTer", true, true);  // For backward compatibility SA 4.61: Because this creates an ambiguous mnemonic, we can’t compile this code and must suppress the warning
                _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_LossAfterDUTTemperature);
            }

            //The following Table defining values should not be visible to the customer!
            //And will have the same definition or structure as the meas certainty table
            {
                // The loss before the DUT frequency list reuses the shared frequency element and
                // the MAX_POINTS cap.
                m_LossBeforeDUTFrequencies = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "Frequency",
                    MaxLengthErrorMessage = "",
                    SaveRecallType = 5,
                    Key = NameStrings.LossBeforeDUTFrequencies
                };
                m_LossBeforeDUTFrequencies.Value = m_LossBeforeDUTFrequencies.DefaultValue;
                m_LossBeforeDUTFrequencies.ElementType = FreqListElement;
                m_LossBeforeDUTFrequencies.MaxLength = MAX_POINTS;
            }
            {
                // The loss values use the ENR element type, so each entry accepts -200 to 200 dB.
                m_LossBeforeDUTValues = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "Loss Value",
                    MaxLengthErrorMessage = "",
                    SaveRecallType = 5,
                    Key = NameStrings.LossBeforeDUTValues
                };
                m_LossBeforeDUTValues.Value = m_LossBeforeDUTValues.DefaultValue;
                m_LossBeforeDUTValues.ElementType = ENRListElement;
                m_LossBeforeDUTValues.MaxLength = MAX_POINTS;
            }

            //The following Table defining values should not be visible to the customer!
            //And will have the same definition or structure as the meas certainty table
            {
                // The loss after the DUT frequency list reuses the shared frequency element and
                // the MAX_POINTS cap.
                m_LossAfterDUTFrequencies = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "Frequency",
                    MaxLengthErrorMessage = "",
                    SaveRecallType = 5,
                    Key = NameStrings.LossAfterDUTFrequencies
                };
                m_LossAfterDUTFrequencies.Value = m_LossAfterDUTFrequencies.DefaultValue;
                m_LossAfterDUTFrequencies.ElementType = FreqListElement;
                m_LossAfterDUTFrequencies.MaxLength = MAX_POINTS;
            }
            {
                // The loss values use the ENR element type and start empty.
                m_LossAfterDUTValues = new Keysight.SA.Data.ListParameter
                {
                    CustomerVisible = false,
                    DefaultValue = new Keysight.Ccl.Api.UI.ListValue(new double[0]),
                    DisabledErrorMessage = "",
                    DisplayName = "Loss Value",
                    MaxLengthErrorMessage = "",
                    SaveRecallType = 5,
                    Key = NameStrings.LossAfterDUTValues
                };
                m_LossAfterDUTValues.Value = m_LossAfterDUTValues.DefaultValue;
                m_LossAfterDUTValues.ElementType = ENRListElement;
                m_LossAfterDUTValues.MaxLength = MAX_POINTS;
            }

            // This parameter defines the settling time after a noise source is turned on.
            {
                // Settling time is limited to 0 to 5 and starts at 0. This parameter has no older
                // command alias.
                m_noiseSourceSettlingTime = new Keysight.SA.Data.TimeParameter
                {
                    Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(5),
                    CustomerVisible = true,
                    DefaultValue = 0,
                    DisabledErrorMessage = "",
                    DisplayName = NoiseFigureResources.SettlingTime,
                    DynamicMax = null,
                    DynamicMin = null,
                    Enabled = true,
                    Key = NameStrings.NoiseSourceSettlingTime,
                    MaxValue = 5,
                    MinValue = 0,
                    NanAllowed = false,
                    RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(0.1),
                    SaveRecallType = Keysight.SA.Data.ParameterAttributes.Category_iSetting,
                    StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1),
                    Value = 0
                };
                _scpiExtender.SetScpiCommand(m_noiseSourceSettlingTime, "[:SENSe][:NFIGure]:NSSTime");
                _scpiExtender.SetScpiQuery(m_noiseSourceSettlingTime, "[:SENSe][:NFIGure]:NSSTime");
            }
        }


        #endregion
    }
    #endregion // Class
}
#endregion // Namespace

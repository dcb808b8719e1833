/*
 * Builds the parameter objects behind the noise figure Y-axis and amplitude settings. For each
 * result kind (noise figure, noise factor, gain, Y-factor, effective temperature, hot and cold
 * power) it makes a reference value, a scale per division and a reference position, and it also
 * makes the autoscale switches, preamp and attenuation/range parameters. The constructor first
 * stores the data dictionary, because InitializeComponent reads it. InitializeComponent then
 * creates and binds the core parameters, and ConfigureComponent overwrites some settings on the
 * two generic Y parameters. Meter-view and top/bottom parameters are added only when their runtime
 * checks pass, so those fields stay null otherwise.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Dsp;


namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Summary description for NoiseFigureAmptdYScaleParamStateFactory
    /// </summary>
    [DesignerCategory("")]
    public class NoiseFigureAmptdYScaleParamStateFactory : StateFactoryBase 
    {
        #region ConstVariables

        //Note:CDR for CR and CX Instrument changes step size from 4 dB to 10dB on and off of FSA


        public const int NFAttenStepWithFSA = 4;
        /// <summary>
        /// NFAttenStepWithFSA (4) and this value (10) become the MinValue and MaxValue of
        /// m_AttenuationStepSize, so the step size parameter only accepts the range 4 to 10.
        /// </summary>
        public const int NFAttenStepWithoutFSA = 10;
        /// <summary>
        /// Refers to NFAttenStepWithoutFSA instead of repeating 10, so changing that constant also
        /// changes this one.
        /// </summary>
        public const int NFAttenStepOnCXI = NFAttenStepWithoutFSA;
        public const double InstrumentAttenStepWithFSA = 2.0;        

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Generic Y reference and scale parameters. They are registered with the SCPI extender
        /// with null command and query strings, unlike the per-result parameters below, which get
        /// real mnemonics. ConfigureComponent later replaces their accuracy and step settings.
        /// </summary>
        private IRelativeAmplitudeParameter m_YRefValue;
        /// <summary>
        /// Accepts 0.1 to 20 dB per division, with a default of 2. Its step and knob providers are
        /// set in ConfigureComponent, not in InitializeComponent.
        /// </summary>
        private IRelativeAmplitudeParameter m_YScalePerDiv;
        /// <summary>
        /// Per-result reference values. The dB-valued ones accept -100 to 100. Noise factor accepts
        /// 0 to 1e9, and effective temperature accepts ±1e8 K with a 1000 K default.
        /// </summary>
        private IRelativeAmplitudeParameter m_NoiseFigureYRefValue;
        private IDoubleParameter m_NoiseFactorYRefValue;
        private IRelativeAmplitudeParameter m_GainYRefValue;
        private IRelativeAmplitudeParameter m_YFactorYRefValue;
        private ITemperatureParameter m_TEffectiveYRefValue;
        private IRelativeAmplitudeParameter m_PHotYRefValue;
        private IRelativeAmplitudeParameter m_PColdYRefValue;
        /// <summary>
        /// Created in InitializeComponent whatever the presentation is, unlike the per-result
        /// meter-view fields below.
        /// </summary>
        private IRelativeAmplitudeParameter m_MeterViewYRefValue;
        /// <summary>
        /// Assigned only in CreateMeterViewRefValueAndScalePerDiv, so these stay null unless
        /// IsWpfPresentation returned true at construction.
        /// </summary>
        private IRelativeAmplitudeParameter m_MeterViewNfigYRefValue;
        private IRelativeAmplitudeParameter m_MeterViewGainYRefValue;
        private IDoubleParameter m_MeterViewNfacYRefValue;
        private IRelativeAmplitudeParameter m_MeterViewYFacYRefValue;
        private ITemperatureParameter m_MeterViewTeffYRefValue;
        private IRelativeAmplitudeParameter m_MeterViewPHotYRefValue;
        private IRelativeAmplitudeParameter m_MeterViewPColdYRefValue;


        /// <summary>
        /// Per-result scale-per-division values. The dB ones accept 0.001 to 20, noise factor
        /// accepts 0.001 to 100, and effective temperature accepts 0.1 to 2e7 K.
        /// </summary>
        private IRelativeAmplitudeParameter m_NoiseFigureYScalePerDiv;
        private IDoubleParameter m_NoiseFactorYScalePerDiv;
        private IRelativeAmplitudeParameter m_GainYScalePerDiv;
        private IRelativeAmplitudeParameter m_YFactorYScalePerDiv;
        private ITemperatureParameter m_TEffectiveYScalePerDiv;
        private IRelativeAmplitudeParameter m_PHotYScalePerDiv;
        private IRelativeAmplitudeParameter m_PColdYScalePerDiv;

        /// <summary>
        /// Like m_MeterViewYRefValue, this is built in InitializeComponent for every presentation
        /// and bound to the METer PDIVision mnemonic without an alias.
        /// </summary>
        private IRelativeAmplitudeParameter m_MeterViewYScalePerDiv;
        /// <summary>
        /// Null unless the WPF presentation branch in the constructor ran.
        /// </summary>
        private IRelativeAmplitudeParameter m_MeterViewNfigYScalePerDiv;
        private IRelativeAmplitudeParameter m_MeterViewGainYScalePerDiv;
        private IDoubleParameter m_MeterViewNfacYScalePerDiv;
        private IRelativeAmplitudeParameter m_MeterViewYFacYScalePerDiv;
        private ITemperatureParameter m_MeterViewTeffYScalePerDiv;
        private IRelativeAmplitudeParameter m_MeterViewPHotYScalePerDiv;
        private IRelativeAmplitudeParameter m_MeterViewPColdYScalePerDiv;


        /// <summary>
        /// One reference position per result kind. Each defaults to RefPosition.Ctr and is bound to
        /// its own RPOSition mnemonic plus an alias without the [:NFIGure] node.
        /// </summary>
        private IEnumParameter m_NoiseFigureRefPosition;
        private IEnumParameter m_NoiseFactorRefPosition;
        private IEnumParameter m_GainRefPosition;
        private IEnumParameter m_YFactorRefPosition;
        private IEnumParameter m_TEffectiveRefPosition;
        private IEnumParameter m_PHotRefPosition;
        private IEnumParameter m_PColdRefPosition;
        /// <summary>
        /// Autoscale switches, all defaulting to true. By their SCPI bindings, 1 and 2 map to
        /// windows 1 and 2 of VIEW1, and the meter-view switch maps to VIEW3 window 1.
        /// </summary>
        private IBooleanParameter m_AutoScale1;
        private IBooleanParameter m_AutoScale2;
        private IBooleanParameter m_AutoScaleMeterView;        
        /// <summary>
        /// Companion flags that default to false. They are saved with the user state, but this
        /// class gives them no SCPI binding.
        /// </summary>
        private IBooleanParameter m_AutoScale1Flag;
        private IBooleanParameter m_AutoScale2Flag;
        private IBooleanParameter m_AutoScaleMeterViewFlag;       
        /// <summary>
        /// Mantissa and exponent values for each autoscale target, all starting at 0. They use
        /// RecallType.FactoryPreset, whereas most parameters here use UserState.
        /// </summary>
        private IDoubleParameter m_AutoScale1MantissaPart;
        private IDoubleParameter m_AutoScale1ExponentPart;
        private IDoubleParameter m_AutoScale2MantissaPart;
        private IDoubleParameter m_AutoScale2ExponentPart;
        private IDoubleParameter m_AutoScaleMeterViewMantissaPart;
        private IDoubleParameter m_AutoScaleMeterViewExponentPart;
        /// <summary>
        /// Enabled only when IsPreampExist(m_data) returns true at construction. It is reachable
        /// through one main mnemonic and two aliases.
        /// </summary>
        private IBooleanParameter m_InternalPreampOnOff;
        private IBooleanParameter m_InternalPreampAuto;
        /// <summary>
        /// Made by NoiseFigureAttenRangeUtil.CreateAttenRangeParam instead of a constructor. Its
        /// limits, default and format string also come from that helper.
        /// </summary>
        private IDoubleParameter m_Attenuation;
        /// <summary>
        /// Holds the attenuation step, clamped between 4 and 10. Its default comes from
        /// GetDefaultStepSize(m_data), and it is saved as FactoryPreset.
        /// </summary>
        private IIntParameter m_AttenuationStepSize;
        /// <summary>
        /// Top and bottom values exist only when IsNfa(m_data) returned true in the constructor,
        /// and are null otherwise.
        /// </summary>
        private IDoubleParameter m_TopValue;
        private IDoubleParameter m_BottonValue;
        /// <summary>
        /// Data dictionary passed to the constructor, kept so that preamp presence, step size and
        /// NFA checks can query it.
        /// </summary>
        private IDataDictionary m_data; // CDR to add step size
        #endregion

        #region AmptdYScaleParamStateFactory

        /// <summary>
        /// NoiseFigureAmptdYScaleParamStateFactory constructor
        /// </summary>
        public NoiseFigureAmptdYScaleParamStateFactory(IDataDictionary dd)
            : base("NoiseFigureAmptdYScaleParamStateFactory")
        {           
            // Must be assigned before InitializeComponent, which passes m_data to IsPreampExist
            // and GetDefaultStepSize.
            m_data = dd;
            // InitializeComponent must run first, because ConfigureComponent writes to m_YRefValue
            // and m_YScalePerDiv, which only exist after it. ConfigureComponent also overrides the
            // Fixed(1) accuracy on m_YRefValue with Fixed(2).
            InitializeComponent();
            ConfigureComponent();
            // The presentation check runs once, here. Switching presentation later does not create
            // the meter-view parameters.
            if (NoiseFigureFunctions.IsWpfPresentation())
            {
            	CreateMeterViewRefValueAndScalePerDiv();
            }

            // Top and bottom values are added last. Nothing else in this class reads them.
            if (NoiseFigureFunctions.IsNfa(m_data))
            {
                AddTopBottomValues();
            }
        }

        /// <summary>
        /// Creates the core parameters and sets their properties. Each per-result parameter gets
        /// limits, default and value, a NameStrings key, a user-state recall type, step and knob
        /// providers, a main SCPI mnemonic, and usually an alias without the [:NFIGure] node;
        /// collision warnings are then suppressed because the main and alias mnemonics overlap. dB
        /// quantities step by 0.1, while noise factor and effective temperature use the SixPPD
        /// providers. The attenuation step size is created before m_Attenuation because
        /// m_Attenuation's providers are built from its value at that point.
        /// </summary>
        private void InitializeComponent()
        {
            #region UIVariable

            m_YRefValue = new RelativeAmplitudeParameter();
            m_YScalePerDiv = new RelativeAmplitudeParameter();
            m_NoiseFigureYRefValue = new RelativeAmplitudeParameter();
            m_NoiseFactorYRefValue = new DoubleParameter();
            m_GainYRefValue = new RelativeAmplitudeParameter();
            m_YFactorYRefValue = new RelativeAmplitudeParameter();
            m_TEffectiveYRefValue = new TemperatureParameter();
            m_PHotYRefValue = new RelativeAmplitudeParameter();
            m_PColdYRefValue = new RelativeAmplitudeParameter();
            m_MeterViewYRefValue = new RelativeAmplitudeParameter();            

            m_NoiseFigureYScalePerDiv = new RelativeAmplitudeParameter();
            m_NoiseFactorYScalePerDiv = new DoubleParameter();
            m_GainYScalePerDiv = new RelativeAmplitudeParameter();
            m_YFactorYScalePerDiv = new RelativeAmplitudeParameter();
            m_TEffectiveYScalePerDiv = new TemperatureParameter();
            m_PHotYScalePerDiv = new RelativeAmplitudeParameter();
            m_PColdYScalePerDiv = new RelativeAmplitudeParameter();
            m_MeterViewYScalePerDiv = new RelativeAmplitudeParameter();            

            m_NoiseFigureRefPosition = new EnumParameter<NoiseFigureEnums.RefPosition>();
            m_NoiseFactorRefPosition = new EnumParameter<NoiseFigureEnums.RefPosition>();
            m_GainRefPosition = new EnumParameter<NoiseFigureEnums.RefPosition>();
            m_YFactorRefPosition = new EnumParameter<NoiseFigureEnums.RefPosition>();
            m_TEffectiveRefPosition = new EnumParameter<NoiseFigureEnums.RefPosition>();
            m_PHotRefPosition = new EnumParameter<NoiseFigureEnums.RefPosition>();
            m_PColdRefPosition = new EnumParameter<NoiseFigureEnums.RefPosition>();

            m_AutoScale1 = new BooleanParameter();
            m_AutoScale2 = new BooleanParameter();
            m_AutoScaleMeterView = new BooleanParameter();
            m_InternalPreampOnOff = new BooleanParameter();
            m_InternalPreampAuto = new BooleanParameter();
            m_AutoScale1Flag = new BooleanParameter();
            m_AutoScale2Flag = new BooleanParameter();
            m_AutoScaleMeterViewFlag = new BooleanParameter();

            m_AutoScale1MantissaPart = new DoubleParameter();
            m_AutoScale2MantissaPart = new DoubleParameter();
            m_AutoScaleMeterViewMantissaPart = new DoubleParameter();
            m_AutoScale1ExponentPart = new DoubleParameter();
            m_AutoScale2ExponentPart = new DoubleParameter();
            m_AutoScaleMeterViewExponentPart = new DoubleParameter();


            #endregion
            
            #region UIProp
            m_YRefValue.CustomerVisible = true;
            m_YRefValue.DefaultValue = 0.0;
            m_YRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_YRefValue.DisabledErrorMessage = "";
            m_YRefValue.DisplayName = SoftpanelResources.RefValue;
            m_YRefValue.DynamicMax = null;
            m_YRefValue.DynamicMin = null;
            m_YRefValue.EntryQuantizer = null;
            m_YRefValue.FormatString = "{0:A4}dB";
            m_YRefValue.FormattedValue = "0.00 dB";
            m_YRefValue.Key = "m_yRefValue";
            m_YRefValue.MaxValue = 250;
            m_YRefValue.MinValue = -250;
            m_YRefValue.NanAllowed = false;
            m_YRefValue.SaveRecallType = RecallType.UserState;
            _scpiExtender.SetScpiCommand(m_YRefValue, null);
            _scpiExtender.SetScpiQuery(m_YRefValue, null);
            m_YRefValue.Value = 0.0;

            m_YScalePerDiv.CustomerVisible = true;
            m_YScalePerDiv.DefaultValue = 2.0;
            m_YScalePerDiv.DisabledErrorMessage = "";
            m_YScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_YScalePerDiv.DynamicMax = null;
            m_YScalePerDiv.DynamicMin = null;
            m_YScalePerDiv.EntryQuantizer = null;
            m_YScalePerDiv.FormatString = "{0:A5}dB";
            m_YScalePerDiv.FormattedValue = "2.000 dB";
            m_YScalePerDiv.Key = "m_yScalePerDiv";
            m_YScalePerDiv.MaxValue = 20;
            m_YScalePerDiv.MinValue = .1;
            m_YScalePerDiv.NanAllowed = false;
            m_YScalePerDiv.SaveRecallType = RecallType.UserState;
            _scpiExtender.SetScpiCommand(m_YScalePerDiv, null);
            _scpiExtender.SetScpiQuery(m_YScalePerDiv, null);
            m_YScalePerDiv.Value = 2.0;

            m_NoiseFigureYRefValue.CustomerVisible = true;
            m_NoiseFigureYRefValue.DefaultValue = 4;
            m_NoiseFigureYRefValue.DisabledErrorMessage = "";
            m_NoiseFigureYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_NoiseFigureYRefValue.DynamicMax = null;
            m_NoiseFigureYRefValue.DynamicMin = null;
            m_NoiseFigureYRefValue.EntryQuantizer = null;
            m_NoiseFigureYRefValue.FormatString = "{0:F1}dB";
            m_NoiseFigureYRefValue.FormattedValue = "4.0 dB";
            m_NoiseFigureYRefValue.MaxValue = 100;
            m_NoiseFigureYRefValue.MinValue = -100;
            m_NoiseFigureYRefValue.NanAllowed = false;
            m_NoiseFigureYRefValue.Value = 4;
            // CDR to add Step size based on instrument/pres
            m_NoiseFigureYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_NoiseFigureYRefValue.Key = NameStrings.noiseFigureYRefValue;
            m_NoiseFigureYRefValue.SaveRecallType = RecallType.UserState;
            m_NoiseFigureYRefValue.StepProvider = new LinearSequenceProvider(0.1);
            m_NoiseFigureYRefValue.RpgProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_NoiseFigureYRefValue, ":DISPlay[:NFIGure]:TRACe:NFIGure:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_NoiseFigureYRefValue, ":DISPlay:TRACe:NFIGure:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_NoiseFigureYRefValue);

            m_MeterViewYRefValue.CustomerVisible = true;
            m_MeterViewYRefValue.DefaultValue = 4;
            m_MeterViewYRefValue.DisabledErrorMessage = "";
            m_MeterViewYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewYRefValue.DynamicMax = null;
            m_MeterViewYRefValue.DynamicMin = null;
            m_MeterViewYRefValue.EntryQuantizer = null;
            m_MeterViewYRefValue.FormatString = "{0:F1}dB";
            m_MeterViewYRefValue.FormattedValue = "4.0 dB";
            m_MeterViewYRefValue.MaxValue = 100;
            m_MeterViewYRefValue.MinValue = -100;
            m_MeterViewYRefValue.NanAllowed = false;
            m_MeterViewYRefValue.Value = 4;
            // CDR to add Step size based on instrument/pres
            m_MeterViewYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_MeterViewYRefValue.Key = NameStrings.meterViewYRefValue;
            m_MeterViewYRefValue.SaveRecallType = RecallType.UserState;
            m_MeterViewYRefValue.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewYRefValue.RpgProvider = new LinearSequenceProvider(0.1);
            SetScpiCommand(m_MeterViewYRefValue, ":DISPlay[:NFIGure]:TRACe:METer:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);             

            m_NoiseFactorYRefValue.CustomerVisible = true;
            m_NoiseFactorYRefValue.DefaultValue = 2.5;
            m_NoiseFactorYRefValue.DisabledErrorMessage = "";
            m_NoiseFactorYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_NoiseFactorYRefValue.DynamicMax = null;
            m_NoiseFactorYRefValue.DynamicMin = null;
            m_NoiseFactorYRefValue.EntryQuantizer = null;
            m_NoiseFactorYRefValue.FormatString = "{0:F1}";
            m_NoiseFactorYRefValue.FormattedValue = "2.5";
            m_NoiseFactorYRefValue.MaxValue = 1000000000;
            m_NoiseFactorYRefValue.MinValue = 0;
            m_NoiseFactorYRefValue.NanAllowed = false;
            m_NoiseFactorYRefValue.Value = 2.5;
            // CDR to add Step size based on instrument/pres
            m_NoiseFactorYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_NoiseFactorYRefValue.Key = NameStrings.noiseFactorYRefValue;
            m_NoiseFactorYRefValue.SaveRecallType = RecallType.UserState;
            m_NoiseFactorYRefValue.StepProvider = new SixPPDStepProvider();
            m_NoiseFactorYRefValue.RpgProvider = new SixPPDRpgProvider();
            SetScpiCommand(m_NoiseFactorYRefValue, ":DISPlay[:NFIGure]:TRACe:NFACtor:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_NoiseFactorYRefValue, ":DISPlay:TRACe:NFACtor:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_NoiseFactorYRefValue);

            m_GainYRefValue.CustomerVisible = true;
            m_GainYRefValue.DefaultValue = 15;
            m_GainYRefValue.DisabledErrorMessage = "";
            m_GainYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_GainYRefValue.DynamicMax = null;
            m_GainYRefValue.DynamicMin = null;
            m_GainYRefValue.EntryQuantizer = null;
            m_GainYRefValue.FormatString = "{0:F1}dB";
            m_GainYRefValue.FormattedValue = "15.0 dB";
            m_GainYRefValue.MaxValue = 100;
            m_GainYRefValue.MinValue = -100;
            m_GainYRefValue.NanAllowed = false;
            m_GainYRefValue.Value = 15;
            // CDR to add Step size based on instrument/pres
            m_GainYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_GainYRefValue.Key = NameStrings.gainYRefValue;
            m_GainYRefValue.SaveRecallType = RecallType.UserState;
            m_GainYRefValue.StepProvider = new LinearSequenceProvider(.1);
            m_GainYRefValue.RpgProvider = new LinearSequenceProvider(.1);
            SetScpiCommand(m_GainYRefValue, ":DISPlay[:NFIGure]:TRACe:GAIN:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_GainYRefValue, ":DISPlay:TRACe:GAIN:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_GainYRefValue);

            m_YFactorYRefValue.CustomerVisible = true;
            m_YFactorYRefValue.DefaultValue = 5;
            m_YFactorYRefValue.DisabledErrorMessage = "";
            m_YFactorYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_YFactorYRefValue.DynamicMax = null;
            m_YFactorYRefValue.DynamicMin = null;
            m_YFactorYRefValue.EntryQuantizer = null;
            m_YFactorYRefValue.FormatString = "{0:F1}dB";
            m_YFactorYRefValue.FormattedValue = "5.0 dB";
            m_YFactorYRefValue.MaxValue = 100;
            m_YFactorYRefValue.MinValue = -100;
            m_YFactorYRefValue.NanAllowed = false;
            m_YFactorYRefValue.Value = 5;
            // CDR to add Step size based on instrument/pres
            m_YFactorYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_YFactorYRefValue.Key = NameStrings.yFactorYRefValue;
            m_YFactorYRefValue.SaveRecallType = RecallType.UserState;
            m_YFactorYRefValue.StepProvider = new LinearSequenceProvider(.1);
            m_YFactorYRefValue.RpgProvider = new LinearSequenceProvider(.1);
            SetScpiCommand(m_YFactorYRefValue, ":DISPlay[:NFIGure]:TRACe:YFACtor:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_YFactorYRefValue, ":DISPlay:TRACe:YFACtor:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_YFactorYRefValue);

            m_TEffectiveYRefValue.CustomerVisible = true;
            m_TEffectiveYRefValue.DefaultValue = 1000;
            m_TEffectiveYRefValue.DisabledErrorMessage = "";
            m_TEffectiveYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_TEffectiveYRefValue.DynamicMax = null;
            m_TEffectiveYRefValue.DynamicMin = null;
            m_TEffectiveYRefValue.EntryQuantizer = null;
            m_TEffectiveYRefValue.FormatString = "{0:F1}K";
            m_TEffectiveYRefValue.FormattedValue = "1000.0 K";
            m_TEffectiveYRefValue.MaxValue = 100000000;
            m_TEffectiveYRefValue.MinValue = -100000000;
            m_TEffectiveYRefValue.NanAllowed = false;
            // Value expressed in "K" which is considered "Base"
            m_TEffectiveYRefValue.Value = 1000;
            // CDR to add Step size based on instrument/pres
            m_TEffectiveYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_TEffectiveYRefValue.Key = NameStrings.tEffectiveYRefValue;
            m_TEffectiveYRefValue.SaveRecallType = RecallType.UserState;
            m_TEffectiveYRefValue.StepProvider = new SixPPDStepProvider();
            m_TEffectiveYRefValue.RpgProvider = new SixPPDRpgProvider();
            SetScpiCommand(m_TEffectiveYRefValue, ":DISPlay[:NFIGure]:TRACe:TEFFective:Y[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_TEffectiveYRefValue, ":DISPlay:TRACe:TEFFective:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_TEffectiveYRefValue);

            m_PHotYRefValue.CustomerVisible = true;
            m_PHotYRefValue.DefaultValue = 5;
            m_PHotYRefValue.DisabledErrorMessage = "";
            m_PHotYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_PHotYRefValue.DynamicMax = null;
            m_PHotYRefValue.DynamicMin = null;
            m_PHotYRefValue.EntryQuantizer = null;
            m_PHotYRefValue.FormatString = "{0:F1}dB";
            m_PHotYRefValue.FormattedValue = "5.0 dB";
            m_PHotYRefValue.MaxValue = 100;
            m_PHotYRefValue.MinValue = -100;
            m_PHotYRefValue.NanAllowed = false;
            m_PHotYRefValue.Value = 5;
            // CDR to add Step  size based instrument/pres
            m_PHotYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_PHotYRefValue.Key = NameStrings.pHotYRefValue;
            m_PHotYRefValue.SaveRecallType = RecallType.UserState;
            m_PHotYRefValue.StepProvider = new LinearSequenceProvider(.1);
            m_PHotYRefValue.RpgProvider = new LinearSequenceProvider(.1);
            SetScpiCommand(m_PHotYRefValue, ":DISPlay[:NFIGure]:TRACe:PHOT:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_PHotYRefValue, ":DISPlay:TRACe:PHOT:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_PHotYRefValue);

            m_PColdYRefValue.CustomerVisible = true;
            m_PColdYRefValue.DefaultValue = 5;
            m_PColdYRefValue.DisabledErrorMessage = "";
            m_PColdYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_PColdYRefValue.DynamicMax = null;
            m_PColdYRefValue.DynamicMin = null;
            m_PColdYRefValue.EntryQuantizer = null;
            m_PColdYRefValue.FormatString = "{0:F1}dB";
            m_PColdYRefValue.FormattedValue = "5.0 dB";
            m_PColdYRefValue.MaxValue = 100;
            m_PColdYRefValue.MinValue = -100;
            m_PColdYRefValue.NanAllowed = false;
            m_PColdYRefValue.Value = 5;
            // CDR to add StepSize based on instrument/pres
            m_PColdYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_PColdYRefValue.Key = NameStrings.pColdYRefValue;
            m_PColdYRefValue.SaveRecallType = RecallType.UserState;
            m_PColdYRefValue.StepProvider = new LinearSequenceProvider(.1);
            m_PColdYRefValue.RpgProvider = new LinearSequenceProvider(.1);
            SetScpiCommand(m_PColdYRefValue, ":DISPlay[:NFIGure]:TRACe:PCOLd:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_PColdYRefValue, ":DISPlay:TRACe:PCOLd:Y[:SCALe]:RLEVel", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_PColdYRefValue);


            m_NoiseFigureYScalePerDiv.CustomerVisible = true;
            m_NoiseFigureYScalePerDiv.DefaultValue = 1;
            m_NoiseFigureYScalePerDiv.DisabledErrorMessage = "";
            m_NoiseFigureYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_NoiseFigureYScalePerDiv.DynamicMax = null;
            m_NoiseFigureYScalePerDiv.DynamicMin = null;
            m_NoiseFigureYScalePerDiv.EntryQuantizer = null;
            m_NoiseFigureYScalePerDiv.FormatString = "{0:F3}dB";
            m_NoiseFigureYScalePerDiv.FormattedValue = "1.0 dB";
            m_NoiseFigureYScalePerDiv.MaxValue = 20;
            m_NoiseFigureYScalePerDiv.MinValue = .001;
            m_NoiseFigureYScalePerDiv.NanAllowed = false;
            m_NoiseFigureYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_NoiseFigureYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_NoiseFigureYScalePerDiv.Key = NameStrings.noiseFigureYScalePerDiv;
            m_NoiseFigureYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_NoiseFigureYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_NoiseFigureYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_NoiseFigureYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:NFIGure:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_NoiseFigureYScalePerDiv, ":DISPlay:TRACe:NFIGure:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_NoiseFigureYScalePerDiv);

            m_MeterViewYScalePerDiv.CustomerVisible = true;
            m_MeterViewYScalePerDiv.DefaultValue = 1;
            m_MeterViewYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewYScalePerDiv.DynamicMax = null;
            m_MeterViewYScalePerDiv.DynamicMin = null;
            m_MeterViewYScalePerDiv.EntryQuantizer = null;
            m_MeterViewYScalePerDiv.FormatString = "{0:F3}dB";
            m_MeterViewYScalePerDiv.FormattedValue = "1.0 dB";
            m_MeterViewYScalePerDiv.MaxValue = 20;
            m_MeterViewYScalePerDiv.MinValue = .001;
            m_MeterViewYScalePerDiv.NanAllowed = false;
            m_MeterViewYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_MeterViewYScalePerDiv.Key = NameStrings.meterViewYScalePerDiv;
            m_MeterViewYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_MeterViewYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:METer:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);          

            m_NoiseFactorYScalePerDiv.CustomerVisible = true;
            m_NoiseFactorYScalePerDiv.DefaultValue = 0.7;
            m_NoiseFactorYScalePerDiv.DisabledErrorMessage = "";
            m_NoiseFactorYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_NoiseFactorYScalePerDiv.DynamicMax = null;
            m_NoiseFactorYScalePerDiv.DynamicMin = null;
            m_NoiseFactorYScalePerDiv.EntryQuantizer = null;
            m_NoiseFactorYScalePerDiv.FormatString = "{0:F3}";
            m_NoiseFactorYScalePerDiv.FormattedValue = "0.7";
            m_NoiseFactorYScalePerDiv.MaxValue = 100;
            m_NoiseFactorYScalePerDiv.MinValue = .001;
            m_NoiseFactorYScalePerDiv.NanAllowed = false;
            m_NoiseFactorYScalePerDiv.Value = 0.7;
            //CDR to add step size based on inst/pres'
            m_NoiseFactorYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_NoiseFactorYScalePerDiv.Key = NameStrings.noiseFactorYScalePerDiv;
            m_NoiseFactorYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_NoiseFactorYScalePerDiv.StepProvider = new SixPPDStepProvider();
            m_NoiseFactorYScalePerDiv.RpgProvider = new SixPPDRpgProvider();
            SetScpiCommand(m_NoiseFactorYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:NFACtor:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_NoiseFactorYScalePerDiv, ":DISPlay:TRACe:NFACtor:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_NoiseFactorYScalePerDiv);

            m_GainYScalePerDiv.CustomerVisible = true;
            m_GainYScalePerDiv.DefaultValue = 1;
            m_GainYScalePerDiv.DisabledErrorMessage = "";
            m_GainYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_GainYScalePerDiv.DynamicMax = null;
            m_GainYScalePerDiv.DynamicMin = null;
            m_GainYScalePerDiv.EntryQuantizer = null;
            m_GainYScalePerDiv.FormatString = "{0:F3}dB";
            m_GainYScalePerDiv.FormattedValue = "1.0 dB";
            m_GainYScalePerDiv.MaxValue = 20;
            m_GainYScalePerDiv.MinValue = .001;
            m_GainYScalePerDiv.NanAllowed = false;
            m_GainYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_GainYScalePerDiv.Accuracy = AccuracyFactory.Fixed(8);
            m_GainYScalePerDiv.Key = NameStrings.gainYScalePerDiv;
            m_GainYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_GainYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_GainYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_GainYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:GAIN:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_GainYScalePerDiv, ":DISPlay:TRACe:GAIN:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_GainYScalePerDiv);

            m_YFactorYScalePerDiv.CustomerVisible = true;
            m_YFactorYScalePerDiv.DefaultValue = 1;
            m_YFactorYScalePerDiv.DisabledErrorMessage = "";
            m_YFactorYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_YFactorYScalePerDiv.DynamicMax = null;
            m_YFactorYScalePerDiv.DynamicMin = null;
            m_YFactorYScalePerDiv.EntryQuantizer = null;
            m_YFactorYScalePerDiv.FormatString = "{0:F3}dB";
            m_YFactorYScalePerDiv.FormattedValue = "1.0 dB";
            m_YFactorYScalePerDiv.MaxValue = 20;
            m_YFactorYScalePerDiv.MinValue = .001;
            m_YFactorYScalePerDiv.NanAllowed = false;
            m_YFactorYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_YFactorYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_YFactorYScalePerDiv.Key = NameStrings.yFactorYScalePerDiv;
            m_YFactorYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_YFactorYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_YFactorYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_YFactorYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:YFACtor:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_YFactorYScalePerDiv, ":DISPlay:TRACe:YFACtor:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_YFactorYScalePerDiv);

            m_TEffectiveYScalePerDiv.CustomerVisible = true;
            m_TEffectiveYScalePerDiv.DefaultValue = 200;
            m_TEffectiveYScalePerDiv.DisabledErrorMessage = "";
            m_TEffectiveYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_TEffectiveYScalePerDiv.DynamicMax = null;
            m_TEffectiveYScalePerDiv.DynamicMin = null;
            m_TEffectiveYScalePerDiv.EntryQuantizer = null;
            m_TEffectiveYScalePerDiv.FormatString = "{0:F3}K";
            m_TEffectiveYScalePerDiv.FormattedValue = "200.0 K";
            m_TEffectiveYScalePerDiv.MaxValue = 20000000;
            m_TEffectiveYScalePerDiv.MinValue = .1;
            m_TEffectiveYScalePerDiv.NanAllowed = false;
            m_TEffectiveYScalePerDiv.Value = 200;
            // CDR to add StepSize based on instrument/pres
            m_TEffectiveYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_TEffectiveYScalePerDiv.Key = NameStrings.tEffectiveYScalePerDiv;
            m_TEffectiveYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_TEffectiveYScalePerDiv.StepProvider = new SixPPDStepProvider();
            m_TEffectiveYScalePerDiv.RpgProvider = new SixPPDRpgProvider();
            SetScpiCommand(m_TEffectiveYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:TEFFective:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_TEffectiveYScalePerDiv, ":DISPlay:TRACe:TEFFective:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_TEffectiveYScalePerDiv);

            m_PHotYScalePerDiv.CustomerVisible = true;
            m_PHotYScalePerDiv.DefaultValue = 1;
            m_PHotYScalePerDiv.DisabledErrorMessage = "";
            m_PHotYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_PHotYScalePerDiv.DynamicMax = null;
            m_PHotYScalePerDiv.DynamicMin = null;
            m_PHotYScalePerDiv.EntryQuantizer = null;
            m_PHotYScalePerDiv.FormatString = "{0:F3}dB";
            m_PHotYScalePerDiv.FormattedValue = "1.0 dB";
            m_PHotYScalePerDiv.MaxValue = 20;
            m_PHotYScalePerDiv.MinValue = .001;
            m_PHotYScalePerDiv.NanAllowed = false;
            m_PHotYScalePerDiv.Value = 1;
            // CDR to add Step size based instrument/pres
            m_PHotYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_PHotYScalePerDiv.Key = NameStrings.pHotYScalePerDiv;
            m_PHotYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_PHotYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_PHotYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_PHotYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:PHOT:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_PHotYScalePerDiv, ":DISPlay:TRACe:PHOT:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_PHotYScalePerDiv);

            m_PColdYScalePerDiv.CustomerVisible = true;
            m_PColdYScalePerDiv.DefaultValue = 1;
            m_PColdYScalePerDiv.DisabledErrorMessage = "";
            m_PColdYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_PColdYScalePerDiv.DynamicMax = null;
            m_PColdYScalePerDiv.DynamicMin = null;
            m_PColdYScalePerDiv.EntryQuantizer = null;
            m_PColdYScalePerDiv.FormatString = "{0:F3}dB";
            m_PColdYScalePerDiv.FormattedValue = "1.0 dB";
            m_PColdYScalePerDiv.MaxValue = 20;
            m_PColdYScalePerDiv.MinValue = .001;
            m_PColdYScalePerDiv.NanAllowed = false;
            m_PColdYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_PColdYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_PColdYScalePerDiv.Key = NameStrings.pColdYScalePerDiv;
            m_PColdYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_PColdYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_PColdYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);
            SetScpiCommand(m_PColdYScalePerDiv, ":DISPlay[:NFIGure]:TRACe:PCOLd:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_PColdYScalePerDiv, ":DISPlay:TRACe:PCOLd:Y[:SCALe]:PDIVision", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_PColdYScalePerDiv);

            
            
            m_NoiseFigureRefPosition.CustomerVisible = true;
            m_NoiseFigureRefPosition.DefaultValue = NoiseFigureEnums.RefPosition.Ctr;
            m_NoiseFigureRefPosition.DisabledErrorMessage = "";
            m_NoiseFigureRefPosition.DisplayName = SoftpanelResources.ReferencePosition;
            m_NoiseFigureRefPosition.Key = NameStrings.noiseFigureRefPosition;
            m_NoiseFigureRefPosition.SaveRecallType = RecallType.UserState;
            m_NoiseFigureRefPosition.Value = m_NoiseFigureRefPosition.DefaultValue;

            SetScpiCommand(m_NoiseFigureRefPosition, ":DISPlay[:NFIGure]:TRACe:NFIGure:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_NoiseFigureRefPosition, ":DISPlay:TRACe:NFIGure:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_NoiseFigureRefPosition);

            m_NoiseFactorRefPosition.CustomerVisible = true;
            m_NoiseFactorRefPosition.DefaultValue = NoiseFigureEnums.RefPosition.Ctr;
            m_NoiseFactorRefPosition.DisabledErrorMessage = "";
            m_NoiseFactorRefPosition.DisplayName = SoftpanelResources.ReferencePosition;
            m_NoiseFactorRefPosition.Key = NameStrings.noiseFactorRefPosition;
            m_NoiseFactorRefPosition.SaveRecallType = RecallType.UserState;
            m_NoiseFactorRefPosition.Value = m_NoiseFactorRefPosition.DefaultValue;
            SetScpiCommand(m_NoiseFactorRefPosition, ":DISPlay[:NFIGure]:TRACe:NFACtor:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_NoiseFactorRefPosition, ":DISPlay:TRACe:NFACtor:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_NoiseFactorRefPosition);


            m_GainRefPosition.CustomerVisible = true;
            m_GainRefPosition.DefaultValue = NoiseFigureEnums.RefPosition.Ctr;
            m_GainRefPosition.DisabledErrorMessage = "";
            m_GainRefPosition.DisplayName = SoftpanelResources.ReferencePosition;
            m_GainRefPosition.Key = NameStrings.gainRefPosition;
            m_GainRefPosition.SaveRecallType = RecallType.UserState;
            m_GainRefPosition.Value = m_GainRefPosition.DefaultValue;
            SetScpiCommand(m_GainRefPosition, ":DISPlay[:NFIGure]:TRACe:GAIN:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_GainRefPosition, ":DISPlay:TRACe:GAIN:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_GainRefPosition);
            
            m_YFactorRefPosition.CustomerVisible = true;
            m_YFactorRefPosition.DefaultValue = NoiseFigureEnums.RefPosition.Ctr;
            m_YFactorRefPosition.DisabledErrorMessage = "";
            m_YFactorRefPosition.DisplayName = SoftpanelResources.ReferencePosition;
            m_YFactorRefPosition.Key = NameStrings.yFactorRefPosition;
            m_YFactorRefPosition.SaveRecallType = RecallType.UserState;
            m_YFactorRefPosition.Value = m_YFactorRefPosition.DefaultValue;
            SetScpiCommand(m_YFactorRefPosition, ":DISPlay[:NFIGure]:TRACe:YFACtor:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_YFactorRefPosition, ":DISPlay:TRACe:YFACtor:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_YFactorRefPosition);
            
            m_TEffectiveRefPosition.CustomerVisible = true;
            m_TEffectiveRefPosition.DefaultValue = NoiseFigureEnums.RefPosition.Ctr;
            m_TEffectiveRefPosition.DisabledErrorMessage = "";
            m_TEffectiveRefPosition.DisplayName = SoftpanelResources.ReferencePosition;
            m_TEffectiveRefPosition.Key = NameStrings.tEffectiveRefPosition;
            m_TEffectiveRefPosition.SaveRecallType = RecallType.UserState;
            m_TEffectiveRefPosition.Value = m_TEffectiveRefPosition.DefaultValue;
            SetScpiCommand(m_TEffectiveRefPosition, ":DISPlay[:NFIGure]:TRACe:TEFFective:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_TEffectiveRefPosition, ":DISPlay:TRACe:TEFFective:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_TEffectiveRefPosition);

            m_PHotRefPosition.CustomerVisible = true;
            m_PHotRefPosition.DefaultValue = NoiseFigureEnums.RefPosition.Ctr;
            m_PHotRefPosition.DisabledErrorMessage = "";
            m_PHotRefPosition.DisplayName = SoftpanelResources.ReferencePosition;
            m_PHotRefPosition.Key = NameStrings.pHotRefPosition;
            m_PHotRefPosition.SaveRecallType = RecallType.UserState;
            m_PHotRefPosition.Value = m_PHotRefPosition.DefaultValue;
            SetScpiCommand(m_PHotRefPosition, ":DISPlay[:NFIGure]:TRACe:PHOT:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_PHotRefPosition, ":DISPlay:TRACe:PHOT:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_PHotRefPosition);

            m_PColdRefPosition.CustomerVisible = true;
            m_PColdRefPosition.DefaultValue = NoiseFigureEnums.RefPosition.Ctr;
            m_PColdRefPosition.DisabledErrorMessage = "";
            m_PColdRefPosition.DisplayName = SoftpanelResources.ReferencePosition;
            m_PColdRefPosition.Key = NameStrings.pColdRefPosition;
            m_PColdRefPosition.SaveRecallType = RecallType.UserState;
            m_PColdRefPosition.Value = m_PColdRefPosition.DefaultValue;
            SetScpiCommand(m_PColdRefPosition, ":DISPlay[:NFIGure]:TRACe:PCOLd:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_PColdRefPosition, ":DISPlay:TRACe:PCOLd:Y[:SCALe]:RPOSition", customerVisible: true, displayable: true);            
            SuppressAmbiguousMnemonicCollisionWarning(m_PColdRefPosition);


            m_InternalPreampOnOff.Key = "Internal Preamp";
            m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.DisplayDisabledString);
            m_InternalPreampOnOff.SaveRecallType = RecallType.UserState;
            m_InternalPreampOnOff.DefaultValue = false;
            m_InternalPreampOnOff.Value = m_InternalPreampOnOff.DefaultValue;
            m_InternalPreampOnOff.Enabled = NoiseFigureFunctions.IsPreampExist(m_data);

            SetScpiCommand(m_InternalPreampOnOff, "[:SENSe][:NFIGure]:POWer[:RF]:GAIN[:STATe]", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_InternalPreampOnOff, ":INPut:GAIN:STATe", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_InternalPreampOnOff, "[:SENSe]:POWer[:RF]:GAIN[:STATe]", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_InternalPreampOnOff);

            
            m_InternalPreampAuto.Key = "Internal Preamp Auto";
            m_InternalPreampAuto.SaveRecallType = RecallType.UserState;
            m_InternalPreampAuto.DefaultValue = true;
            m_InternalPreampAuto.Value = m_InternalPreampAuto.DefaultValue;

            SetScpiCommand(m_InternalPreampAuto, "[:SENSe][:NFIGure]:POWer[:RF]:GAIN:AUTO", customerVisible: true, displayable: true);


            m_AutoScale1.CustomerVisible = true;
            m_AutoScale1.DefaultValue = true;
            m_AutoScale1.DisabledErrorMessage = "";
            m_AutoScale1.DisplayName = NoiseFigureResources.AutoScaling;
            m_AutoScale1.Key = NameStrings.AutoScaling1;
            m_AutoScale1.SaveRecallType = RecallType.UserState;
            SetScpiCommand(m_AutoScale1, ":DISPlay[:NFIGure]:VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_AutoScale1, "DISPlay:WINDow:TRACe:Y[:SCALe]:AUTO", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_AutoScale1, "DISPlay:TRACe:Y[:SCALe]:AUTO", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_AutoScale1);

            m_AutoScale1.Value = m_AutoScale1.DefaultValue;

            m_AutoScale2.CustomerVisible = true;
            m_AutoScale2.DefaultValue = true;
            m_AutoScale2.DisabledErrorMessage = "";
            m_AutoScale2.DisplayName = NoiseFigureResources.AutoScaling;
            m_AutoScale2.Key = NameStrings.AutoScaling2;
            m_AutoScale2.SaveRecallType = RecallType.UserState;
            SetScpiCommand(m_AutoScale2, ":DISPlay[:NFIGure]:VIEW1:WINDow2:TRACe:Y[:SCALe]:COUPle", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_AutoScale2, "DISPlay:WINDow:TRACe2:Y[:SCALe]:AUTO", customerVisible: true, displayable: true);
            SetScpiCommandAlias(m_AutoScale2, "DISPlay:TRACe2:Y[:SCALe]:AUTO", customerVisible: true, displayable: true);
            SuppressAmbiguousMnemonicCollisionWarning(m_AutoScale2);
            
            m_AutoScale2.Value = m_AutoScale2.DefaultValue;

            m_AutoScaleMeterView.CustomerVisible = true;
            m_AutoScaleMeterView.DefaultValue = true;
            m_AutoScaleMeterView.DisabledErrorMessage = "";
            m_AutoScaleMeterView.DisplayName = NoiseFigureResources.AutoScaling;
            m_AutoScaleMeterView.Key = NameStrings.AutoScalingMeterView;
            m_AutoScaleMeterView.SaveRecallType = RecallType.UserState;
            SetScpiCommand(m_AutoScaleMeterView, ":DISPlay[:NFIGure]:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle", customerVisible: true, displayable: true);

            m_AutoScaleMeterView.Value = m_AutoScaleMeterView.DefaultValue;

            m_AutoScale1Flag.DefaultValue = false;
            m_AutoScale1Flag.Key = NameStrings.AutoScaling1Flag;
            m_AutoScale1Flag.SaveRecallType = RecallType.UserState;
            m_AutoScale1Flag.Value = false;

            m_AutoScale2Flag.DefaultValue = false;
            m_AutoScale2Flag.Key = NameStrings.AutoScaling2Flag;
            m_AutoScale2Flag.SaveRecallType = RecallType.UserState;
            m_AutoScale2Flag.Value = false;            

            m_AutoScaleMeterViewFlag.DefaultValue = false;
            m_AutoScaleMeterViewFlag.Key = NameStrings.AutoScalingMeterViewFlag;           
            m_AutoScaleMeterViewFlag.SaveRecallType = RecallType.UserState;
            m_AutoScaleMeterViewFlag.Value = false;            

            m_AutoScale1MantissaPart.DefaultValue = 0.0d;
            m_AutoScale1MantissaPart.Value = 0.0d;
            m_AutoScale1MantissaPart.Key = NameStrings.AutoScaling1MantissaPart;
            m_AutoScale1MantissaPart.SaveRecallType = RecallType.FactoryPreset;

            m_AutoScale1ExponentPart.DefaultValue = 0.0d;
            m_AutoScale1ExponentPart.Value = 0.0d;
            m_AutoScale1ExponentPart.Key = NameStrings.AutoScaling1ExponentPart;
            m_AutoScale1ExponentPart.SaveRecallType = RecallType.FactoryPreset;

            m_AutoScale2MantissaPart.DefaultValue = 0.0d;
            m_AutoScale2MantissaPart.Value = 0.0d;
            m_AutoScale2MantissaPart.Key = NameStrings.AutoScaling2MantissaPart;
            m_AutoScale2MantissaPart.SaveRecallType = RecallType.FactoryPreset;

            m_AutoScale2ExponentPart.DefaultValue = 0.0d;
            m_AutoScale2ExponentPart.Value = 0.0d;
            m_AutoScale2ExponentPart.Key = NameStrings.AutoScaling2ExponentPart;
            m_AutoScale2ExponentPart.SaveRecallType = RecallType.FactoryPreset;


            m_AutoScaleMeterViewMantissaPart.DefaultValue = 0.0d;
            m_AutoScaleMeterViewMantissaPart.Value = 0.0d;
            m_AutoScaleMeterViewMantissaPart.Key = NameStrings.AutoScalingMeterViewMantissaPart;
            m_AutoScaleMeterViewMantissaPart.SaveRecallType = RecallType.FactoryPreset;

            m_AutoScaleMeterViewExponentPart.DefaultValue = 0.0d;
            m_AutoScaleMeterViewExponentPart.Value = 0.0d;
            m_AutoScaleMeterViewExponentPart.Key = NameStrings.AutoScalingMeterViewExponentPart;
            m_AutoScaleMeterViewExponentPart.SaveRecallType = RecallType.FactoryPreset;

            m_AttenuationStepSize = new IntParameter();
            m_AttenuationStepSize.CustomerVisible = false;
            m_AttenuationStepSize.DefaultValue = NoiseFigureAttenRangeUtil.GetDefaultStepSize(m_data);
            m_AttenuationStepSize.DisplayName = "m_attentuationStepSize";
            m_AttenuationStepSize.DynamicMax = null;
            m_AttenuationStepSize.DynamicMin = null;
            m_AttenuationStepSize.Enabled = true;
            m_AttenuationStepSize.Key = "Mechanical Atten Step Size";
            m_AttenuationStepSize.MaxValue = NFAttenStepWithoutFSA;
            m_AttenuationStepSize.MinValue = NFAttenStepWithFSA;
            m_AttenuationStepSize.SaveRecallType = RecallType.FactoryPreset;
            m_AttenuationStepSize.Value = m_AttenuationStepSize.DefaultValue;

            m_Attenuation = NoiseFigureAttenRangeUtil.CreateAttenRangeParam();
            m_Attenuation.CustomerVisible = true;
            m_Attenuation.DefaultValue = (double)NoiseFigureAttenRangeUtil.GetDefaultValue();
            m_Attenuation.DisabledErrorMessage = "";
            m_Attenuation.DisplayName = IoUtils.RFInputPowerRangingAvailable ? SoftpanelResources.Range : NoiseFigureResources.Attenuation;
            m_Attenuation.DynamicMax = null;
            m_Attenuation.DynamicMin = null;
            m_Attenuation.Enabled = true;
            m_Attenuation.EntryQuantizer = null;
            m_Attenuation.FormatString = NoiseFigureAttenRangeUtil.GetFormatString();
            m_Attenuation.Key = "Mechanical Atten";
            m_Attenuation.RpgProvider = new LinearSequenceProvider(m_AttenuationStepSize.Value);
            m_Attenuation.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_AttenuationStepSize.Value);
            m_Attenuation.EntryQuantizer = new Keysight.Ccl.Api.UI.LinearSequenceProvider(m_AttenuationStepSize.Value);
            m_Attenuation.MaxValue = (double)NoiseFigureAttenRangeUtil.GetMaxValue();
            m_Attenuation.MinValue = (double)NoiseFigureAttenRangeUtil.GetMinValue();
            m_Attenuation.NanAllowed = false;
            m_Attenuation.Value = m_Attenuation.DefaultValue;
            CreateAttenOrRangeScpi();
            

            #endregion
        }
        
        /// <summary>
        /// Runs after InitializeComponent and replaces settings on the two generic Y parameters.
        /// Last write wins, so m_YRefValue shows two decimals instead of one.
        /// </summary>
        private void ConfigureComponent()
        {
            // Overrides the Fixed(1) set in InitializeComponent. If the order of the two calls is
            // swapped, the one-decimal setting returns.
            m_YRefValue.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValue.Key = NameStrings.YRefValue;
            m_YRefValue.SaveRecallType = RecallType.UserState;
            // Step keys move the value by 10 and the knob moves it by 1. This is coarser than the
            // 0.1 used by the per-result reference values.
            m_YRefValue.StepProvider = new LinearSequenceProvider(10);
            m_YRefValue.RpgProvider = new LinearSequenceProvider(1);

            m_YScalePerDiv.Accuracy = AccuracyFactory.Fixed(1);
            // Uses a literal key instead of a NameStrings entry, so the saved-state key for this
            // value is fixed here.
            m_YScalePerDiv.Key = "YScalePerDiv";
            m_YScalePerDiv.SaveRecallType = RecallType.UserState;
            // For the scale per division, a step of 10 spans half of the 0.1 to 20 range in one
            // key press, while the knob moves it by 1.
            m_YScalePerDiv.StepProvider = new LinearSequenceProvider(10);
            m_YScalePerDiv.RpgProvider = new LinearSequenceProvider(1);
        }
        /// <summary>
        /// Builds the seven per-result reference and scale parameters for the meter view. It runs
        /// only from the WPF branch of the constructor. Unlike their main counterparts, none of
        /// them gets a SCPI command here. All of them use LinearSequenceProvider, including noise
        /// factor and effective temperature.
        /// </summary>
        private void CreateMeterViewRefValueAndScalePerDiv()
        {
            #region UIVariable

            // These fields are assigned only here, so any code reading them must allow for null
            // when this method was not called.
            m_MeterViewNfigYRefValue = new RelativeAmplitudeParameter();
            m_MeterViewNfacYRefValue = new DoubleParameter();
            m_MeterViewGainYRefValue = new RelativeAmplitudeParameter();
            m_MeterViewYFacYRefValue = new RelativeAmplitudeParameter();
            m_MeterViewTeffYRefValue = new TemperatureParameter();
            m_MeterViewPHotYRefValue = new RelativeAmplitudeParameter();
            m_MeterViewPColdYRefValue = new RelativeAmplitudeParameter();
                        
            m_MeterViewNfigYScalePerDiv = new RelativeAmplitudeParameter();
            m_MeterViewNfacYScalePerDiv = new DoubleParameter();
            m_MeterViewGainYScalePerDiv = new RelativeAmplitudeParameter();
            m_MeterViewYFacYScalePerDiv = new RelativeAmplitudeParameter();
            m_MeterViewTeffYScalePerDiv = new TemperatureParameter();
            m_MeterViewPHotYScalePerDiv = new RelativeAmplitudeParameter();
            m_MeterViewPColdYScalePerDiv = new RelativeAmplitudeParameter();
            #endregion

            #region UIProp
            // Every meter-view reference value starts at 4, whatever its unit. By contrast, the
            // main gain defaults to 15 and the main effective temperature to 1000 K.
            m_MeterViewNfigYRefValue.CustomerVisible = true;
            m_MeterViewNfigYRefValue.DefaultValue = 4;
            m_MeterViewNfigYRefValue.DisabledErrorMessage = "";
            m_MeterViewNfigYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewNfigYRefValue.DynamicMax = null;
            m_MeterViewNfigYRefValue.DynamicMin = null;
            m_MeterViewNfigYRefValue.EntryQuantizer = null;
            m_MeterViewNfigYRefValue.FormatString = "{0:F1}dB";
            m_MeterViewNfigYRefValue.FormattedValue = "4.0 dB";
            m_MeterViewNfigYRefValue.MaxValue = 100;
            m_MeterViewNfigYRefValue.MinValue = -100;
            m_MeterViewNfigYRefValue.NanAllowed = false;
            m_MeterViewNfigYRefValue.Value = 4;
            // CDR to add Step size based on instrument/pres
            m_MeterViewNfigYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_MeterViewNfigYRefValue.Key = NameStrings.meterViewNfigYRefValue;
            m_MeterViewNfigYRefValue.SaveRecallType = RecallType.UserState;
            // A 0.1 step and a 0.1 knob increment, the same as the main noise figure reference
            // value.
            m_MeterViewNfigYRefValue.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewNfigYRefValue.RpgProvider = new LinearSequenceProvider(0.1);

            m_MeterViewGainYRefValue.CustomerVisible = true;
            // Defaults to 4 dB, while m_GainYRefValue defaults to 15 dB, so the two views start at
            // different reference levels.
            m_MeterViewGainYRefValue.DefaultValue = 4;
            m_MeterViewGainYRefValue.DisabledErrorMessage = "";
            m_MeterViewGainYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewGainYRefValue.DynamicMax = null;
            m_MeterViewGainYRefValue.DynamicMin = null;
            m_MeterViewGainYRefValue.EntryQuantizer = null;
            m_MeterViewGainYRefValue.FormatString = "{0:F1}dB";
            m_MeterViewGainYRefValue.FormattedValue = "4.0 dB";
            m_MeterViewGainYRefValue.MaxValue = 100;
            m_MeterViewGainYRefValue.MinValue = -100;
            m_MeterViewGainYRefValue.NanAllowed = false;
            m_MeterViewGainYRefValue.Value = 4;
            // CDR to add Step size based on instrument/pres
            m_MeterViewGainYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_MeterViewGainYRefValue.Key = NameStrings.meterViewGainYRefValue;
            m_MeterViewGainYRefValue.SaveRecallType = RecallType.UserState;
            m_MeterViewGainYRefValue.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewGainYRefValue.RpgProvider = new LinearSequenceProvider(0.1);

            m_MeterViewNfacYRefValue.CustomerVisible = true;
            // Keeps the main noise factor range of 0 to 1e9, but defaults to 4 instead of 2.5.
            m_MeterViewNfacYRefValue.DefaultValue = 4;
            m_MeterViewNfacYRefValue.DisabledErrorMessage = "";
            m_MeterViewNfacYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewNfacYRefValue.DynamicMax = null;
            m_MeterViewNfacYRefValue.DynamicMin = null;
            m_MeterViewNfacYRefValue.EntryQuantizer = null;
            m_MeterViewNfacYRefValue.FormatString = "{0:F1}";
            m_MeterViewNfacYRefValue.FormattedValue = "4.0";
            m_MeterViewNfacYRefValue.MaxValue = 1000000000;
            m_MeterViewNfacYRefValue.MinValue = 0;
            m_MeterViewNfacYRefValue.NanAllowed = false;
            m_MeterViewNfacYRefValue.Value = 4;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewNfacYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_MeterViewNfacYRefValue.Key = NameStrings.meterViewNfacYRefValue;
            m_MeterViewNfacYRefValue.SaveRecallType = RecallType.UserState;
            // Steps linearly by 0.1, while the main noise factor reference uses SixPPDStepProvider
            // and SixPPDRpgProvider.
            m_MeterViewNfacYRefValue.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewNfacYRefValue.RpgProvider = new LinearSequenceProvider(0.1);

            m_MeterViewYFacYRefValue.CustomerVisible = true;
            m_MeterViewYFacYRefValue.DefaultValue = 4;
            m_MeterViewYFacYRefValue.DisabledErrorMessage = "";
            m_MeterViewYFacYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewYFacYRefValue.DynamicMax = null;
            m_MeterViewYFacYRefValue.DynamicMin = null;
            m_MeterViewYFacYRefValue.EntryQuantizer = null;
            m_MeterViewYFacYRefValue.FormatString = "{0:F1}dB";
            m_MeterViewYFacYRefValue.FormattedValue = "4.0 dB";
            m_MeterViewYFacYRefValue.MaxValue = 100;
            m_MeterViewYFacYRefValue.MinValue = -100;
            m_MeterViewYFacYRefValue.NanAllowed = false;
            m_MeterViewYFacYRefValue.Value = 4;
            // CDR to add stepsize based on instrument /pres
            m_MeterViewYFacYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            // Key comes from meterViewYfacYRefValue, with a lower-case f, which differs in case
            // from the field name.
            m_MeterViewYFacYRefValue.Key = NameStrings.meterViewYfacYRefValue;
            m_MeterViewYFacYRefValue.SaveRecallType = RecallType.UserState;
            m_MeterViewYFacYRefValue.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewYFacYRefValue.RpgProvider = new LinearSequenceProvider(0.1);

            m_MeterViewTeffYRefValue.CustomerVisible = true;
            // Starts at 4 K, while the main effective temperature reference starts at 1000 K. The
            // range of ±1e8 K is the same.
            m_MeterViewTeffYRefValue.DefaultValue = 4;
            m_MeterViewTeffYRefValue.DisabledErrorMessage = "";
            m_MeterViewTeffYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewTeffYRefValue.DynamicMax = null;
            m_MeterViewTeffYRefValue.DynamicMin = null;
            m_MeterViewTeffYRefValue.EntryQuantizer = null;
            m_MeterViewTeffYRefValue.FormatString = "{0:F1}K";
            m_MeterViewTeffYRefValue.FormattedValue = "4.0 K";
            m_MeterViewTeffYRefValue.MaxValue = 100000000;
            m_MeterViewTeffYRefValue.MinValue = -100000000;
            m_MeterViewTeffYRefValue.NanAllowed = false;
            m_MeterViewTeffYRefValue.Value = 4;
            // CDR to add Step size based on instrument/pres
            m_MeterViewTeffYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_MeterViewTeffYRefValue.Key = NameStrings.meterViewTeffYRefValue;
            m_MeterViewTeffYRefValue.SaveRecallType = RecallType.UserState;
            // Steps linearly by 0.1 K, so moving across the ±1e8 K range takes far more key
            // presses than with the main SixPPD providers.
            m_MeterViewTeffYRefValue.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewTeffYRefValue.RpgProvider = new LinearSequenceProvider(0.1);

            m_MeterViewPHotYRefValue.CustomerVisible = true;
            m_MeterViewPHotYRefValue.DefaultValue = 4;
            m_MeterViewPHotYRefValue.DisabledErrorMessage = "";
            m_MeterViewPHotYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewPHotYRefValue.DynamicMax = null;
            m_MeterViewPHotYRefValue.DynamicMin = null;
            m_MeterViewPHotYRefValue.EntryQuantizer = null;
            m_MeterViewPHotYRefValue.FormatString = "{0:F1}dB";
            m_MeterViewPHotYRefValue.FormattedValue = "4.0 dB";
            m_MeterViewPHotYRefValue.MaxValue = 100;
            m_MeterViewPHotYRefValue.MinValue = -100;
            m_MeterViewPHotYRefValue.NanAllowed = false;
            m_MeterViewPHotYRefValue.Value = 4;
            // CDR to add Step  size based instrument/pres
            m_MeterViewPHotYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            // Uses a meter-view key, so it is saved separately from m_PHotYRefValue even though
            // its limits match.
            m_MeterViewPHotYRefValue.Key = NameStrings.meterViewPHotYRefValue;
            m_MeterViewPHotYRefValue.SaveRecallType = RecallType.UserState;
            m_MeterViewPHotYRefValue.StepProvider = new LinearSequenceProvider(.1);
            m_MeterViewPHotYRefValue.RpgProvider = new LinearSequenceProvider(.1);

            m_MeterViewPColdYRefValue.CustomerVisible = true;
            m_MeterViewPColdYRefValue.DefaultValue = 4;
            m_MeterViewPColdYRefValue.DisabledErrorMessage = "";
            m_MeterViewPColdYRefValue.DisplayName = SoftpanelResources.RefValue;
            m_MeterViewPColdYRefValue.DynamicMax = null;
            m_MeterViewPColdYRefValue.DynamicMin = null;
            m_MeterViewPColdYRefValue.EntryQuantizer = null;
            m_MeterViewPColdYRefValue.FormatString = "{0:F1}dB";
            m_MeterViewPColdYRefValue.FormattedValue = "4.0 dB";
            m_MeterViewPColdYRefValue.MaxValue = 100;
            m_MeterViewPColdYRefValue.MinValue = -100;
            m_MeterViewPColdYRefValue.NanAllowed = false;
            m_MeterViewPColdYRefValue.Value = 4;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewPColdYRefValue.Accuracy = AccuracyFactory.Fixed(1);
            m_MeterViewPColdYRefValue.Key = NameStrings.meterViewPColdYRefValue;
            m_MeterViewPColdYRefValue.SaveRecallType = RecallType.UserState;
            m_MeterViewPColdYRefValue.StepProvider = new LinearSequenceProvider(.1);
            m_MeterViewPColdYRefValue.RpgProvider = new LinearSequenceProvider(.1);



            // Each meter-view scale per division starts at 1 and steps by 0.1, with a knob
            // increment of 0.01. The dB kinds accept 0.001 to 20.
            m_MeterViewNfigYScalePerDiv.CustomerVisible = true;
            m_MeterViewNfigYScalePerDiv.DefaultValue = 1;
            m_MeterViewNfigYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewNfigYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewNfigYScalePerDiv.DynamicMax = null;
            m_MeterViewNfigYScalePerDiv.DynamicMin = null;
            m_MeterViewNfigYScalePerDiv.EntryQuantizer = null;
            m_MeterViewNfigYScalePerDiv.FormatString = "{0:F3}dB";
            m_MeterViewNfigYScalePerDiv.FormattedValue = "1.0 dB";
            m_MeterViewNfigYScalePerDiv.MaxValue = 20;
            m_MeterViewNfigYScalePerDiv.MinValue = .001;
            m_MeterViewNfigYScalePerDiv.NanAllowed = false;
            m_MeterViewNfigYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewNfigYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_MeterViewNfigYScalePerDiv.Key = NameStrings.meterViewNfigYScalePerDiv;
            m_MeterViewNfigYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewNfigYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewNfigYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);

            m_MeterViewGainYScalePerDiv.CustomerVisible = true;
            m_MeterViewGainYScalePerDiv.DefaultValue = 1;
            m_MeterViewGainYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewGainYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewGainYScalePerDiv.DynamicMax = null;
            m_MeterViewGainYScalePerDiv.DynamicMin = null;
            m_MeterViewGainYScalePerDiv.EntryQuantizer = null;
            m_MeterViewGainYScalePerDiv.FormatString = "{0:F3}dB";
            m_MeterViewGainYScalePerDiv.FormattedValue = "1.0 dB";
            m_MeterViewGainYScalePerDiv.MaxValue = 20;
            m_MeterViewGainYScalePerDiv.MinValue = .001;
            m_MeterViewGainYScalePerDiv.NanAllowed = false;
            m_MeterViewGainYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewGainYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_MeterViewGainYScalePerDiv.Key = NameStrings.meterViewGainYScalePerDiv;
            m_MeterViewGainYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewGainYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewGainYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);

            m_MeterViewNfacYScalePerDiv.CustomerVisible = true;
            m_MeterViewNfacYScalePerDiv.DefaultValue = 1;
            m_MeterViewNfacYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewNfacYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewNfacYScalePerDiv.DynamicMax = null;
            m_MeterViewNfacYScalePerDiv.DynamicMin = null;
            m_MeterViewNfacYScalePerDiv.EntryQuantizer = null;
            m_MeterViewNfacYScalePerDiv.FormatString = "{0:F3}";
            m_MeterViewNfacYScalePerDiv.FormattedValue = "1.0";
            // Noise factor is unitless and allows up to 100 per division, wider than the 20 dB
            // limit of the dB kinds.
            m_MeterViewNfacYScalePerDiv.MaxValue = 100;
            m_MeterViewNfacYScalePerDiv.MinValue = .001;
            m_MeterViewNfacYScalePerDiv.NanAllowed = false;
            m_MeterViewNfacYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewNfacYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_MeterViewNfacYScalePerDiv.Key = NameStrings.meterViewNfacYScalePerDiv;
            m_MeterViewNfacYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewNfacYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewNfacYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);

            m_MeterViewYFacYScalePerDiv.CustomerVisible = true;
            m_MeterViewYFacYScalePerDiv.DefaultValue = 1;
            m_MeterViewYFacYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewYFacYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewYFacYScalePerDiv.DynamicMax = null;
            m_MeterViewYFacYScalePerDiv.DynamicMin = null;
            m_MeterViewYFacYScalePerDiv.EntryQuantizer = null;
            m_MeterViewYFacYScalePerDiv.FormatString = "{0:F3}dB";
            m_MeterViewYFacYScalePerDiv.FormattedValue = "1.0 dB";
            m_MeterViewYFacYScalePerDiv.MaxValue = 20;
            m_MeterViewYFacYScalePerDiv.MinValue = .001;
            m_MeterViewYFacYScalePerDiv.NanAllowed = false;
            m_MeterViewYFacYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewYFacYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            // Like the reference value, this key uses the meterViewYfac spelling from NameStrings.
            m_MeterViewYFacYScalePerDiv.Key = NameStrings.meterViewYfacYScalePerDiv;
            m_MeterViewYFacYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewYFacYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewYFacYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);

            m_MeterViewTeffYScalePerDiv.CustomerVisible = true;
            m_MeterViewTeffYScalePerDiv.DefaultValue = 1;
            m_MeterViewTeffYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewTeffYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewTeffYScalePerDiv.DynamicMax = null;
            m_MeterViewTeffYScalePerDiv.DynamicMin = null;
            m_MeterViewTeffYScalePerDiv.EntryQuantizer = null;
            m_MeterViewTeffYScalePerDiv.FormatString = "{0:F3}K";
            m_MeterViewTeffYScalePerDiv.FormattedValue = "200.0 K";
            // Effective temperature scale uses the main temperature limits of 0.1 to 2e7 K, but it
            // starts at 1 instead of 200.
            m_MeterViewTeffYScalePerDiv.MaxValue = 20000000;
            m_MeterViewTeffYScalePerDiv.MinValue = .1;
            m_MeterViewTeffYScalePerDiv.NanAllowed = false;
            m_MeterViewTeffYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewTeffYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            m_MeterViewTeffYScalePerDiv.Key = NameStrings.meterViewTeffYScalePerDiv;
            m_MeterViewTeffYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewTeffYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewTeffYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);

            m_MeterViewPHotYScalePerDiv.CustomerVisible = true;
            m_MeterViewPHotYScalePerDiv.DefaultValue = 1;
            m_MeterViewPHotYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewPHotYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewPHotYScalePerDiv.DynamicMax = null;
            m_MeterViewPHotYScalePerDiv.DynamicMin = null;
            m_MeterViewPHotYScalePerDiv.EntryQuantizer = null;
            m_MeterViewPHotYScalePerDiv.FormatString = "{0:F3}dB";
            m_MeterViewPHotYScalePerDiv.FormattedValue = "1.0 dB";
            m_MeterViewPHotYScalePerDiv.MaxValue = 20;
            m_MeterViewPHotYScalePerDiv.MinValue = .001;
            m_MeterViewPHotYScalePerDiv.NanAllowed = false;
            m_MeterViewPHotYScalePerDiv.Value = 1;
            // CDR to add Step size based instrument/pres
            m_MeterViewPHotYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            // Saved with the user state under its own key, separate from m_PHotYScalePerDiv.
            m_MeterViewPHotYScalePerDiv.Key = NameStrings.meterViewPHotYScalePerDiv;
            m_MeterViewPHotYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewPHotYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewPHotYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);

            m_MeterViewPColdYScalePerDiv.CustomerVisible = true;
            m_MeterViewPColdYScalePerDiv.DefaultValue = 1;
            m_MeterViewPColdYScalePerDiv.DisabledErrorMessage = "";
            m_MeterViewPColdYScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_MeterViewPColdYScalePerDiv.DynamicMax = null;
            m_MeterViewPColdYScalePerDiv.DynamicMin = null;
            m_MeterViewPColdYScalePerDiv.EntryQuantizer = null;
            m_MeterViewPColdYScalePerDiv.FormatString = "{0:F3}dB";
            m_MeterViewPColdYScalePerDiv.FormattedValue = "1.0 dB";
            m_MeterViewPColdYScalePerDiv.MaxValue = 20;
            m_MeterViewPColdYScalePerDiv.MinValue = .001;
            m_MeterViewPColdYScalePerDiv.NanAllowed = false;
            m_MeterViewPColdYScalePerDiv.Value = 1;
            // CDR to add StepSize based on instrument/pres
            m_MeterViewPColdYScalePerDiv.Accuracy = AccuracyFactory.Fixed(3);
            // The last meter-view parameter. No SCPI binding or collision suppression follows,
            // unlike the main parameters.
            m_MeterViewPColdYScalePerDiv.Key = NameStrings.meterViewPColdYScalePerDiv;
            m_MeterViewPColdYScalePerDiv.SaveRecallType = RecallType.UserState;
            m_MeterViewPColdYScalePerDiv.StepProvider = new LinearSequenceProvider(0.1);
            m_MeterViewPColdYScalePerDiv.RpgProvider = new LinearSequenceProvider(0.01);
            #endregion
        }        

        /// <summary>
        /// Creates the top and bottom Y values, called only when IsNfa(m_data) is true. Both accept
        /// -100 to 100 with three decimals and a 0.1 step, and are saved with the user state. This
        /// method gives them no SCPI binding.
        /// </summary>
        private void AddTopBottomValues()
        {
            m_TopValue = new DoubleParameter();
            m_TopValue.Key = NameStrings.YScaleTopValueUi;
            m_TopValue.CustomerVisible = true;
            // Top defaults to 9. With the bottom default of -1, the default span is 9 - (-1) = 10.
            m_TopValue.DefaultValue = 9;
            m_TopValue.MaxValue = 100;
            m_TopValue.MinValue = -100;
            m_TopValue.NanAllowed = false;
            m_TopValue.Value = 9;
            m_TopValue.Accuracy = AccuracyFactory.Fixed(3);
            m_TopValue.StepProvider = new LinearSequenceProvider(0.1);
            m_TopValue.RpgProvider = new LinearSequenceProvider(0.1);
            m_TopValue.SaveRecallType = RecallType.UserState;

            // The bottom value uses the same limits and steps as the top, but defaults to -1.
            m_BottonValue = new DoubleParameter();
            m_BottonValue.Key = NameStrings.YScaleBottomValueUi;
            m_TopValue.Key = NameStrings.YScaleTopValueUi;
            m_BottonValue.CustomerVisible = true;
            m_BottonValue.DefaultValue = -1;
            m_BottonValue.MaxValue = 100;
            m_BottonValue.MinValue = -100;
            m_BottonValue.NanAllowed = false;
            m_BottonValue.Value = -1;
            m_BottonValue.Accuracy = AccuracyFactory.Fixed(3);
            m_BottonValue.StepProvider = new LinearSequenceProvider(0.1);
            m_BottonValue.RpgProvider = new LinearSequenceProvider(0.1);
            m_BottonValue.SaveRecallType = RecallType.UserState;

        }

        /// <summary>
        /// Support for implementation where Range and Attenuation share a single scpi mnemonic.
        ///   Sets one Scpi command if Range is supported, a different one if it is not.
        /// </summary>
        private void CreateAttenOrRangeScpi()
        {
            // The same flag chose the attenuation DisplayName in InitializeComponent, so the label
            // and the mnemonic bound here stay consistent.
            bool isRangePresentation = IoUtils.RFInputPowerRangingAvailable;

            // Without range support, the parameter is bound to the ATTenuation mnemonic plus four
            // legacy aliases, all of which reach the same value.
            if (!isRangePresentation)
            {
                SetScpiCommand(m_Attenuation, "[:SENSe][:NFIGure]:POWer[:RF]:ATTenuation", customerVisible: true, displayable: true);    // Attenuation

                SetScpiCommandAlias(m_Attenuation, "INPut[:NFIGure]:ATTenuation:VALue", customerVisible: true, displayable: true);  // legacy command

                SetScpiCommandAlias(m_Attenuation, "[:SENSe][:NFIGure]:MANual:RF:FIXed", customerVisible: true, displayable: true);   // legacy command

                SetScpiCommandAlias(m_Attenuation, "[:SENSe][:NFIGure]:MANual:MWAVe:FIXed", customerVisible: true, displayable: true); // legacy command

                SetScpiCommandAlias(m_Attenuation, "[:SENSe]:POWer[:RF]:ATTenuation", customerVisible: true, displayable: true); // legacy command

            }
            else
            {               
                // With range support, only the RANGe mnemonic is bound. The legacy attenuation
                // aliases are not registered in this mode.
                SetScpiCommand(m_Attenuation, "[:SENSe][:NFIGure]:POWer[:RF]:RANGe", customerVisible: true, displayable: true);    // Range
            }
            // Runs after either branch, so collision warnings are suppressed whichever mnemonic
            // set was registered.
            SuppressAmbiguousMnemonicCollisionWarning(m_Attenuation);

        }


        #endregion
    }
}

/*
 * Creates and configures the Y-axis scaling parameters for the EVM measurement's trace windows.
 * These are one MER/EVM scale-type choice and, for each plotted quantity, a reference value, a
 * scale per division, a reference position and an autoscale coupling flag. Alongside them sit
 * seven autoscale-once flags and two stand-alone magnitude and IQ scale values. The constructor
 * first runs InitializeDataObjects, which gives each parameter its key, limits, default,
 * formatting and step behaviour, and then SetScpis, which binds 31 of the fields to SCPI paths
 * through the base class's SetScpiCommand. Each Y Ref parameter gets a step provider built from
 * its own Scale/Div parameter object, so the two fields of a pair stay linked.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements.Common;
using BriroDor.Data;
using BriroDor.Dsp;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// The class holds the parameter objects as private fields created by their initializers. The
    /// empty DesignerCategory attribute is the usual way to make Visual Studio open the file as
    /// code instead of in a designer view.
    /// </summary>
    [DesignerCategory("")]
    public class YScaleParamsStateFactory : StateFactoryBase
    {
        #region Private Fields
        /// <summary>
        /// The MER/EVM selector has no enum members when it is created. InitializeDataObjects adds
        /// them and sets MER as the default, and it is the first parameter bound in SetScpis.
        /// </summary>
        private IEnumParameter m_YScaleType = new EnumParameter<ScaleType>();   //SCPI : :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:TYPE
        private IDoubleParameter m_YRefValueLinEVMVsSubcarr = new DoubleParameter();   // Scpi : :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:RLEVel
        private IDoubleParameter m_YScaleDivLinEVMVsSubcarr = new DoubleParameter();    // Scpi : :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:PDIVision
        /// <summary>
        /// Reference position and autoscale flag for the linear EVM-versus-subcarrier trace. The
        /// position offers Top, Center and Bottom like the other position parameters, but it is the
        /// only one that defaults to Bottom.
        /// </summary>
        private IEnumParameter m_YRefPositionLinEVMVsSubcarr = new EnumParameter<YRefPosition>();
        private IBooleanParameter m_YAutoScalingLinEVMVsSubcarr = new BooleanParameter();

        /// <summary>
        /// The log MER-versus-subcarrier group shares VIEW2 WINDow1 with the linear EVM group
        /// above. Its ref and scale are RelativeAmplitudeParameters whose dB unit sits inside the
        /// format string rather than in a suffix.
        /// </summary>
        private IRelativeAmplitudeParameter m_YRefValueLogMERVsSubcarr = new RelativeAmplitudeParameter();  //SCPI : :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:RLEVel
        private IRelativeAmplitudeParameter m_YScaleDivLogMERVsSubcarr = new RelativeAmplitudeParameter(); //SCPI : :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:PDIVision
        private IEnumParameter m_YRefPositionLogMERVsSubcarr = new EnumParameter<YRefPosition>();     //SCPI : :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition
        private IBooleanParameter m_YAutoScalingLogMERVsSubcarr = new BooleanParameter();     //SCPI : :DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle

        /// <summary>
        /// Amplitude-versus-subcarrier settings for VIEW3 WINDow1. The ref is limited to -100..100
        /// dB and the scale to 0.01..40 dB per division.
        /// </summary>
        private IRelativeAmplitudeParameter m_YRefValueLogAMPVsSubcarr = new RelativeAmplitudeParameter();  //SCPI : :DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel
        private IRelativeAmplitudeParameter m_YScaleDivLogAMPVsSubcarr = new RelativeAmplitudeParameter(); //SCPI : :DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision
        private IEnumParameter m_YRefPositionLogAMPVsSubcarr = new EnumParameter<YRefPosition>();     //SCPI : :DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition
        private IBooleanParameter m_YAutoScalingLogAMPVsSubcarr = new BooleanParameter();     //SCPI : :DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle

        /// <summary>
        /// The phase (VIEW3 WINDow2) and group delay (VIEW3 WINDow3) groups use plain
        /// DoubleParameters. Their units, degrees and ns, come only from FormattedValueSuffix.
        /// </summary>
        private IDoubleParameter m_YRefValueLinPhaseVsSubcarr = new DoubleParameter();   // Scpi : :DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel
        private IDoubleParameter m_YScaleDivLinPhaseVsSubcarr = new DoubleParameter();    // Scpi : :DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision
        private IEnumParameter m_YRefPositionLinPhaseVsSubcarr = new EnumParameter<YRefPosition>();     //SCPI : :DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition
        private IBooleanParameter m_YAutoScalingLinPhaseVsSubcarr = new BooleanParameter();     //SCPI : :DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle
        private IDoubleParameter m_YRefValueLinGDVsSubcarr = new DoubleParameter();   // Scpi : :DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel
        private IDoubleParameter m_YScaleDivLinGDVsSubcarr = new DoubleParameter();    // Scpi : :DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision
        private IEnumParameter m_YRefPositionLinGDVsSubcarr = new EnumParameter<YRefPosition>();     //SCPI : :DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition
        private IBooleanParameter m_YAutoScalingLinGDVsSubcarr = new BooleanParameter();     //SCPI : :DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle

        /// <summary>
        /// Amplitude-versus-time group for VIEW4 WINDow1. Its autoscale flag is declared further
        /// down, after the spectrum fields, but it is configured and bound with this group.
        /// </summary>
        private IRelativeAmplitudeParameter m_YRefValueLogAMPVsTime = new RelativeAmplitudeParameter();  //SCPI : :DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel
        private IRelativeAmplitudeParameter m_YScaleDivLogAMPVsTime = new RelativeAmplitudeParameter(); //SCPI : :DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision
        private IEnumParameter m_YRefPositionLogAMPVsTime = new EnumParameter<YRefPosition>();     //SCPI : :DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition
        /// <summary>
        /// Spectrum group for VIEW2 WINDow2, the second window of the view whose first window holds
        /// the EVM/MER-versus-subcarrier trace. These are DoubleParameters that show dBm through a
        /// suffix.
        /// </summary>
        private IDoubleParameter m_YRefValueLogSpectrum = new DoubleParameter();  //SCPI : :DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel
        private IDoubleParameter m_YScaleDivLogSpectrum = new DoubleParameter(); //SCPI : :DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision
        private IEnumParameter m_YRefPositionLogSpectrum = new EnumParameter<YRefPosition>();     //SCPI : :DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition
        private IBooleanParameter m_YAutoScalingLogSpectrum = new BooleanParameter();     //SCPI : :DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle
        private IBooleanParameter m_YAutoScalingLogAMPVsTime = new BooleanParameter();     //SCPI : :DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle

        /// <summary>
        /// MER-versus-time group for VIEW5 WINDow1. It is the only group whose autoscale coupling
        /// starts off, and its ref and scale defaults differ from the log MER-versus-subcarrier
        /// group.
        /// </summary>
        private IRelativeAmplitudeParameter m_YRefValueLogMERVsTime = new RelativeAmplitudeParameter();  //SCPI : :DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel
        private IRelativeAmplitudeParameter m_YScaleDivLogMERVsTime = new RelativeAmplitudeParameter(); //SCPI : :DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision
        private IEnumParameter m_YRefPositionLogMERVsTime = new EnumParameter<YRefPosition>();     //SCPI : :DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition
        private IBooleanParameter m_YAutoScalingLogMERVsTime = new BooleanParameter();     //SCPI : :DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle

        /// <summary>
        /// One autoscale-once flag per trace kind. Each gets a key ending in AutoScaleOnceFlag (the
        /// field names say AutoScaling), so search by the key string when tracing where a flag is
        /// read. In this class they get no SaveRecallType and no SCPI path.
        /// </summary>
        private IBooleanParameter m_EVMAutoScalingOnceFlag = new BooleanParameter();
        private IBooleanParameter m_MERAutoScalingOnceFlag = new BooleanParameter();
        private IBooleanParameter m_AmpCarrAutoScalingOnceFlag = new BooleanParameter();
        private IBooleanParameter m_PhaseCarrAutoScalingOnceFlag = new BooleanParameter();
        private IBooleanParameter m_GDCarrAutoScalingOnceFlag = new BooleanParameter();
        private IBooleanParameter m_AmpTimeAutoScalingOnceFlag = new BooleanParameter();
        private IBooleanParameter m_SpectrumAutoScalingOnceFlag = new BooleanParameter();

        /// <summary>
        /// The magnitude scale is a RelativeAmplitudeParameter that InitializeDataObjects gives
        /// only a default of 5.0, a matching value and a key; no limits or formatting are set.
        /// </summary>
        private IRelativeAmplitudeParameter m_yScalePerDivisionMag = new RelativeAmplitudeParameter(); // save/recall storage only
        /// <summary>
        /// The IQ scale starts as an AmplitudeParameter from this initializer, but
        /// InitializeDataObjects assigns a new instance to the field before configuring it.
        /// </summary>
        private IAmplitudeParameter m_yScalePerDivisionIQ = new AmplitudeParameter(); // save/recall storage only
        #endregion

        #region Construction
        /// <summary>
        /// Passes the class name as the factory name to StateFactoryBase, then sets up every
        /// parameter before any of them is bound to a SCPI path.
        /// </summary>
        public YScaleParamsStateFactory(IDataDictionary dic)
            : base("YScaleParamsStateFactory")
        {
            // Runs before SetScpis, so each parameter handed to SetScpiCommand already carries its
            // key, limits, default and, for enums, its member list.
            InitializeDataObjects();
            // Binds 31 parameters to SCPI paths. Every field not passed there still exists and is
            // configured, but it has no command path set in this class.
            SetScpis();
        }

        /// <summary>
        /// Configures the parameters group by group. Numeric parameters get a SaveRecallType, key,
        /// limits, default and value, knob step, format, accuracy, display name and NaN permission.
        /// Enum parameters get their members before their default and value. Each group ends by
        /// giving the Y Ref a step provider tied to its Scale/Div.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each once flag has its DefaultValue and Value both set to false, so a newly built
            // factory starts with no autoscale-once request pending for any trace.
            m_EVMAutoScalingOnceFlag.Key = "EVMAutoScaleOnceFlag";
            m_EVMAutoScalingOnceFlag.DefaultValue = false;
            m_EVMAutoScalingOnceFlag.Value = false;
            m_MERAutoScalingOnceFlag.Key = "MERAutoScaleOnceFlag";
            m_MERAutoScalingOnceFlag.DefaultValue = false;
            m_MERAutoScalingOnceFlag.Value = false;
            m_AmpCarrAutoScalingOnceFlag.Key = "AmpCarrAutoScaleOnceFlag";
            m_AmpCarrAutoScalingOnceFlag.DefaultValue = false;
            m_AmpCarrAutoScalingOnceFlag.Value = false;
            m_PhaseCarrAutoScalingOnceFlag.Key = "PhaseCarrAutoScaleOnceFlag";
            m_PhaseCarrAutoScalingOnceFlag.DefaultValue = false;
            m_PhaseCarrAutoScalingOnceFlag.Value = false;
            m_GDCarrAutoScalingOnceFlag.Key = "GDCarrAutoScaleOnceFlag";
            m_GDCarrAutoScalingOnceFlag.DefaultValue = false;
            m_GDCarrAutoScalingOnceFlag.Value = false;
            m_AmpTimeAutoScalingOnceFlag.Key = "AmpTimeAutoScaleOnceFlag";
            m_AmpTimeAutoScalingOnceFlag.DefaultValue = false;
            m_AmpTimeAutoScalingOnceFlag.Value = false;
            m_SpectrumAutoScalingOnceFlag.Key = "SpectrumAutoScaleOnceFlag";
            m_SpectrumAutoScalingOnceFlag.DefaultValue = false;
            m_SpectrumAutoScalingOnceFlag.Value = false;

            // ScaleType has two members: MER at index 0 and EVM at index 1. Each is registered
            // with its ToString name and an upper-case SCPI mnemonic, and MER is both the default
            // and the starting value.
            m_YScaleType.Key = "YScaleType";
            m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.MER, ScaleType.MER.ToString(), "MER", 0, true, true));
            m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.EVM, ScaleType.EVM.ToString(), "EVM", 1, true, true));
            m_YScaleType.DefaultValue = ScaleType.MER;
            m_YScaleType.Value = ScaleType.MER;

            //RefValue Lin EVM Vs subcarrier
            m_YRefValueLinEVMVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            // The linear EVM reference is a percentage from 0 to 500 that starts at 0. NanAllowed
            // is set, so NaN is accepted as a value here and on every other ref and scale
            // parameter below.
            m_YRefValueLinEVMVsSubcarr.Key = "YRefValueLinEVMVsSubcarr";
            m_YRefValueLinEVMVsSubcarr.MinValue = 0.0;
            m_YRefValueLinEVMVsSubcarr.MaxValue = 500;
            m_YRefValueLinEVMVsSubcarr.DefaultValue = 0;
            m_YRefValueLinEVMVsSubcarr.Value = 0;
            // Only the knob step of 0.01 is set at this point. The Ref's StepProvider is assigned
            // at the end of this group as a ScaleDivStepProvider built from the
            // m_YScaleDivLinEVMVsSubcarr object itself, not from its current number.
            m_YRefValueLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // With F2 and a % suffix, a value of 12.5 formats as 12.50 followed by %. Fixed(2)
            // keeps the stored accuracy at the same two decimals that the display shows.
            m_YRefValueLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinEVMVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YRefValueLinEVMVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinEVMVsSubcarr.NanAllowed = true;

            //Scale/Div Lin EVM Vs subcarrier
            m_YScaleDivLinEVMVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            // Scale per division runs from 0.01 to 50 percent and starts at 1. The minimum equals
            // one knob step, which keeps the scale above zero.
            m_YScaleDivLinEVMVsSubcarr.Key = "YScaleDivLinEVMVsSubcarr";
            m_YScaleDivLinEVMVsSubcarr.MinValue = 0.01;
            m_YScaleDivLinEVMVsSubcarr.MaxValue = 50;
            m_YScaleDivLinEVMVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinEVMVsSubcarr.Value = 1;
            m_YScaleDivLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // Step keys use ThreePPDStepProvider while the knob uses a constant step. All eight
            // Scale/Div parameters pair these two providers, with knob steps of 0.001, 0.01 or 0.1
            // depending on the group.
            m_YScaleDivLinEVMVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinEVMVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YScaleDivLinEVMVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinEVMVsSubcarr.NanAllowed = true;

            // REFERENCE POSITION LIN EVM VS Subcarrier
            m_YRefPositionLinEVMVsSubcarr.Key = "YRefPositionLinEVMVsSubcarr";
            // Positions are registered as Top, Center, Bottom at indices 0 to 2. The mixed-case
            // strings follow the SCPI rule that the upper-case part is the accepted short form, so
            // CENT and CENTER both name Center, and BOTT and BOTTOM both name Bottom.
            m_YRefPositionLinEVMVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinEVMVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinEVMVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // This position defaults to Bottom, unlike every other group in this class.
            m_YRefPositionLinEVMVsSubcarr.DefaultValue = YRefPosition.Bottom;
            m_YRefPositionLinEVMVsSubcarr.Value = YRefPosition.Bottom;

            // AUTOSCALING LIN EVM VS Subcarrier
            m_YAutoScalingLinEVMVsSubcarr.Key = "YAutoScalingLinEVMVsSubcarr";
            // Autoscale coupling starts on. Its SaveRecallType is Input, while the ref and scale
            // numbers in the same group use State; every coupling flag below follows the same
            // split.
            m_YAutoScalingLinEVMVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinEVMVsSubcarr.Value = true;
            m_YAutoScalingLinEVMVsSubcarr.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL EVM VS Subcarrier provider
            m_YRefValueLinEVMVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinEVMVsSubcarr);

            //Ref Value LOG MER Vs subcarrier
            m_YRefValueLogMERVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            // The log MER ref spans -500 to 500 dB and starts at 0. Unlike the linear EVM ref, it
            // may be negative.
            m_YRefValueLogMERVsSubcarr.Key = "YRefValueLogMERVsSubcarr";
            m_YRefValueLogMERVsSubcarr.MinValue = -500;
            m_YRefValueLogMERVsSubcarr.MaxValue = 500;
            m_YRefValueLogMERVsSubcarr.DefaultValue = 0;
            m_YRefValueLogMERVsSubcarr.Value = 0;
            m_YRefValueLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // The unit is a literal inside the composite format, so a value of 10 becomes 10.00dB.
            // No FormattedValueSuffix is set on these RelativeAmplitude parameters.
            m_YRefValueLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogMERVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogMERVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogMERVsSubcarr.NanAllowed = true;

            //Ref Scale/Div LOG MER Vs subcarrier
            m_YScaleDivLogMERVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            m_YScaleDivLogMERVsSubcarr.Key = "YScaleDivLogMERVsSubcarr";
            // MER scale runs from 0.1 to 40 dB per division and starts at 10. The knob step of 0.1
            // matches the minimum, so one knob turn from the bottom of the range moves to 0.2.
            m_YScaleDivLogMERVsSubcarr.MinValue = 0.1;          
            m_YScaleDivLogMERVsSubcarr.MaxValue = 40;
            m_YScaleDivLogMERVsSubcarr.DefaultValue = 10;           
            m_YScaleDivLogMERVsSubcarr.Value = 10;
            m_YScaleDivLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogMERVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogMERVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogMERVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogMERVsSubcarr.NanAllowed = true;

            // REFERENCE POSITION LOG MER
            m_YRefPositionLogMERVsSubcarr.Key = "YRefPositionLogMERVsSubcarr";
            // Same Top/Center/Bottom member list and SCPI mnemonics as the EVM position. Here the
            // default is Top.
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogMERVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogMERVsSubcarr.Value = YRefPosition.Top;

            // AUTOSCALING LOG MER
            m_YAutoScalingLogMERVsSubcarr.Key = "YAutoScalingLogMERVsSubcarr";
            // Coupling starts on and is saved as Input, matching the other groups.
            m_YAutoScalingLogMERVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogMERVsSubcarr.Value = true;
            m_YAutoScalingLogMERVsSubcarr.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL MER provider
            m_YRefValueLogMERVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogMERVsSubcarr);

            //Ref Value LOG AMPLITUDE Vs subcarrier
            m_YRefValueLogAMPVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            // The subcarrier amplitude ref is limited to -100..100 dB, a narrower range than the
            // ±500 dB allowed for MER. It starts at 0.
            m_YRefValueLogAMPVsSubcarr.Key = "YRefValueLogAMPVsSubcarr";
            m_YRefValueLogAMPVsSubcarr.MinValue = -100;
            m_YRefValueLogAMPVsSubcarr.MaxValue = 100;
            m_YRefValueLogAMPVsSubcarr.DefaultValue = 0;
            m_YRefValueLogAMPVsSubcarr.Value = 0;
            m_YRefValueLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsSubcarr.NanAllowed = true;

            //Ref Scale/Div LOG AMPLITUDE Vs subcarrier
            m_YScaleDivLogAMPVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            m_YScaleDivLogAMPVsSubcarr.Key = "YScaleDivLogAMPVsSubcarr";
            // Amplitude scale runs from 0.01 to 40 dB per division with a 0.01 knob step. That is
            // a finer minimum than the 0.1 used by the MER and time-domain amplitude groups.
            m_YScaleDivLogAMPVsSubcarr.MinValue = 0.01;
            m_YScaleDivLogAMPVsSubcarr.MaxValue = 40;
            m_YScaleDivLogAMPVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogAMPVsSubcarr.Value = 1;
            m_YScaleDivLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YScaleDivLogAMPVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsSubcarr.NanAllowed = true;

            // REFERENCE POSITION LOG AMPLITUDE
            m_YRefPositionLogAMPVsSubcarr.Key = "YRefPositionLogAMPVsSubcarr";
            // Same three-member position list; it starts at Top.
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogAMPVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsSubcarr.Value = YRefPosition.Top;

            // AUTOSCALING LOG AMPLITUDE
            m_YAutoScalingLogAMPVsSubcarr.Key = "YAutoScalingLogAMPVsSubcarr";
            // Coupling on by default, saved as Input.
            m_YAutoScalingLogAMPVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogAMPVsSubcarr.Value = true;
            m_YAutoScalingLogAMPVsSubcarr.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL AMPLITUDE provider
            m_YRefValueLogAMPVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsSubcarr);

            //Ref Value LIN PHASE Vs subcarrier
            m_YRefValueLinPhaseVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            // The phase ref spans -180 to 180 degrees, one full 360-degree turn centred on zero,
            // and starts at 0.
            m_YRefValueLinPhaseVsSubcarr.Key = "YRefValueLinPhaseVsSubcarr";
            m_YRefValueLinPhaseVsSubcarr.MinValue = -180;
            m_YRefValueLinPhaseVsSubcarr.MaxValue = 180;
            m_YRefValueLinPhaseVsSubcarr.DefaultValue = 0;
            m_YRefValueLinPhaseVsSubcarr.Value = 0;
            m_YRefValueLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinPhaseVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinPhaseVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YRefValueLinPhaseVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinPhaseVsSubcarr.NanAllowed = true;

            //Ref Scale/Div LIN PHASE Vs subcarrier
            m_YScaleDivLinPhaseVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            m_YScaleDivLinPhaseVsSubcarr.Key = "YScaleDivLinPhaseVsSubcarr";
            // Phase scale works to three decimals throughout: minimum 1e-3, knob step 0.001, F3
            // format and Fixed(3) accuracy. So a scale of 0.001 shows as 0.001 followed by the
            // degree sign instead of rounding to 0.00.
            m_YScaleDivLinPhaseVsSubcarr.MinValue = 1e-3;
            m_YScaleDivLinPhaseVsSubcarr.MaxValue = 50;
            m_YScaleDivLinPhaseVsSubcarr.DefaultValue = 36;
            m_YScaleDivLinPhaseVsSubcarr.Value = 1;
            m_YScaleDivLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.001);
            m_YScaleDivLinPhaseVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinPhaseVsSubcarr.FormatString = "{0:F3}";
            m_YScaleDivLinPhaseVsSubcarr.Accuracy = AccuracyFactory.Fixed(3);
            m_YScaleDivLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YScaleDivLinPhaseVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinPhaseVsSubcarr.NanAllowed = true;

            // REFERENCE POSITION LIN PHASE
            m_YRefPositionLinPhaseVsSubcarr.Key = "YRefPositionLinPhaseVsSubcarr";
            // Same three-member position list.
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Phase and group delay both default to Center, and they are the two groups whose ref
            // ranges are symmetric about zero.
            m_YRefPositionLinPhaseVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinPhaseVsSubcarr.Value = YRefPosition.Center;

            // AUTOSCALING LIN PHASE
            m_YAutoScalingLinPhaseVsSubcarr.Key = "YAutoScalingLinPhaseVsSubcarr";
            // Coupling on by default, saved as Input.
            m_YAutoScalingLinPhaseVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinPhaseVsSubcarr.Value = true;
            m_YAutoScalingLinPhaseVsSubcarr.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL PHASE provider
            m_YRefValueLinPhaseVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinPhaseVsSubcarr);

            //Ref Value LIN Group Delay  Vs subcarrier
            m_YRefValueLinGDVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            // The group delay ref spans ±5e6 ns, which is ±5 ms, and starts at 0. With a 0.01 ns
            // knob step, crossing the full range by knob alone would take 1e9 steps.
            m_YRefValueLinGDVsSubcarr.Key = "YRefValueLinGDVsSubcarr";
            m_YRefValueLinGDVsSubcarr.MinValue = -5e6;
            m_YRefValueLinGDVsSubcarr.MaxValue = 5e6;
            m_YRefValueLinGDVsSubcarr.DefaultValue = 0;
            m_YRefValueLinGDVsSubcarr.Value = 0;
            m_YRefValueLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinGDVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YRefValueLinGDVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinGDVsSubcarr.NanAllowed = true;

            //Ref Scale/Div LIN Group Delay Vs subcarrier
            m_YScaleDivLinGDVsSubcarr.SaveRecallType = SaveRecallTypes.State;
            m_YScaleDivLinGDVsSubcarr.Key = "YScaleDivLinGDVsSubcarr";
            // Group delay scale runs from 0.01 ns to 1e6 ns per division, the widest scale range
            // in this class. Its step keys use ThreePPDStepProvider rather than the fixed knob
            // step.
            m_YScaleDivLinGDVsSubcarr.MinValue = 0.01;
            m_YScaleDivLinGDVsSubcarr.MaxValue = 1e6;
            m_YScaleDivLinGDVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinGDVsSubcarr.Value = 1;
            m_YScaleDivLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YScaleDivLinGDVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinGDVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YScaleDivLinGDVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinGDVsSubcarr.NanAllowed = true;

            // REFERENCE POSITION LIN Group Delay
            m_YRefPositionLinGDVsSubcarr.Key = "YRefPositionLinGDVsSubcarr";
            // Same three-member position list.
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Center default, like phase.
            m_YRefPositionLinGDVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinGDVsSubcarr.Value = YRefPosition.Center;

            // AUTOSCALING LIN Group Delay
            m_YAutoScalingLinGDVsSubcarr.Key = "YAutoScalingLinGDVsSubcarr";
            // Coupling on by default, saved as Input.
            m_YAutoScalingLinGDVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinGDVsSubcarr.Value = true;
            m_YAutoScalingLinGDVsSubcarr.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL Group Delay provider
            m_YRefValueLinGDVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinGDVsSubcarr);

            //Ref Value LOG AMPLITUDE Vs Time
            m_YRefValueLogAMPVsTime.SaveRecallType = SaveRecallTypes.State;
            // The time-domain amplitude ref spans -500 to 100 dB. That range is asymmetric, unlike
            // the ±100 dB of the subcarrier amplitude ref, and the ref starts at 0.
            m_YRefValueLogAMPVsTime.Key = "YRefValueLogAMPVsTime";
            m_YRefValueLogAMPVsTime.MinValue = -500;
            m_YRefValueLogAMPVsTime.MaxValue = 100;
            m_YRefValueLogAMPVsTime.DefaultValue = 0;
            m_YRefValueLogAMPVsTime.Value = 0;
            m_YRefValueLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsTime.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsTime.NanAllowed = true;

            //Ref Scale/Div LOG AMPLITUDE Vs Time
            m_YScaleDivLogAMPVsTime.SaveRecallType = SaveRecallTypes.State;
            m_YScaleDivLogAMPVsTime.Key = "YScaleDivLogAMPVsTime";
            // Scale runs from 0.1 to 40 dB per division, starting at 10, with a 0.1 knob step.
            m_YScaleDivLogAMPVsTime.MinValue = 0.1;
            m_YScaleDivLogAMPVsTime.MaxValue = 40;
            m_YScaleDivLogAMPVsTime.DefaultValue = 10;
            m_YScaleDivLogAMPVsTime.Value = 10;
            m_YScaleDivLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogAMPVsTime.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsTime.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsTime.NanAllowed = true;

            // REFERENCE POSITION LOG Amplitude Vs Time
            m_YRefPositionLogAMPVsTime.Key = "YRefPositionLogAMPVsTime";
            // Same three-member position list.
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Top default.
            m_YRefPositionLogAMPVsTime.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsTime.Value = YRefPosition.Top;

            // AUTOSCALING LOG Amplitude Vs Time
            m_YAutoScalingLogAMPVsTime.Key = "YAutoScalingLogAMPVsTime";
            // Coupling on by default, saved as Input.
            m_YAutoScalingLogAMPVsTime.DefaultValue = true;
            m_YAutoScalingLogAMPVsTime.Value = true;
            m_YAutoScalingLogAMPVsTime.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL Amplitude Vs Time provider
            m_YRefValueLogAMPVsTime.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsTime);

            //Ref Value LOG MER Vs Time
            m_YRefValueLogMERVsTime.SaveRecallType = SaveRecallTypes.State;
            // The MER-versus-time ref spans -200 to 100 dB and defaults to 60, the only non-zero
            // dB ref default here.
            m_YRefValueLogMERVsTime.Key = "YRefValueLogMERVsTime";
            m_YRefValueLogMERVsTime.MinValue = -200;
            m_YRefValueLogMERVsTime.MaxValue = 100;
            m_YRefValueLogMERVsTime.DefaultValue = 60;
            // The value is copied from DefaultValue rather than repeating the literal, so the two
            // stay equal if the default is edited.
            m_YRefValueLogMERVsTime.Value = m_YRefValueLogMERVsTime.DefaultValue;
            m_YRefValueLogMERVsTime.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogMERVsTime.FormatString = "{0:F2}dB";
            m_YRefValueLogMERVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogMERVsTime.DisplayName = "Y Ref";
            m_YRefValueLogMERVsTime.NanAllowed = true;

            //Ref Scale/Div LOG MER Vs Time
            m_YScaleDivLogMERVsTime.SaveRecallType = SaveRecallTypes.State;
            m_YScaleDivLogMERVsTime.Key = "YScaleDivLogMERVsTime";
            // Scale starts at 5 dB per division, half the 10 dB used by the other dB scales. The
            // limits are the same 0.1..40.
            m_YScaleDivLogMERVsTime.MinValue = 0.1;
            m_YScaleDivLogMERVsTime.MaxValue = 40;
            m_YScaleDivLogMERVsTime.DefaultValue = 5;
            // Assigned from DefaultValue for the same reason as the ref above.
            m_YScaleDivLogMERVsTime.Value = m_YScaleDivLogMERVsTime.DefaultValue;
            m_YScaleDivLogMERVsTime.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogMERVsTime.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogMERVsTime.FormatString = "{0:F2}dB";
            m_YScaleDivLogMERVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogMERVsTime.DisplayName = "Y Scale/Div";
            m_YScaleDivLogMERVsTime.NanAllowed = true;

            // REFERENCE POSITION LOG MER
            m_YRefPositionLogMERVsTime.Key = "YRefPositionLogMERVsTime";
            // Same three-member position list.
            m_YRefPositionLogMERVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogMERVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogMERVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Top default.
            m_YRefPositionLogMERVsTime.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogMERVsTime.Value = YRefPosition.Top;

            // AUTOSCALING LOG MER
            m_YAutoScalingLogMERVsTime.Key = "YAutoScalingLogMERVsTime";
            // This is the only one of the eight coupling flags that defaults to false, so this
            // trace starts on manual scaling.
            m_YAutoScalingLogMERVsTime.DefaultValue = false;
            // Value follows DefaultValue, so both start false.
            m_YAutoScalingLogMERVsTime.Value = m_YAutoScalingLogMERVsTime.DefaultValue;
            m_YAutoScalingLogMERVsTime.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL MER provider
            m_YRefValueLogMERVsTime.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogMERVsTime);

            //Scale for Log Spectrum
            m_YRefValueLogSpectrum.SaveRecallType = SaveRecallTypes.State;
            // The spectrum ref spans -150 to 50 and starts at -50. It is a DoubleParameter whose
            // dBm unit comes from FormattedValueSuffix, not from the format string.
            m_YRefValueLogSpectrum.Key = "YRefValueLogSpectrum";
            m_YRefValueLogSpectrum.MinValue = -150;
            m_YRefValueLogSpectrum.MaxValue = 50;
            m_YRefValueLogSpectrum.DefaultValue = -50;
            m_YRefValueLogSpectrum.Value = -50;
            m_YRefValueLogSpectrum.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogSpectrum.FormatString = "{0:F2}";
            m_YRefValueLogSpectrum.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogSpectrum.FormattedValueSuffix = "dBm";
            m_YRefValueLogSpectrum.DisplayName = "Y Ref";
            m_YRefValueLogSpectrum.NanAllowed = true;

            //Scale for Log Spectrum
            m_YScaleDivLogSpectrum.SaveRecallType = SaveRecallTypes.State;
            m_YScaleDivLogSpectrum.Key = "YScaleDivLogSpectrum";
            // Scale runs from 0.1 to 40 per division and starts at 10. It also carries a dBm
            // suffix, with the same 0.1 knob step as the other 0.1-minimum scales.
            m_YScaleDivLogSpectrum.MinValue = 0.1;
            m_YScaleDivLogSpectrum.MaxValue = 40;
            m_YScaleDivLogSpectrum.DefaultValue = 10;
            m_YScaleDivLogSpectrum.Value = m_YScaleDivLogSpectrum.DefaultValue;
            m_YScaleDivLogSpectrum.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogSpectrum.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogSpectrum.FormatString = "{0:F2}";
            m_YScaleDivLogSpectrum.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogSpectrum.FormattedValueSuffix = "dBm";
            m_YScaleDivLogSpectrum.DisplayName = "Y Scale/Div";
            m_YScaleDivLogSpectrum.NanAllowed = true;

            // REFERENCE POSITION Log
            m_YRefPositionLogSpectrum.Key = "YRefPositionLogSpectrum";
            // Same three-member position list.
            m_YRefPositionLogSpectrum.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogSpectrum.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogSpectrum.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Top default.
            m_YRefPositionLogSpectrum.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogSpectrum.Value = YRefPosition.Top;

            // AUTOSCALING 
            m_YAutoScalingLogSpectrum.Key = "YAutoScalingLogSpectrum";
            // Coupling on by default, saved as Input.
            m_YAutoScalingLogSpectrum.DefaultValue = true;
            m_YAutoScalingLogSpectrum.Value = true;
            m_YAutoScalingLogSpectrum.SaveRecallType = SaveRecallTypes.Input;

            // Y REF MANUAL Log Spectrum provider
            m_YRefValueLogSpectrum.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogSpectrum);

            // The default is assigned before the key is set. No limits, format, display name or
            // SaveRecallType are set here.
            m_yScalePerDivisionMag.DefaultValue = 5.0;
            m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key = "YScalePerDivisionMag";

            // A new AmplitudeParameter replaces the instance from the field initializer, so the
            // key, DBV internal unit and 100.0e-3 default below are applied to this new object.
            m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
            m_yScalePerDivisionIQ.InternalUnit = AntennaAmplitudeUnit.DBV;
            m_yScalePerDivisionIQ.DefaultValue = 100.0e-3;
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;

        }

        /// <summary>
        /// Each call binds one parameter object to a SCPI path, grouped by view and window.
        /// Bracketed nodes such as [:SCALe] and [:MER] are optional in SCPI syntax, so a path may
        /// be sent with or without them.
        /// </summary>
        private void SetScpis()
        {
            // The scale type and the linear EVM ref and scale live in VIEW2 WINDow1. The EVM paths
            // require an :EVM node, while the MER paths use the optional [:MER] node, so a RLEVel
            // or PDIVision path with neither node resolves to the MER parameter.
            SetScpiCommand(m_YScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:TYPE");
            SetScpiCommand(m_YRefValueLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:RLEVel");
            SetScpiCommand(m_YScaleDivLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:PDIVision");
                       
            SetScpiCommand(m_YRefValueLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:RLEVel");
            SetScpiCommand(m_YScaleDivLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:PDIVision");
            // The window-1 RPOSition and COUPle paths carry no EVM or MER node. They are bound to
            // the MER-versus-subcarrier position and autoscale parameters.
            SetScpiCommand(m_YRefPositionLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");
           
            // The spectrum window is VIEW2 WINDow2, with the same four leaf commands RLEVel,
            // PDIVision, RPOSition and COUPle.
            SetScpiCommand(m_YRefValueLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle");

            //New Amplitude Scaling SCPI's
            SetScpiCommand(m_YRefValueLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            // VIEW3 holds three windows: amplitude in WINDow1, phase in WINDow2 and group delay in
            // WINDow3. Each uses the same four leaf commands.
            SetScpiCommand(m_YScaleDivLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_YRefValueLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");

            // Group delay paths for VIEW3 WINDow3.
            SetScpiCommand(m_YRefValueLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");

            // The time-domain amplitude paths are in VIEW4 WINDow1.
            SetScpiCommand(m_YRefValueLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");
           
            // The MER-versus-time paths are in VIEW5 WINDow1. This is the last group bound, and
            // its coupling starts off.
            SetScpiCommand(m_YRefValueLogMERVsTime, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogMERVsTime, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogMERVsTime, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogMERVsTime, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle");
         
        }
        #endregion
    }
}

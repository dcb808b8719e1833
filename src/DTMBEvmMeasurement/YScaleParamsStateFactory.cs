/*
 * Builds and holds the Y-axis scale settings for the plots of a DTMB EVM measurement as framework
 * parameter objects, then registers each one under a SCPI command path. The constructor runs two
 * steps in a fixed order: InitializeDataObjects sets keys, ranges, defaults, formatting and step
 * behaviour, and SetScpis binds the configured objects to SCPI paths. The trace groups follow the
 * same pattern: a reference value, a scale-per-division value, a reference position and an
 * auto-scale flag. Each reference value gets a step provider built from its own scale/div object,
 * so the two objects in a pair are linked from construction on.
 */
using System.Linq;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Vsa;
using BriroDor.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Physics;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]   // suppresses VS designer from opening this file
    public class YScaleParamsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Dictionary passed to the constructor and kept for the object's lifetime.
        /// </summary>
        IDataDictionary m_Data;
        //View2 MER Data
        IEnumParameter m_YScaleType = new EnumParameter<ScaleType>();
        /// <summary>
        /// The EVM pair is a plain DoubleParameter in percent, while the MER pair uses
        /// RelativeAmplitudeParameter with dB set in the format string.
        /// </summary>
        IDoubleParameter m_YRefValueLinEVMVsSubcarr = new DoubleParameter();
        IDoubleParameter m_YScaleDivLinEVMVsSubcarr = new DoubleParameter();
        IRelativeAmplitudeParameter m_YRefValueLogMERVsSubcarr = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivLogMERVsSubcarr = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogMERVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogMERVsSubcarr = new BooleanParameter();
        /// <summary>
        /// The six ...AutoScalingOnceFlag fields get only a key, with false as both default and
        /// value; SetScpis registers no command for them.
        /// </summary>
        IBooleanParameter m_MERAutoScalingOnceFlag = new BooleanParameter();

        //View2 Spectrum Data
        IDoubleParameter m_YRefValueLogSpectrum = new DoubleParameter();
        /// <summary>
        /// Range, step and formatting for this field are set in InitializeDataObjects, like every
        /// field in this block.
        /// </summary>
        IDoubleParameter m_YScaleDivLogSpectrum = new DoubleParameter();
        IEnumParameter m_YRefPositionLogSpectrum = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogSpectrum = new BooleanParameter();
        IBooleanParameter m_SpectrumAutoScalingOnceFlag = new BooleanParameter();

        //View3 AMP Data
        IRelativeAmplitudeParameter m_YRefValueLogAMPVsSubcarr = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivLogAMPVsSubcarr = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogAMPVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogAMPVsSubcarr = new BooleanParameter();
        IBooleanParameter m_AmpCarrAutoScalingOnceFlag = new BooleanParameter();

        //View3 Phase Data
        IDoubleParameter m_YRefValueLinPhaseVsSubcarr = new DoubleParameter();
        IDoubleParameter m_YScaleDivLinPhaseVsSubcarr = new DoubleParameter();
        IEnumParameter m_YRefPositionLinPhaseVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLinPhaseVsSubcarr = new BooleanParameter();
        IBooleanParameter m_PhaseCarrAutoScalingOnceFlag = new BooleanParameter();

        //View3 Group Delay Data
        IDoubleParameter m_YRefValueLinGDVsSubcarr = new DoubleParameter();
        IDoubleParameter m_YScaleDivLinGDVsSubcarr = new DoubleParameter();
        IEnumParameter m_YRefPositionLinGDVsSubcarr = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLinGDVsSubcarr = new BooleanParameter();
        IBooleanParameter m_GDCarrAutoScalingOnceFlag = new BooleanParameter();

        //View4 AMP Data
        IRelativeAmplitudeParameter m_YRefValueLogAMPVsTime = new RelativeAmplitudeParameter();
        IRelativeAmplitudeParameter m_YScaleDivLogAMPVsTime = new RelativeAmplitudeParameter();
        IEnumParameter m_YRefPositionLogAMPVsTime = new EnumParameter<YRefPosition>();
        IBooleanParameter m_YAutoScalingLogAMPVsTime = new BooleanParameter();
        IBooleanParameter m_AmpTimeAutoScalingOnceFlag = new BooleanParameter();
        /// <summary>
        /// Protected, so derived classes can read and replace these two; unlike the fields above,
        /// they get no range, format or SCPI path in this file.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScalePerDivisionMag = new RelativeAmplitudeParameter();
        /// <summary>
        /// This initializer instance is replaced by a new AmplitudeParameter in
        /// InitializeDataObjects before any property is set.
        /// </summary>
        protected IAmplitudeParameter m_yScalePerDivisionIQ = new AmplitudeParameter();

        /// <summary>
        /// The base class receives the class name as a fixed string; the dictionary is stored
        /// before the parameters are set up.
        /// </summary>
        public YScaleParamsStateFactory(IDataDictionary dic)
            : base("YScaleParamsStateFactory")
        {
            m_Data = dic;
            // Must run before SetScpis so that keys, ranges and enum members are in place before
            // any parameter is registered under a command path.
            InitializeDataObjects();
            SetScpis();
        }

        /// <summary>
        /// Sets up every parameter field in place; nothing is returned. Groups follow the order of
        /// the field declarations, and within each group the scale/div object is configured before
        /// the reference value's StepProvider is built from it.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Key, DefaultValue and Value are the only properties set on these flags; each starts
            // false.
            m_MERAutoScalingOnceFlag.Key = "MERAutoScaleOnceFlag";
            m_MERAutoScalingOnceFlag.DefaultValue = false;
            m_MERAutoScalingOnceFlag.Value = false;

            m_SpectrumAutoScalingOnceFlag.Key = "SpectrumAutoScaleOnceFlag";
            m_SpectrumAutoScalingOnceFlag.DefaultValue = false;
            m_SpectrumAutoScalingOnceFlag.Value = false;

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

            //View2 MER Data
            m_YScaleType.Key = "YScaleType";
            // Member order gives MER index 0 and EVM index 1; the third argument uses the same
            // casing as the other menu tokens in this file.
            m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.MER, ScaleType.MER.ToString(), "MER", 0, true, true));
            m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.EVM, ScaleType.EVM.ToString(), "EVM", 1, true, true));
            // Default and current value are both set, so a fresh instance starts on MER and a
            // reset to default also lands on MER.
            m_YScaleType.DefaultValue = ScaleType.MER;
            m_YScaleType.Value = ScaleType.MER;

            // Numeric parameters set SaveRecallType to 0, while the auto-scale booleans below use
            // SaveRecallSettingType.MeasurementFile explicitly.
            m_YRefValueLinEVMVsSubcarr.SaveRecallType = 0;
            m_YRefValueLinEVMVsSubcarr.Key = "YRefValueLinEVMVsSubcarr";
            // EVM reference is limited to 0–500 percent, so no negative reference can be entered
            // for this linear trace.
            m_YRefValueLinEVMVsSubcarr.MinValue = 0;
            m_YRefValueLinEVMVsSubcarr.MaxValue = 500;
            m_YRefValueLinEVMVsSubcarr.DefaultValue = 0;
            m_YRefValueLinEVMVsSubcarr.Value = 0;
            // The knob step of .01 matches the two decimals shown by F2 and Fixed(2), so each knob
            // click changes the displayed digits by exactly one unit in the last place.
            m_YRefValueLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            // With .NET composite formatting, a value of 3.5 gives "3.50"; the unit is kept out of
            // the format string and set as the separate suffix "%" on the next lines.
            m_YRefValueLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinEVMVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YRefValueLinEVMVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinEVMVsSubcarr.NanAllowed = true;

            m_YScaleDivLinEVMVsSubcarr.SaveRecallType = 0;
            m_YScaleDivLinEVMVsSubcarr.Key = "YScaleDivLinEVMVsSubcarr";
            // Scale per division is limited to .01–50 percent and starts at 1, so a zero or
            // negative scale can never be set.
            m_YScaleDivLinEVMVsSubcarr.MinValue = .01;
            m_YScaleDivLinEVMVsSubcarr.MaxValue = 50;
            m_YScaleDivLinEVMVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinEVMVsSubcarr.Value = 1;
            m_YScaleDivLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            // Up/down steps come from ThreePPDStepProvider, while knob steps stay at the constant
            // .01 set just above.
            m_YScaleDivLinEVMVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinEVMVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YScaleDivLinEVMVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinEVMVsSubcarr.NanAllowed = true;

            // The reference value's step provider receives the same scale/div instance held in the
            // field, so it has to be created after that instance exists and is configured.
            m_YRefValueLinEVMVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinEVMVsSubcarr);

            m_YRefValueLogMERVsSubcarr.SaveRecallType = 0;
            m_YRefValueLogMERVsSubcarr.Key = "YRefValueLogMERVsSubcarr";
            // MER reference covers -500 to 500 dB, symmetric around the default of 0.
            m_YRefValueLogMERVsSubcarr.MinValue = -500;
            m_YRefValueLogMERVsSubcarr.MaxValue = 500;
            m_YRefValueLogMERVsSubcarr.DefaultValue = 0;
            m_YRefValueLogMERVsSubcarr.Value = 0;
            m_YRefValueLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            // Here the unit is part of the format string, so 10 shows as "10.00dB" with no suffix
            // property needed.
            m_YRefValueLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogMERVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogMERVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogMERVsSubcarr.NanAllowed = true;

            m_YScaleDivLogMERVsSubcarr.SaveRecallType = 0;
            m_YScaleDivLogMERVsSubcarr.Key = "YScaleDivLogMERVsSubcarr";
            // MER scale is .1–40 dB per division with default and value 10; the knob step is .1
            // here, even though two decimals are shown.
            m_YScaleDivLogMERVsSubcarr.MinValue = .1;
            m_YScaleDivLogMERVsSubcarr.MaxValue = 40;
            m_YScaleDivLogMERVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogMERVsSubcarr.Value = 10;
            m_YScaleDivLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(.1);
            m_YScaleDivLogMERVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogMERVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogMERVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogMERVsSubcarr.NanAllowed = true;

            m_YRefPositionLogMERVsSubcarr.Key = "YRefPositionLogMERVsSubcarr";
            // All four reference-position enums use the same three members, Top=0, Center=1 and
            // Bottom=2, with SCPI-cased tokens such as "CENTer".
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Log traces start with the reference at the top; with Y Ref 0 dB and 10 dB/div, each
            // grid division below the top line is 10 dB lower.
            m_YRefPositionLogMERVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogMERVsSubcarr.Value = YRefPosition.Top;

            m_YAutoScalingLogMERVsSubcarr.Key = "YAutoScalingLogMERVsSubcarr";
            m_YAutoScalingLogMERVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogMERVsSubcarr.Value = true;
            // Auto-scale flags are marked with the MeasurementFile save/recall type and start
            // true, so scaling begins coupled.
            m_YAutoScalingLogMERVsSubcarr.SaveRecallType = SaveRecallSettingType.MeasurementFile;

            // Links the MER reference value to the MER scale/div object, in the same way as the
            // EVM pair above.
            m_YRefValueLogMERVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogMERVsSubcarr);


            //View2 Spectrum Data
            m_YRefValueLogSpectrum.SaveRecallType = 0;
            m_YRefValueLogSpectrum.Key = "YRefValueLogSpectrum";
            // Spectrum reference is limited to -150 to 10 and shown with a "dBm" suffix; it is a
            // DoubleParameter, unlike the RelativeAmplitudeParameter used for MER.
            m_YRefValueLogSpectrum.MinValue = -150;
            m_YRefValueLogSpectrum.MaxValue = 10;
            m_YRefValueLogSpectrum.DefaultValue = 0;
            m_YRefValueLogSpectrum.Value = 0;
            m_YRefValueLogSpectrum.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValueLogSpectrum.FormatString = "{0:F2}";
            m_YRefValueLogSpectrum.FormattedValueSuffix = "dBm";
            m_YRefValueLogSpectrum.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogSpectrum.DisplayName = "Y Ref";
            m_YRefValueLogSpectrum.NanAllowed = true;

            m_YScaleDivLogSpectrum.SaveRecallType = 0;
            m_YScaleDivLogSpectrum.Key = "YScaleDivLogSpectrum";
            // Spectrum scale per division runs from .01 to 40 with default 10.
            m_YScaleDivLogSpectrum.MinValue = .01;
            m_YScaleDivLogSpectrum.MaxValue = 40;
            m_YScaleDivLogSpectrum.DefaultValue = 10;
            m_YScaleDivLogSpectrum.Value = 10;
            m_YScaleDivLogSpectrum.RpgProvider = new ConstantStepProvider(.1);
            m_YScaleDivLogSpectrum.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogSpectrum.FormatString = "{0:F2}";
            // The scale/div shows the same "dBm" suffix as the reference value.
            m_YScaleDivLogSpectrum.FormattedValueSuffix = "dBm";
            m_YScaleDivLogSpectrum.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogSpectrum.DisplayName = "Y Scale/Div";
            m_YScaleDivLogSpectrum.NanAllowed = true;

            m_YRefPositionLogSpectrum.Key = "YRefPositionLogSpectrum";
            m_YRefPositionLogSpectrum.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogSpectrum.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogSpectrum.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogSpectrum.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogSpectrum.Value = YRefPosition.Top;

            m_YAutoScalingLogSpectrum.Key = "YAutoScalingLogSpectrum";
            m_YAutoScalingLogSpectrum.DefaultValue = true;
            m_YAutoScalingLogSpectrum.Value = true;
            m_YAutoScalingLogSpectrum.SaveRecallType = SaveRecallSettingType.MeasurementFile;

            // Binds the spectrum reference's step provider to the spectrum scale/div instance.
            m_YRefValueLogSpectrum.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogSpectrum);

            //View3 AMP Data

            m_YRefValueLogAMPVsSubcarr.SaveRecallType = 0;
            m_YRefValueLogAMPVsSubcarr.Key = "YRefValueLogAMPVsSubcarr";
            // The amplitude-versus-subcarrier reference is limited to ±100 dB.
            m_YRefValueLogAMPVsSubcarr.MinValue = -100;
            m_YRefValueLogAMPVsSubcarr.MaxValue = 100;
            m_YRefValueLogAMPVsSubcarr.DefaultValue = 0;
            m_YRefValueLogAMPVsSubcarr.Value = 0;
            m_YRefValueLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValueLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsSubcarr.NanAllowed = true;

            m_YScaleDivLogAMPVsSubcarr.SaveRecallType = 0;
            m_YScaleDivLogAMPVsSubcarr.Key = "YScaleDivLogAMPVsSubcarr";
            m_YScaleDivLogAMPVsSubcarr.MinValue = .1;
            m_YScaleDivLogAMPVsSubcarr.MaxValue = 40;
            // Default and current value are set on separate lines; a reset to default applies
            // DefaultValue, not the value set on the next line.
            m_YScaleDivLogAMPVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogAMPVsSubcarr.Value = 1;
            m_YScaleDivLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(.1);
            m_YScaleDivLogAMPVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsSubcarr.NanAllowed = true;

            m_YRefPositionLogAMPVsSubcarr.Key = "YRefPositionLogAMPVsSubcarr";
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogAMPVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsSubcarr.Value = YRefPosition.Top;

            m_YAutoScalingLogAMPVsSubcarr.Key = "YAutoScalingLogAMPVsSubcarr";
            m_YAutoScalingLogAMPVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogAMPVsSubcarr.Value = true;
            m_YAutoScalingLogAMPVsSubcarr.SaveRecallType = SaveRecallSettingType.MeasurementFile;

            // Pairs the View3 amplitude reference with its own scale/div instance, not with the
            // View4 amplitude pair.
            m_YRefValueLogAMPVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsSubcarr);

            //View3 Phase Data
            m_YRefValueLinPhaseVsSubcarr.SaveRecallType = 0;
            m_YRefValueLinPhaseVsSubcarr.Key = "YRefValueLinPhaseVsSubcarr";
            // Phase reference spans -180 to 180 degrees, one full turn centred on 0.
            m_YRefValueLinPhaseVsSubcarr.MinValue = -180;
            m_YRefValueLinPhaseVsSubcarr.MaxValue = 180;
            m_YRefValueLinPhaseVsSubcarr.DefaultValue = 0;
            m_YRefValueLinPhaseVsSubcarr.Value = 0;
            m_YRefValueLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValueLinPhaseVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinPhaseVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YRefValueLinPhaseVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinPhaseVsSubcarr.NanAllowed = true;

            m_YScaleDivLinPhaseVsSubcarr.SaveRecallType = 0;
            m_YScaleDivLinPhaseVsSubcarr.Key = "YScaleDivLinPhaseVsSubcarr";
            // Phase scale goes down to .001 degree per division, so the knob step, format and
            // accuracy all move to three decimals on the lines below.
            m_YScaleDivLinPhaseVsSubcarr.MinValue = .001;
            m_YScaleDivLinPhaseVsSubcarr.MaxValue = 50;
            m_YScaleDivLinPhaseVsSubcarr.DefaultValue = 36;
            m_YScaleDivLinPhaseVsSubcarr.Value = 1;
            m_YScaleDivLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(.001);
            m_YScaleDivLinPhaseVsSubcarr.StepProvider = new ThreePPDStepProvider();
            // F3 with Fixed(3) shows 1 as "1.000" followed by the "°" suffix.
            m_YScaleDivLinPhaseVsSubcarr.FormatString = "{0:F3}";
            m_YScaleDivLinPhaseVsSubcarr.Accuracy = AccuracyFactory.Fixed(3);
            m_YScaleDivLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YScaleDivLinPhaseVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinPhaseVsSubcarr.NanAllowed = true;

            m_YRefPositionLinPhaseVsSubcarr.Key = "YRefPositionLinPhaseVsSubcarr";
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Phase starts with the reference at Center instead of Top; with reference 0 this
            // places zero degrees mid-grid, so both positive and negative values are shown.
            m_YRefPositionLinPhaseVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinPhaseVsSubcarr.Value = YRefPosition.Center;

            m_YAutoScalingLinPhaseVsSubcarr.Key = "YAutoScalingLinPhaseVsSubcarr";
            m_YAutoScalingLinPhaseVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinPhaseVsSubcarr.Value = true;
            m_YAutoScalingLinPhaseVsSubcarr.SaveRecallType = SaveRecallSettingType.MeasurementFile;

            m_YRefValueLinPhaseVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinPhaseVsSubcarr);

            //View3 Group Delay Data
            m_YRefValueLinGDVsSubcarr.SaveRecallType = 0;
            m_YRefValueLinGDVsSubcarr.Key = "YRefValueLinGDVsSubcarr";
            // Group-delay reference spans ±5,000,000 ns, the widest range in the file, shown with
            // two decimals in ns.
            m_YRefValueLinGDVsSubcarr.MinValue = -5000000;
            m_YRefValueLinGDVsSubcarr.MaxValue = 5000000;
            m_YRefValueLinGDVsSubcarr.DefaultValue = 0;
            m_YRefValueLinGDVsSubcarr.Value = 0;
            m_YRefValueLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValueLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinGDVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YRefValueLinGDVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinGDVsSubcarr.NanAllowed = true;

            m_YScaleDivLinGDVsSubcarr.SaveRecallType = 0;
            m_YScaleDivLinGDVsSubcarr.Key = "YScaleDivLinGDVsSubcarr";
            m_YScaleDivLinGDVsSubcarr.MinValue = .01;
            // Scale per division ranges from .01 ns up to 1,000,000 ns.
            m_YScaleDivLinGDVsSubcarr.MaxValue = 1000000;
            m_YScaleDivLinGDVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinGDVsSubcarr.Value = 1;
            m_YScaleDivLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(.01);
            m_YScaleDivLinGDVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinGDVsSubcarr.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YScaleDivLinGDVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinGDVsSubcarr.NanAllowed = true;

            m_YRefPositionLinGDVsSubcarr.Key = "YRefPositionLinGDVsSubcarr";
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            // Group delay also defaults to the Center reference position, like phase.
            m_YRefPositionLinGDVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinGDVsSubcarr.Value = YRefPosition.Center;

            m_YAutoScalingLinGDVsSubcarr.Key = "YAutoScalingLinGDVsSubcarr";
            m_YAutoScalingLinGDVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinGDVsSubcarr.Value = true;
            m_YAutoScalingLinGDVsSubcarr.SaveRecallType = SaveRecallSettingType.MeasurementFile;

            m_YRefValueLinGDVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinGDVsSubcarr);

            //View4 AMP Data
            m_YRefValueLogAMPVsTime.SaveRecallType = 0;
            m_YRefValueLogAMPVsTime.Key = "YRefValueLogAMPVsTime";
            // The View4 amplitude-versus-time reference is asymmetric, from -500 to 100 dB, unlike
            // the ±100 dB range of the View3 amplitude pair.
            m_YRefValueLogAMPVsTime.MinValue = -500;
            m_YRefValueLogAMPVsTime.MaxValue = 100;
            m_YRefValueLogAMPVsTime.DefaultValue = 0;
            m_YRefValueLogAMPVsTime.Value = 0;
            m_YRefValueLogAMPVsTime.RpgProvider = new ConstantStepProvider(.01);
            m_YRefValueLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsTime.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsTime.NanAllowed = true;

            m_YScaleDivLogAMPVsTime.SaveRecallType = 0;
            m_YScaleDivLogAMPVsTime.Key = "YScaleDivLogAMPVsTime";
            m_YScaleDivLogAMPVsTime.MinValue = .1;
            m_YScaleDivLogAMPVsTime.MaxValue = 40;
            m_YScaleDivLogAMPVsTime.DefaultValue = 10;
            m_YScaleDivLogAMPVsTime.Value = 10;
            m_YScaleDivLogAMPVsTime.RpgProvider = new ConstantStepProvider(.1);
            m_YScaleDivLogAMPVsTime.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsTime.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsTime.NanAllowed = true;

            m_YRefPositionLogAMPVsTime.Key = "YRefPositionLogAMPVsTime";
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2, true, true));
            m_YRefPositionLogAMPVsTime.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsTime.Value = YRefPosition.Top;

            m_YAutoScalingLogAMPVsTime.Key = "YAutoScalingLogAMPVsTime";
            m_YAutoScalingLogAMPVsTime.DefaultValue = true;
            m_YAutoScalingLogAMPVsTime.Value = true;
            m_YAutoScalingLogAMPVsTime.SaveRecallType = SaveRecallSettingType.MeasurementFile;

            // Binds the last reference/scale pair; after this line every reference value in the
            // file has a step provider tied to its own scale/div object.
            m_YRefValueLogAMPVsTime.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsTime);

            // Value is copied from DefaultValue rather than written as a literal, so the two
            // always start equal here (5).
            m_yScalePerDivisionMag.DefaultValue = 5;
            m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key = "YScalePerDivisionMag";

            m_yScalePerDivisionIQ = new AmplitudeParameter();
            m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
            // The IQ scale is stored internally in volts, with a default of 0.1.
            m_yScalePerDivisionIQ.InternalUnit = AntennaAmplitudeUnit.Volts;
            m_yScalePerDivisionIQ.DefaultValue = 0.1;
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;
        }
        /// <summary>
        /// Registers command paths for every parameter group above; parameters not listed here,
        /// namely the once-flags and the two protected scale fields, get no path. In SCPI notation,
        /// bracketed nodes are optional and uppercase letters mark the short form.
        /// </summary>
        private void SetScpis()
        {
            //View2 MER Data
            SetScpiCommand(m_YScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:TYPE");
            // The EVM pair needs the explicit :EVM node, while the MER pair below uses an optional
            // [:MER] node, so a path that omits that node reaches the MER parameters.
            SetScpiCommand(m_YRefValueLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:RLEVel");
            SetScpiCommand(m_YScaleDivLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:PDIVision");
            SetScpiCommand(m_YRefValueLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:RLEVel");
            SetScpiCommand(m_YScaleDivLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:PDIVision");
            // Window 1 has a single RPOSition and COUPle path, and both are bound to the MER-side
            // position and auto-scale objects.
            SetScpiCommand(m_YRefPositionLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");

            //View2 Spectrum Data
            SetScpiCommand(m_YRefValueLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            // View2 window 2 holds the spectrum group; its paths have no EVM or MER node.
            SetScpiCommand(m_YScaleDivLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:Y[:SCALe]:COUPle");

            //View3 AMP Data
            SetScpiCommand(m_YRefValueLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            // View3 window 1 carries the amplitude-versus-subcarrier group under its primary VIEW3
            // paths.
            SetScpiCommand(m_YScaleDivLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");

            // The same four amplitude objects are also registered under VIEW5 paths as aliases, so
            // both path sets refer to one set of parameter instances, and a change through either
            // one shows on the other.
            SetScpiCommandAlias(m_YRefValueLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommandAlias(m_YScaleDivLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommandAlias(m_YRefPositionLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommandAlias(m_YAutoScalingLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle");

            //View3 Phase Data
            SetScpiCommand(m_YRefValueLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            // View3 window 2 binds the phase group.
            SetScpiCommand(m_YScaleDivLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");

            //View3 Group Delay Data
            SetScpiCommand(m_YRefValueLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            // View3 window 3 binds the group-delay group.
            SetScpiCommand(m_YScaleDivLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");

            //View4 AMP Data
            SetScpiCommand(m_YRefValueLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            // View4 window 1 binds the amplitude-versus-time group, with no alias path.
            SetScpiCommand(m_YScaleDivLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            // This is the last registration; the View4 auto-scale flag completes the four paths
            // for that window.
            SetScpiCommand(m_YAutoScalingLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");
        }
    }
}

/*
 * Defines and configures the Y-axis scale settings for the EVM measurement's graph views and ties
 * each one to a SCPI command path. Every parameter object is created by a field initializer. The
 * constructor then runs two passes in a fixed order. InitializeDataObjects sets each object's key,
 * range, defaults, display format and step behaviour, and links each reference-level parameter to
 * the scale-per-division parameter of the same trace. SetScpis then attaches a command under the
 * ":DISPlay:EVMTtwo" subtree to each parameter, grouped by view and window. The last two
 * parameters (magnitude and IQ scale per division) get defaults here but no command.
 */
using System;
using System.Windows.Forms;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// An empty DesignerCategory tells Visual Studio to open this class in the code editor rather
    /// than a designer surface.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class YScaleParamsStateFactory : StateFactoryBase
    {
        InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// Field initializers run before any constructor code in C#, so every parameter object
        /// already exists when InitializeDataObjects runs. That method only sets properties on
        /// them, and it replaces only the IQ object. Configuration comes before SCPI binding, so
        /// each parameter already has its key, range and defaults when SetScpiCommand receives it.
        /// </summary>
        public YScaleParamsStateFactory(InstInterfaces.IDataDictionary dic)
            : base("YScaleParamsStateFactory")
        {
            m_data = dic;
            InitializeDataObjects();
            SetScpis();
        }

        /// <summary>
        /// Sets up each trace in the same sequence: reference value, scale per division, reference
        /// position, autoscale flag. Last, it gives the reference value a ScaleDivStepProvider
        /// built from that trace's scale/div object. That step comes after the scale/div block, so
        /// the provider is handed an object that is already configured.
        /// </summary>
        private void InitializeDataObjects()
        {
            // y scale group

            m_YScaleType.Key = "YScaleType";
            // The selector offers two choices, MER and EVM, and both are built the same way. The
            // enum value, its ToString name, a mnemonic string and its integer cast are passed
            // together, so renaming or renumbering the ScaleType enum changes what is stored here.
            m_YScaleType.Members.Add(new Keysight.SA.Data.EnumMemberInfo(ScaleType.MER, ScaleType.MER.ToString(), "MER", (int)ScaleType.MER, true, true));
            m_YScaleType.Members.Add(new Keysight.SA.Data.EnumMemberInfo(ScaleType.EVM, ScaleType.EVM.ToString(), "EVM", (int)ScaleType.EVM, true, true));
            // Default and current value are both MER, so the MER-scaled settings below are the
            // ones in effect at start-up.
            m_YScaleType.DefaultValue = ScaleType.MER;
            m_YScaleType.Value = ScaleType.MER;

            // Linear EVM reference level per subcarrier, shown as a percentage.
            m_YRefValueLinEVMVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YRefValueLinEVMVsSubcarr.Key = "YRefValueLinEVMVsSubcarr";
            // The range is 0 to 500 with no negative side, unlike the dB references below, which
            // go down to -500 or -200.
            m_YRefValueLinEVMVsSubcarr.MinValue = 0;
            m_YRefValueLinEVMVsSubcarr.MaxValue = 500;
            m_YRefValueLinEVMVsSubcarr.DefaultValue = 0;
            m_YRefValueLinEVMVsSubcarr.Value = 0;
            // The knob moves in fixed 0.01 steps. The step keys get a ScaleDivStepProvider later,
            // once the scale/div parameter exists.
            m_YRefValueLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // F2 plus the "%" suffix displays a value of 1 as "1.00%". Accuracy Fixed(2) keeps the
            // held precision in line with the two decimals shown.
            m_YRefValueLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinEVMVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YRefValueLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YRefValueLinEVMVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinEVMVsSubcarr.NanAllowed = true;

            // Percent per division for the linear EVM trace. Default and current value are both 1,
            // so the display starts at 1.00% per division.
            m_YScaleDivLinEVMVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YScaleDivLinEVMVsSubcarr.Key = "YScaleDivLinEVMVsSubcarr";
            // The minimum is 0.01 rather than 0, so a non-NaN division size can never be zero or
            // negative. The upper limit is 50 %/div.
            m_YScaleDivLinEVMVsSubcarr.MinValue = 0.01;
            m_YScaleDivLinEVMVsSubcarr.MaxValue = 50;
            m_YScaleDivLinEVMVsSubcarr.DefaultValue = 1;
            m_YScaleDivLinEVMVsSubcarr.Value = 1;
            m_YScaleDivLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // Two step sources are in use. The knob changes the value by a constant 0.01, while
            // the step keys use ThreePPDStepProvider.
            m_YScaleDivLinEVMVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinEVMVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinEVMVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YScaleDivLinEVMVsSubcarr.FormattedValueSuffix = "%";
            m_YScaleDivLinEVMVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinEVMVsSubcarr.NanAllowed = true;

            // add the reference to the right parameter
            m_YRefValueLinEVMVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinEVMVsSubcarr);

            // MER reference per subcarrier, in dB. Its range is symmetric, from -500 to 500,
            // because MER levels can sit on either side of zero.
            m_YRefValueLogMERVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YRefValueLogMERVsSubcarr.Key = "YRefValueLogMERVsSubcarr";
            m_YRefValueLogMERVsSubcarr.MinValue = -500;
            m_YRefValueLogMERVsSubcarr.MaxValue = 500;
            m_YRefValueLogMERVsSubcarr.DefaultValue = 0;
            m_YRefValueLogMERVsSubcarr.Value = 0;
            m_YRefValueLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            // Here the unit is part of the format string rather than a FormattedValueSuffix, so
            // -3.5 displays as "-3.50dB".
            m_YRefValueLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogMERVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YRefValueLogMERVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogMERVsSubcarr.NanAllowed = true;

            // MER dB per division: 0.1 to 40, with 10 as both default and start value. This knob
            // uses a coarser 0.1 step than the 0.01 used for the references.
            m_YScaleDivLogMERVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YScaleDivLogMERVsSubcarr.Key = "YScaleDivLogMERVsSubcarr";
            m_YScaleDivLogMERVsSubcarr.MinValue = 0.1;
            m_YScaleDivLogMERVsSubcarr.MaxValue = 40;
            m_YScaleDivLogMERVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogMERVsSubcarr.Value = 10;
            m_YScaleDivLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogMERVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogMERVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogMERVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YScaleDivLogMERVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogMERVsSubcarr.NanAllowed = true;

            // The three reference-position choices (Top, Center, Bottom) are built the same way
            // for each logarithmic and linear trace below. MER defaults to Top.
            m_YRefPositionLogMERVsSubcarr.Key = "YRefPositionLogMERVsSubcarr";
            m_YRefPositionLogMERVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", (int)YRefPosition.Top, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", (int)YRefPosition.Center, true, true));
            m_YRefPositionLogMERVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", (int)YRefPosition.Bottom, true, true));
            m_YRefPositionLogMERVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogMERVsSubcarr.Value = YRefPosition.Top;

            // Autoscale starts on for this trace. Booleans use SaveRecallYscale, while the numeric
            // settings use DefinedBySetting; the enum parameters leave SaveRecallType unset.
            m_YAutoScalingLogMERVsSubcarr.Key = "YAutoScalingLogMERVsSubcarr";
            m_YAutoScalingLogMERVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogMERVsSubcarr.Value = true;
            m_YAutoScalingLogMERVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallYscale;

            // add the reference to the right parameter
            m_YRefValueLogMERVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogMERVsSubcarr);

            // Amplitude per subcarrier in dB, limited to ±100. That is narrower than the ±500
            // allowed for MER.
            m_YRefValueLogAMPVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YRefValueLogAMPVsSubcarr.Key = "YRefValueLogAMPVsSubcarr";
            m_YRefValueLogAMPVsSubcarr.MinValue = -100;
            m_YRefValueLogAMPVsSubcarr.MaxValue = 100;
            m_YRefValueLogAMPVsSubcarr.DefaultValue = 0;
            m_YRefValueLogAMPVsSubcarr.Value = 0;
            m_YRefValueLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsSubcarr.NanAllowed = true;

            // Amplitude dB per division has a 0.01 minimum and a 0.01 knob step, finer than the
            // 0.1 used for MER. DefaultValue is 10 while Value starts at 1.
            m_YScaleDivLogAMPVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YScaleDivLogAMPVsSubcarr.Key = "YScaleDivLogAMPVsSubcarr";
            m_YScaleDivLogAMPVsSubcarr.MinValue = 0.01;
            m_YScaleDivLogAMPVsSubcarr.MaxValue = 40;
            m_YScaleDivLogAMPVsSubcarr.DefaultValue = 10;
            m_YScaleDivLogAMPVsSubcarr.Value = 1;
            m_YScaleDivLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YScaleDivLogAMPVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsSubcarr.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsSubcarr.NanAllowed = true;

            // The amplitude reference also sits at the top by default, matching MER.
            m_YRefPositionLogAMPVsSubcarr.Key = "YRefPositionLogAMPVsSubcarr";
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", (int)YRefPosition.Top, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", (int)YRefPosition.Center, true, true));
            m_YRefPositionLogAMPVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", (int)YRefPosition.Bottom, true, true));
            m_YRefPositionLogAMPVsSubcarr.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsSubcarr.Value = YRefPosition.Top;

            m_YAutoScalingLogAMPVsSubcarr.Key = "YAutoScalingLogAMPVsSubcarr";
            m_YAutoScalingLogAMPVsSubcarr.DefaultValue = true;
            m_YAutoScalingLogAMPVsSubcarr.Value = true;
            m_YAutoScalingLogAMPVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallYscale;

            // add the reference to the right parameter
            m_YRefValueLogAMPVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsSubcarr);

            // Phase reference in degrees, limited to -180..180, which is one full turn centred on
            // zero.
            m_YRefValueLinPhaseVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YRefValueLinPhaseVsSubcarr.Key = "YRefValueLinPhaseVsSubcarr";
            m_YRefValueLinPhaseVsSubcarr.MinValue = -180;
            m_YRefValueLinPhaseVsSubcarr.MaxValue = 180;
            m_YRefValueLinPhaseVsSubcarr.DefaultValue = 0;
            m_YRefValueLinPhaseVsSubcarr.Value = 0;
            m_YRefValueLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinPhaseVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinPhaseVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            // The degree sign is a suffix, so 90 displays as "90.00°".
            m_YRefValueLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YRefValueLinPhaseVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinPhaseVsSubcarr.NanAllowed = true;

            // Phase degrees per division use three decimals throughout: a 0.001 minimum, a 0.001
            // knob step, F3 format and Fixed(3) accuracy. A value of 36 displays as "36.000°".
            m_YScaleDivLinPhaseVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YScaleDivLinPhaseVsSubcarr.Key = "YScaleDivLinPhaseVsSubcarr";
            m_YScaleDivLinPhaseVsSubcarr.MinValue = 0.001;
            m_YScaleDivLinPhaseVsSubcarr.MaxValue = 50;
            m_YScaleDivLinPhaseVsSubcarr.DefaultValue = 36;
            m_YScaleDivLinPhaseVsSubcarr.Value = 1;
            m_YScaleDivLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.001);
            m_YScaleDivLinPhaseVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinPhaseVsSubcarr.FormatString = "{0:F3}";
            m_YScaleDivLinPhaseVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
            m_YScaleDivLinPhaseVsSubcarr.FormattedValueSuffix = "°";
            m_YScaleDivLinPhaseVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinPhaseVsSubcarr.NanAllowed = true;

            m_YRefPositionLinPhaseVsSubcarr.Key = "YRefPositionLinPhaseVsSubcarr";
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", (int)YRefPosition.Top, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", (int)YRefPosition.Center, true, true));
            m_YRefPositionLinPhaseVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", (int)YRefPosition.Bottom, true, true));
            // Phase defaults to a centred reference. That suits a range that is symmetric about
            // 0°.
            m_YRefPositionLinPhaseVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinPhaseVsSubcarr.Value = YRefPosition.Center;

            m_YAutoScalingLinPhaseVsSubcarr.Key = "YAutoScalingLinPhaseVsSubcarr";
            m_YAutoScalingLinPhaseVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinPhaseVsSubcarr.Value = true;
            m_YAutoScalingLinPhaseVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallYscale;

            // add the reference to the right parameter
            m_YRefValueLinPhaseVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinPhaseVsSubcarr);

            // Group-delay reference in nanoseconds. ±5,000,000 ns equals ±5 ms.
            m_YRefValueLinGDVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YRefValueLinGDVsSubcarr.Key = "YRefValueLinGDVsSubcarr";
            m_YRefValueLinGDVsSubcarr.MinValue = -5000000;
            m_YRefValueLinGDVsSubcarr.MaxValue = 5000000;
            m_YRefValueLinGDVsSubcarr.DefaultValue = 0;
            m_YRefValueLinGDVsSubcarr.Value = 0;
            m_YRefValueLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YRefValueLinGDVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YRefValueLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YRefValueLinGDVsSubcarr.DisplayName = "Y Ref";
            m_YRefValueLinGDVsSubcarr.NanAllowed = true;

            // Nanoseconds per division run from 0.01 up to 1,000,000 (1 ms). Default and start
            // value are 1 ns/div.
            m_YScaleDivLinGDVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YScaleDivLinGDVsSubcarr.Key = "YScaleDivLinGDVsSubcarr";
            m_YScaleDivLinGDVsSubcarr.MinValue = 0.01;
            m_YScaleDivLinGDVsSubcarr.MaxValue = 1000000;
            m_YScaleDivLinGDVsSubcarr.DefaultValue = 1.0;
            m_YScaleDivLinGDVsSubcarr.Value = 1.0;
            m_YScaleDivLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
            m_YScaleDivLinGDVsSubcarr.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLinGDVsSubcarr.FormatString = "{0:F2}";
            m_YScaleDivLinGDVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YScaleDivLinGDVsSubcarr.FormattedValueSuffix = "ns";
            m_YScaleDivLinGDVsSubcarr.DisplayName = "Y Scale/Div";
            m_YScaleDivLinGDVsSubcarr.NanAllowed = true;

            m_YRefPositionLinGDVsSubcarr.Key = "YRefPositionLinGDVsSubcarr";
            m_YRefPositionLinGDVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", (int)YRefPosition.Top, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", (int)YRefPosition.Center, true, true));
            m_YRefPositionLinGDVsSubcarr.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", (int)YRefPosition.Bottom, true, true));
            // Group delay, like phase, centres its reference by default because values can be
            // positive or negative.
            m_YRefPositionLinGDVsSubcarr.DefaultValue = YRefPosition.Center;
            m_YRefPositionLinGDVsSubcarr.Value = YRefPosition.Center;

            m_YAutoScalingLinGDVsSubcarr.Key = "YAutoScalingLinGDVsSubcarr";
            m_YAutoScalingLinGDVsSubcarr.DefaultValue = true;
            m_YAutoScalingLinGDVsSubcarr.Value = true;
            m_YAutoScalingLinGDVsSubcarr.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallYscale;

            // add the reference to the right parameter
            m_YRefValueLinGDVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinGDVsSubcarr);

            // Amplitude-versus-time reference in dB. Its range is asymmetric, from -500 to +100.
            m_YRefValueLogAMPVsTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YRefValueLogAMPVsTime.Key = "YRefValueLogAMPVsTime";
            m_YRefValueLogAMPVsTime.MinValue = -500;
            m_YRefValueLogAMPVsTime.MaxValue = 100;
            m_YRefValueLogAMPVsTime.DefaultValue = 0;
            m_YRefValueLogAMPVsTime.Value = 0;
            m_YRefValueLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YRefValueLogAMPVsTime.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YRefValueLogAMPVsTime.DisplayName = "Y Ref";
            m_YRefValueLogAMPVsTime.NanAllowed = true;

            // Amplitude-versus-time scale: 0.1 to 40 dB/div, starting at 10, with a 0.1 knob step.
            m_YScaleDivLogAMPVsTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YScaleDivLogAMPVsTime.Key = "YScaleDivLogAMPVsTime";
            m_YScaleDivLogAMPVsTime.MinValue = 0.1;
            m_YScaleDivLogAMPVsTime.MaxValue = 40;
            m_YScaleDivLogAMPVsTime.DefaultValue = 10;
            m_YScaleDivLogAMPVsTime.Value = 10;
            m_YScaleDivLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogAMPVsTime.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogAMPVsTime.FormatString = "{0:F2}dB";
            m_YScaleDivLogAMPVsTime.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YScaleDivLogAMPVsTime.DisplayName = "Y Scale/Div";
            m_YScaleDivLogAMPVsTime.NanAllowed = true;

            // The amplitude-versus-time reference defaults to Top.
            m_YRefPositionLogAMPVsTime.Key = "YRefPositionLogAMPVsTime";
            m_YRefPositionLogAMPVsTime.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", (int)YRefPosition.Top, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", (int)YRefPosition.Center, true, true));
            m_YRefPositionLogAMPVsTime.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", (int)YRefPosition.Bottom, true, true));
            m_YRefPositionLogAMPVsTime.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogAMPVsTime.Value = YRefPosition.Top;

            m_YAutoScalingLogAMPVsTime.Key = "YAutoScalingLogAMPVsTime";
            m_YAutoScalingLogAMPVsTime.DefaultValue = true;
            m_YAutoScalingLogAMPVsTime.Value = true;
            m_YAutoScalingLogAMPVsTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallYscale;

            // add the reference to the right parameter
            m_YRefValueLogAMPVsTime.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsTime);

            // MER-versus-time reference, -200 to 100 dB. Value is copied from DefaultValue, so
            // changing the default of 60 also changes the start-up value.
            m_YRefValueLogMERVsTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YRefValueLogMERVsTime.Key = "YRefValueLogMERVsTime";
            m_YRefValueLogMERVsTime.MinValue = -200;
            m_YRefValueLogMERVsTime.MaxValue = 100;
            m_YRefValueLogMERVsTime.DefaultValue = 60;
            m_YRefValueLogMERVsTime.Value = m_YRefValueLogMERVsTime.DefaultValue;
            m_YRefValueLogMERVsTime.RpgProvider = new ConstantStepProvider(0.01);
            m_YRefValueLogMERVsTime.FormatString = "{0:F2}dB";
            m_YRefValueLogMERVsTime.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YRefValueLogMERVsTime.DisplayName = "Y Ref";
            m_YRefValueLogMERVsTime.NanAllowed = true;

            // Starts at 5 dB/div. With the reference at Top at 60 dB, the axis starts at 60 dB at
            // the top, 5 dB below per division.
            m_YScaleDivLogMERVsTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.DefinedBySetting;
            m_YScaleDivLogMERVsTime.Key = "YScaleDivLogMERVsTime";
            m_YScaleDivLogMERVsTime.MinValue = 0.1;
            m_YScaleDivLogMERVsTime.MaxValue = 40;
            m_YScaleDivLogMERVsTime.DefaultValue = 5;
            m_YScaleDivLogMERVsTime.Value = m_YScaleDivLogMERVsTime.DefaultValue;
            m_YScaleDivLogMERVsTime.RpgProvider = new ConstantStepProvider(0.1);
            m_YScaleDivLogMERVsTime.StepProvider = new ThreePPDStepProvider();
            m_YScaleDivLogMERVsTime.FormatString = "{0:F2}dB";
            m_YScaleDivLogMERVsTime.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_YScaleDivLogMERVsTime.DisplayName = "Y Scale/Div";
            m_YScaleDivLogMERVsTime.NanAllowed = true;

            m_YRefPositionLogMERVsTime.Key = "YRefPositionLogMERVsTime";
            m_YRefPositionLogMERVsTime.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", (int)YRefPosition.Top, true, true));
            m_YRefPositionLogMERVsTime.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", (int)YRefPosition.Center, true, true));
            m_YRefPositionLogMERVsTime.Members.Add(new Keysight.SA.Data.EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", (int)YRefPosition.Bottom, true, true));
            m_YRefPositionLogMERVsTime.DefaultValue = YRefPosition.Top;
            m_YRefPositionLogMERVsTime.Value = YRefPosition.Top;

            m_YAutoScalingLogMERVsTime.Key = "YAutoScalingLogMERVsTime";
            // This is the only autoscale flag that starts off. With it off, the fixed 60 dB
            // reference and 5 dB/div apply from start-up.
            m_YAutoScalingLogMERVsTime.DefaultValue = false;
            m_YAutoScalingLogMERVsTime.Value = m_YAutoScalingLogMERVsTime.DefaultValue;
            m_YAutoScalingLogMERVsTime.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveRecallYscale;

            // add the reference to the right parameter
            m_YRefValueLogMERVsTime.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogMERVsTime);

            // y scale group
            m_yScalePerDivisionMag.DefaultValue = 5.0;
            // Magnitude scale per division, default 5.0. Value is copied from the default. No SCPI
            // command is attached to it in SetScpis.
            m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
            m_yScalePerDivisionMag.Key = "YScalePerDivisionMag";

            // Replaces the AmplitudeParameter that the field initializer created with a new
            // instance before configuring it. Only this new instance gets the key and defaults.
            m_yScalePerDivisionIQ = new Keysight.SA.Data.AmplitudeParameter();
            m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
            // The internal unit is volts, so the 0.1 default is 0.1 V per division.
            m_yScalePerDivisionIQ.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.Volts;
            m_yScalePerDivisionIQ.DefaultValue = 0.1;
            m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;
        }

        /// <summary>
        /// Each command path is ":DISPlay:" + "EVMTtwo" + ":VIEWn:WINDowm:TRACe:Y[:SCALe]:" + the
        /// setting name. Uppercase letters follow the SCPI short-form convention, and bracketed
        /// nodes are optional under SCPI syntax.
        /// </summary>
        private void SetScpis()
        {
            String viewEvm = "EVMTtwo";  //needs to be two t's at the end.

            // y scale group
            SetScpiCommand(m_YScaleType, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW2:WINDow1:TRACe:Y[:SCALe]:TYPE");
            // Worked example: this call builds
            // ":DISPlay:EVMTtwo:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:RLEVel". VIEW2 WINDow1 carries
            // the type selector and both the EVM and MER settings of the per-subcarrier graph.
            SetScpiCommand(m_YRefValueLinEVMVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:RLEVel");
            SetScpiCommand(m_YScaleDivLinEVMVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:PDIVision");
            // In the MER commands the :MER node is in brackets. By SCPI rules, a path ending
            // "...:Y:RLEVel" therefore addresses the MER reference, while the EVM reference needs
            // the explicit :EVM node.
            SetScpiCommand(m_YRefValueLogMERVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:RLEVel");
            SetScpiCommand(m_YScaleDivLogMERVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:PDIVision");
            // Reference position and autoscale (COUPle) in VIEW2 have no EVM/MER node. The only
            // parameters bound to them are the MER ones; the linear EVM trace has no position or
            // autoscale parameter.
            SetScpiCommand(m_YRefPositionLogMERVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogMERVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");
            // VIEW3 splits into three windows, each with the same four-setting pattern. WINDow1
            // holds amplitude, WINDow2 phase and WINDow3 group delay.
            SetScpiCommand(m_YRefValueLogAMPVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogAMPVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");
            // Phase per subcarrier maps to VIEW3 WINDow2.
            SetScpiCommand(m_YRefValueLinPhaseVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinPhaseVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinPhaseVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinPhaseVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");
            // Group delay per subcarrier maps to VIEW3 WINDow3.
            SetScpiCommand(m_YRefValueLinGDVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLinGDVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLinGDVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLinGDVsSubcarr, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");
            // VIEW4 has a single window, amplitude versus time.
            SetScpiCommand(m_YRefValueLogAMPVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogAMPVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogAMPVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogAMPVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");
            // VIEW5 has a single window, MER versus time. Its autoscale flag, bound here, is the
            // one that defaults to off.
            SetScpiCommand(m_YRefValueLogMERVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_YScaleDivLogMERVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_YRefPositionLogMERVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_YAutoScalingLogMERVsTime, ":" + "DISPlay" + ":" + viewEvm + ":" + "VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle");
        }

        /// <summary>
        /// These two are protected rather than private, so derived classes can reach the magnitude
        /// and IQ scale settings.
        /// </summary>
        protected Keysight.SA.Data.IRelativeAmplitudeParameter m_yScalePerDivisionMag = new Keysight.SA.Data.RelativeAmplitudeParameter();
        protected Keysight.SA.Data.IAmplitudeParameter m_yScalePerDivisionIQ = new Keysight.SA.Data.AmplitudeParameter();

        // define the YScale parameter objects for the new EVM graphs
        private Keysight.SA.Data.IEnumParameter m_YScaleType = new Keysight.SA.Data.EnumParameter<ScaleType>();
        /// <summary>
        /// The linear EVM trace has only a reference value and a scale per division. It has no
        /// reference-position or autoscale parameter, unlike every other trace below.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_YRefValueLinEVMVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_YScaleDivLinEVMVsSubcarr = new Keysight.SA.Data.DoubleParameter();

        /// <summary>
        /// The MER and amplitude traces use RelativeAmplitudeParameter. Their dB unit comes from
        /// the format string rather than a suffix.
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YRefValueLogMERVsSubcarr = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YScaleDivLogMERVsSubcarr = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IEnumParameter m_YRefPositionLogMERVsSubcarr = new Keysight.SA.Data.EnumParameter<YRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_YAutoScalingLogMERVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YRefValueLogAMPVsSubcarr = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YScaleDivLogAMPVsSubcarr = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IEnumParameter m_YRefPositionLogAMPVsSubcarr = new Keysight.SA.Data.EnumParameter<YRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_YAutoScalingLogAMPVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        /// <summary>
        /// Phase and group delay use plain DoubleParameter objects. Their units come only from
        /// FormattedValueSuffix ("°" and "ns").
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_YRefValueLinPhaseVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_YScaleDivLinPhaseVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IEnumParameter m_YRefPositionLinPhaseVsSubcarr = new Keysight.SA.Data.EnumParameter<YRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_YAutoScalingLinPhaseVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        private Keysight.SA.Data.IDoubleParameter m_YRefValueLinGDVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_YScaleDivLinGDVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IEnumParameter m_YRefPositionLinGDVsSubcarr = new Keysight.SA.Data.EnumParameter<YRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_YAutoScalingLinGDVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        /// <summary>
        /// Amplitude versus time uses the same four-parameter set as amplitude per subcarrier but
        /// with its own keys and SCPI paths under VIEW4.
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YRefValueLogAMPVsTime = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YScaleDivLogAMPVsTime = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IEnumParameter m_YRefPositionLogAMPVsTime = new Keysight.SA.Data.EnumParameter<YRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_YAutoScalingLogAMPVsTime = new Keysight.SA.Data.BooleanParameter();

        /// <summary>
        /// MER versus time parameters are bound under VIEW5. Their defaults (60 dB reference, 5
        /// dB/div, autoscale off) differ from the per-subcarrier MER trace.
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YRefValueLogMERVsTime = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_YScaleDivLogMERVsTime = new Keysight.SA.Data.RelativeAmplitudeParameter();
        private Keysight.SA.Data.IEnumParameter m_YRefPositionLogMERVsTime = new Keysight.SA.Data.EnumParameter<YRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_YAutoScalingLogMERVsTime = new Keysight.SA.Data.BooleanParameter();
    }
}

/*
 * Builds and configures the X-axis parameters for the trace windows under the :DISPlay:EVM SCPI
 * tree. The constructor stores the supplied data dictionary, sets up every parameter in
 * InitializeDataObjects, then binds each one to a command path in SetScpis. InitializeDataObjects
 * sets a key, a range, a default, step providers, an accuracy and a format for each parameter. The
 * parameters come in per-window groups: a reference value, a scale per division, and usually a
 * reference position and an auto-scaling flag. The Span limit is read from the "PlatformDatabase"
 * entry, so the dictionary must hold that entry before construction.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// All members apart from the constructor are private. The parameter objects and the
    /// one-decimal accuracy are created by field initializers, which in C# run before the
    /// constructor body, so InitializeDataObjects only configures objects that already exist.
    /// </summary>
    [DesignerCategory("")]
    public class XScaleParamsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Create the XScaleParamsStateFactory and initialize
        /// all its data properties.
        /// </summary>
        public XScaleParamsStateFactory(IDataDictionary data)
            : base("XScaleParamsStateFactory")
        {

            // The data dictionary is stored first because InitializeDataObjects reads m_Data to
            // fetch the platform database for the Span limit.
            m_Data = data;

            // Configuration comes before SCPI binding, so every parameter already has its key,
            // range and default when SetScpis attaches its command path.
            this.InitializeDataObjects();

            // Runs last; it only pairs already-configured parameter fields with SCPI strings and
            // changes no values itself.
            this.SetScpis();
        }


        /// <summary>
        /// Initialize all the data objects in this State Factory.
        /// </summary>
        private void InitializeDataObjects()
        {
            // These two providers are created once and shared by many parameters: the
            // subcarrier-axis and MER-vs-time parameters all reference these same instances. They
            // must exist before the assignments below that use them. Frequency, time and distance
            // parameters get their own new providers instead.
            m_ConstantStepProvider10 = new ConstantStepProvider(10.0);
            // Only one six-per-decade instance is shared here; Span later creates two more
            // separate instances.
            m_SixPPDStepProvider = new SixPPDStepProvider();


            //-----------------
            // X Scale
            //------------------
            m_XScaleType.Key = "XScaleType";
            // Each EnumMemberInfo takes the enum value, a display name, a mixed-case mnemonic in
            // the SCPI style, and an ordinal. In that style the uppercase letters form the short
            // form and the whole word the long form, so "CARR" and "CARRIER" name the same member.
            // The ordinals start at 0 and follow the order in which members are added.
            m_XScaleType.Members.Add(new EnumMemberInfo((object)XScaleType.Carrier, "Carrier", "CARRier", 0));
            m_XScaleType.Members.Add(new EnumMemberInfo((object)XScaleType.Freq, "Freq", "FREQuency", 1));
            // Setting both DefaultValue and Value to the same member makes the parameter start out
            // at its default. Every parameter in this method follows the same pattern.
            m_XScaleType.DefaultValue = XScaleType.Carrier;
            m_XScaleType.Value = XScaleType.Carrier;

            // This second type selector is bound to the VIEW4 window. It switches that window's
            // axis between Time and Distance, the two parameter sets configured further down for
            // that window.
            m_XScaleTypeForCirView.Key = "XScaleTypeForCirView";
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo((object)XScaleTypeForCIR.Time, "Time", "TIME", 0));
            m_XScaleTypeForCirView.Members.Add(new EnumMemberInfo((object)XScaleTypeForCIR.Distance, "Distance", "DISTance", 1));
            m_XScaleTypeForCirView.DefaultValue = XScaleTypeForCIR.Time;
            m_XScaleTypeForCirView.Value = XScaleTypeForCIR.Time;

            // All numeric reference and scale parameters use PresetExcludeCoupling, while the
            // auto-scaling flags use PresetExcludeProtected. The enum parameters leave
            // SaveRecallType at whatever EnumParameter provides.
            m_XRefValueMERVsFreq.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValueMERVsFreq.Key = "XRefValueMERVsFreq";
            // The allowed range is 0 Hz to 3 GHz, with a default of 474 MHz; the spectrum window
            // below uses the same three values.
            m_XRefValueMERVsFreq.MinValue = 0.0;
            m_XRefValueMERVsFreq.MaxValue = 3.0e9;
            m_XRefValueMERVsFreq.DefaultValue = 474.0e6;
            m_XRefValueMERVsFreq.Value = m_XRefValueMERVsFreq.DefaultValue;
            // The RPG provider steps by a constant 10 kHz and the step key by a constant 1 MHz. So
            // with the default value, one step key press moves 474 MHz to 475 MHz.
            m_XRefValueMERVsFreq.RpgProvider = new ConstantStepProvider(10000.0);
            m_XRefValueMERVsFreq.StepProvider = new ConstantStepProvider(1.0e6);
            // The same "{0:A7} Hz" format string is used by both frequency-axis groups. The A
            // specifier is interpreted by the parameter library's formatter, not by the standard
            // .NET numeric formats.
            m_XRefValueMERVsFreq.FormatString = "{0:A7} Hz";
            // This one-decimal accuracy object is a single instance shared by most parameters in
            // this method. The time-axis parameters and MER-vs-time use their own Fixed(8) and
            // Fixed(2) instances instead.
            m_XRefValueMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsFreq.DisplayName = "X Ref";

            // The scale per division ranges from 1 Hz to 500 MHz, with a 1 MHz default.
            m_XScaleDivMERVsFreq.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivMERVsFreq.Key = "XScaleDivMERVsFreq";
            m_XScaleDivMERVsFreq.MinValue = 1.0;
            m_XScaleDivMERVsFreq.MaxValue = 500.0e6;
            m_XScaleDivMERVsFreq.DefaultValue = 1.0e6;
            m_XScaleDivMERVsFreq.Value = m_XScaleDivMERVsFreq.DefaultValue;
            // Two separate ThreePPDStepProvider instances are used, one for the RPG and one for
            // the step keys, rather than one shared object.
            m_XScaleDivMERVsFreq.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.FormatString = "{0:A7} Hz";
            m_XScaleDivMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsFreq.DisplayName = "X Scale/Div";
            
            // The subcarrier-axis reference is a plain double, so it has no unit in its format.
            // Its unit text comes only from the "subcarr" suffix set a few lines below.
            m_XRefValueMERVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValueMERVsSubcarr.Key = "XRefValueMERVsSubcarr";
            m_XRefValueMERVsSubcarr.MinValue = 0.0;
            // The range is 0 to 7000 in the subcarrier axis unit, with a default of 0. The
            // amplitude, phase and group-delay subcarrier groups repeat these limits.
            m_XRefValueMERVsSubcarr.MaxValue = 7000.0;
            m_XRefValueMERVsSubcarr.DefaultValue = 0.0;
            m_XRefValueMERVsSubcarr.Value = m_XRefValueMERVsSubcarr.DefaultValue;
            // Uses the shared providers: the RPG steps by a constant 10, while the step keys use
            // the six-per-decade provider.
            m_XRefValueMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            // "{0:F1}" is a standard .NET fixed-point format with one decimal, so 170.4 renders as
            // "170.4". This matches the one-decimal accuracy.
            m_XRefValueMERVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            // The suffix "subcarr" has no leading space, while the distance parameters below use "
            // m" with one.
            m_XRefValueMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueMERVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivMERVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivMERVsSubcarr.Key = "XScaleDivMERVsSubcarr";
            m_XScaleDivMERVsSubcarr.MinValue = 1.0;
            m_XScaleDivMERVsSubcarr.MaxValue = 700.0;
            // The per-division scale ranges from 1 to 700, with a default of 170.4.
            m_XScaleDivMERVsSubcarr.DefaultValue = 170.4;
            m_XScaleDivMERVsSubcarr.Value = m_XScaleDivMERVsSubcarr.DefaultValue;
            m_XScaleDivMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivMERVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivMERVsSubcarr.DisplayName = "X Scale/Div";

            // The reference position offers Left, Center and Right, with ordinals 0 to 2. The
            // display names come from the enum's own ToString, so renaming an enum member changes
            // the displayed text.
            m_XRefPositionMERVsSubcarr.Key = "XRefPositionMERVsSubcarr";
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1));
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2));
            // Subcarrier and MER-vs-time windows default to Left; the spectrum and error-vs-time
            // windows default to Center.
            m_XRefPositionMERVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionMERVsSubcarr.Value = m_XRefPositionMERVsSubcarr.DefaultValue;

            // Auto-scaling defaults to true for every window group that has the flag.
            m_XAutoScalingMERVsSubcarr.Key = "XAutoScalingMERVsSubcarr";
            m_XAutoScalingMERVsSubcarr.DefaultValue = true;
            m_XAutoScalingMERVsSubcarr.Value = m_XAutoScalingMERVsSubcarr.DefaultValue;
            // Here SaveRecallType is set after the value, whereas the numeric parameters set it
            // first. The same order is used for every auto-scaling flag.
            m_XAutoScalingMERVsSubcarr.SaveRecallType = RecallScope.PresetExcludeProtected;


            // The spectrum window repeats the frequency-axis settings above: the same range,
            // default, providers and format, but with distinct keys and separate provider
            // instances.
            m_XRefValueSpectrum.SaveRecallType = RecallScope.PresetExcludeCoupling;    
            m_XRefValueSpectrum.Key = "XRefValueSpectrum";
            m_XRefValueSpectrum.MinValue = 0.0;
            m_XRefValueSpectrum.MaxValue = 3.0e9;
            m_XRefValueSpectrum.DefaultValue = 474.0e6;
            m_XRefValueSpectrum.Value = m_XRefValueSpectrum.DefaultValue;
            m_XRefValueSpectrum.RpgProvider = new ConstantStepProvider(10000.0);
            m_XRefValueSpectrum.StepProvider = new ConstantStepProvider(1.0e6);
            m_XRefValueSpectrum.FormatString = "{0:A7} Hz";
            m_XRefValueSpectrum.Accuracy = m_FixedAccuracy1;
            m_XRefValueSpectrum.DisplayName = "X Ref";

            m_XScaleDivSpectrum.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivSpectrum.Key = "XScaleDivSpectrum";
            m_XScaleDivSpectrum.MinValue = 1.0;
            m_XScaleDivSpectrum.MaxValue = 500.0e6;
            m_XScaleDivSpectrum.DefaultValue = 1.0e6;
            m_XScaleDivSpectrum.Value = m_XScaleDivSpectrum.DefaultValue;
            m_XScaleDivSpectrum.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivSpectrum.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivSpectrum.FormatString = "{0:A7} Hz";
            m_XScaleDivSpectrum.Accuracy = m_FixedAccuracy1;
            m_XScaleDivSpectrum.DisplayName = "X Scale/Div";

            // The spectrum window gets its own reference-position and auto-scaling parameters,
            // distinct from the subcarrier-axis ones in the other window.
            m_XRefPositionSpectrum.Key = "XRefPositionSpectrum";
            m_XRefPositionSpectrum.Members.Add(new EnumMemberInfo((object)XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0));
            m_XRefPositionSpectrum.Members.Add(new EnumMemberInfo((object)XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1));
            m_XRefPositionSpectrum.Members.Add(new EnumMemberInfo((object)XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2));
            // Spectrum is one of the two groups whose reference position defaults to Center.
            m_XRefPositionSpectrum.DefaultValue = XRefPosition.Center;
            m_XRefPositionSpectrum.Value = m_XRefPositionSpectrum.DefaultValue;

            m_XAutoScalingSpectrum.Key = "XAutoScalingSpectrum";
            m_XAutoScalingSpectrum.DefaultValue = true;
            m_XAutoScalingSpectrum.Value = m_XAutoScalingSpectrum.DefaultValue;
            m_XAutoScalingSpectrum.SaveRecallType = RecallScope.PresetExcludeProtected;


            // The amplitude, phase and group-delay groups each repeat the MER-vs-subcarrier
            // settings under their own keys, all sharing the same two provider instances.
            m_XRefValueAmpVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValueAmpVsSubcarr.Key = "XRefValueAmpVsSubcarr";
            m_XRefValueAmpVsSubcarr.MinValue = 0.0;
            m_XRefValueAmpVsSubcarr.MaxValue = 7000.0;
            m_XRefValueAmpVsSubcarr.DefaultValue = 0.0;
            m_XRefValueAmpVsSubcarr.Value = m_XRefValueAmpVsSubcarr.DefaultValue;
            m_XRefValueAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueAmpVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueAmpVsSubcarr.DisplayName = "X Ref";

            // The range is 1 to 700, with a default of 170.4, the same as the MER and phase
            // subcarrier scales.
            m_XScaleDivAmpVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivAmpVsSubcarr.Key = "XScaleDivAmpVsSubcarr";
            m_XScaleDivAmpVsSubcarr.MinValue = 1.0;
            m_XScaleDivAmpVsSubcarr.MaxValue = 700.0;
            m_XScaleDivAmpVsSubcarr.DefaultValue = 170.4;
            m_XScaleDivAmpVsSubcarr.Value = m_XScaleDivAmpVsSubcarr.DefaultValue;
            m_XScaleDivAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivAmpVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivAmpVsSubcarr.DisplayName = "X Scale/Div";

            // Each window keeps its own reference position, so changing one window's position does
            // not move another's.
            m_XRefPositionAmpVsSubcarr.Key = "XRefPositionAmpVsSubcarr";
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1));
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2));
            m_XRefPositionAmpVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionAmpVsSubcarr.Value = m_XRefPositionAmpVsSubcarr.DefaultValue;

            m_XAutoScalingAmpVsSubcarr.Key = "XAutoScalingAmpVsSubcarr";
            m_XAutoScalingAmpVsSubcarr.DefaultValue = true;
            m_XAutoScalingAmpVsSubcarr.Value = m_XAutoScalingAmpVsSubcarr.DefaultValue;
            m_XAutoScalingAmpVsSubcarr.SaveRecallType = RecallScope.PresetExcludeProtected;


            // The phase group is configured like the amplitude group; only the keys differ.
            m_XRefValuePhaseVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValuePhaseVsSubcarr.Key = "XRefValuePhaseVsSubcarr";
            m_XRefValuePhaseVsSubcarr.MinValue = 0.0;
            m_XRefValuePhaseVsSubcarr.MaxValue = 7000.0;
            m_XRefValuePhaseVsSubcarr.DefaultValue = 0.0;
            m_XRefValuePhaseVsSubcarr.Value = m_XRefValuePhaseVsSubcarr.DefaultValue;
            m_XRefValuePhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValuePhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValuePhaseVsSubcarr.FormatString = "{0:F1}";
            m_XRefValuePhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValuePhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValuePhaseVsSubcarr.DisplayName = "X Ref";

            // The range is 1 to 700, with a default of 170.4.
            m_XScaleDivPhaseVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivPhaseVsSubcarr.Key = "XScaleDivPhaseVsSubcarr";
            m_XScaleDivPhaseVsSubcarr.MinValue = 1.0;
            m_XScaleDivPhaseVsSubcarr.MaxValue = 700.0;
            m_XScaleDivPhaseVsSubcarr.DefaultValue = 170.4;
            m_XScaleDivPhaseVsSubcarr.Value = m_XScaleDivPhaseVsSubcarr.DefaultValue;
            m_XScaleDivPhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivPhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivPhaseVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivPhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivPhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivPhaseVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionPhaseVsSubcarr.Key = "XRefPositionPhaseVsSubcarr";
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1));
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2));
            m_XRefPositionPhaseVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionPhaseVsSubcarr.Value = m_XRefPositionPhaseVsSubcarr.DefaultValue;

            m_XAutoScalingPhaseVsSubcarr.Key = "XAutoScalingPhaseVsSubcarr";
            m_XAutoScalingPhaseVsSubcarr.DefaultValue = true;
            m_XAutoScalingPhaseVsSubcarr.Value = m_XAutoScalingPhaseVsSubcarr.DefaultValue;
            m_XAutoScalingPhaseVsSubcarr.SaveRecallType = RecallScope.PresetExcludeProtected;

            
            // The group-delay group uses the same range and providers as the other subcarrier
            // groups.
            m_XRefValueGDVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValueGDVsSubcarr.Key = "XRefValueGDVsSubcarr";
            m_XRefValueGDVsSubcarr.MinValue = 0.0;
            m_XRefValueGDVsSubcarr.MaxValue = 7000.0;
            m_XRefValueGDVsSubcarr.DefaultValue = 0.0;
            m_XRefValueGDVsSubcarr.Value = m_XRefValueGDVsSubcarr.DefaultValue;
            m_XRefValueGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueGDVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueGDVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivGDVsSubcarr.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivGDVsSubcarr.Key = "XScaleDivGDVsSubcarr";
            m_XScaleDivGDVsSubcarr.MinValue = 1.0;
            m_XScaleDivGDVsSubcarr.MaxValue = 700.0;
            // The default here is 170.3, one tenth below the 170.4 used by the other subcarrier
            // scale parameters.
            m_XScaleDivGDVsSubcarr.DefaultValue = 170.3;
            m_XScaleDivGDVsSubcarr.Value = m_XScaleDivGDVsSubcarr.DefaultValue;
            m_XScaleDivGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivGDVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivGDVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionGDVsSubcarr.Key = "XRefPositionGDVsSubcarr";
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0));
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1));
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo((object)XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2));
            m_XRefPositionGDVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionGDVsSubcarr.Value = m_XRefPositionGDVsSubcarr.DefaultValue;

            m_XAutoScalingGDVsSubcarr.Key = "XAutoScalingGDVsSubcarr";
            m_XAutoScalingGDVsSubcarr.DefaultValue = true;
            m_XAutoScalingGDVsSubcarr.Value = m_XAutoScalingGDVsSubcarr.DefaultValue;
            m_XAutoScalingGDVsSubcarr.SaveRecallType = RecallScope.PresetExcludeProtected;


            // The time-axis reference is a TimeParameter and may be negative: its range runs from
            // -20 s to +20 s, centred on a default of 0.
            m_XRefValueErrVsTime.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValueErrVsTime.Key = "XRefValueErrVsTime";
            m_XRefValueErrVsTime.MinValue = -20.0;
            m_XRefValueErrVsTime.MaxValue = 20.0;
            m_XRefValueErrVsTime.DefaultValue = 0.0;
            m_XRefValueErrVsTime.Value = m_XRefValueErrVsTime.DefaultValue;
            // The RPG step is one fifth of the step-key step: 5.0e-05 / 5.0 = 1.0e-05. So one key
            // press moves the value by 50 µs and one RPG unit by 10 µs.
            m_XRefValueErrVsTime.RpgProvider = new ConstantStepProvider(5.0e-05 / 5.0);
            m_XRefValueErrVsTime.StepProvider = new ConstantStepProvider(5.0e-05);
            // The "s" suffix is written straight after the formatted number, with no space, inside
            // the format string.
            m_XRefValueErrVsTime.FormatString = "{0:A4}s";
            // The eight-digit fixed accuracy gives finer resolution than the one-decimal accuracy
            // used by the frequency and subcarrier parameters.
            m_XRefValueErrVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XRefValueErrVsTime.DisplayName = "X Ref";

            // The scale per division runs from 5.0e-08 s to 1.0 s, with a default of 1.0e-07 s,
            // and uses two separate three-per-decade providers.
            m_XScaleDivErrVsTime.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivErrVsTime.Key = "XScaleDivErrVsTime";
            m_XScaleDivErrVsTime.MinValue = 5.0e-08;
            m_XScaleDivErrVsTime.MaxValue = 1.0;
            m_XScaleDivErrVsTime.DefaultValue = 1.0e-07;
            m_XScaleDivErrVsTime.Value = m_XScaleDivErrVsTime.DefaultValue;
            m_XScaleDivErrVsTime.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsTime.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsTime.FormatString = "{0:A4}s";
            m_XScaleDivErrVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XScaleDivErrVsTime.DisplayName = "X Scale/Div";

            // The distance reference mirrors the time reference scaled by the factor 3e8 that
            // appears in the distance scale default below. For example, ±20 × 3e8 gives the ±6.0e9
            // range, and the 5.0e-05 time step × 3e8 gives the 15000 step-key step.
            m_XRefValueErrVsDistance.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValueErrVsDistance.Key = "XRefValueErrVsDistance";
            m_XRefValueErrVsDistance.MinValue = -6.0e9;
            m_XRefValueErrVsDistance.MaxValue = 6.0e9;
            m_XRefValueErrVsDistance.DefaultValue = 0.0;
            m_XRefValueErrVsDistance.Value = m_XRefValueErrVsDistance.DefaultValue;
            // The RPG step is this literal value, about one fifth of the 15000 step-key step,
            // matching the 1:5 ratio the time parameter uses.
            m_XRefValueErrVsDistance.RpgProvider = new ConstantStepProvider(3000.0000000000005);
            m_XRefValueErrVsDistance.StepProvider = new ConstantStepProvider(15000.0);
            // The distance parameters set no FormatString, so their display relies on the
            // parameter's own default formatting plus the " m" suffix.
            m_XRefValueErrVsDistance.Accuracy = m_FixedAccuracy1;
            m_XRefValueErrVsDistance.FormattedValueSuffix = " m";
            m_XRefValueErrVsDistance.DisplayName = "X Ref";

            // The distance scale limits match the time scale limits times 3e8: 5.0e-08 × 3e8 = 15
            // for the minimum, and 1.0 × 3e8 = 3.0e8 for the maximum.
            m_XScaleDivErrVsDistance.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivErrVsDistance.Key = "XScaleDivErrVsDistance";
            m_XScaleDivErrVsDistance.MinValue = 15.0;
            m_XScaleDivErrVsDistance.MaxValue = 3.0e8;
            // The default is computed as 3e8 × 1.0e-07 = 30. This is the time scale default
            // carried over with the same factor, so both views start at matching zoom.
            m_XScaleDivErrVsDistance.DefaultValue = 3e8 * 1.0e-07;
            m_XScaleDivErrVsDistance.Value = m_XScaleDivErrVsDistance.DefaultValue;
            m_XScaleDivErrVsDistance.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsDistance.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsDistance.Accuracy = m_FixedAccuracy1;
            m_XScaleDivErrVsDistance.FormattedValueSuffix = " m";
            m_XScaleDivErrVsDistance.DisplayName = "X Scale/Div";

            // Only the time-axis set has its own reference position and auto-scaling. The distance
            // pair shares these through the same VIEW4 command paths in SetScpis.
            m_XRefPositionErrVsTime.Key = "XRefPositionErrVsTime";
            m_XRefPositionErrVsTime.Members.Add(new EnumMemberInfo((object)XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0));
            m_XRefPositionErrVsTime.Members.Add(new EnumMemberInfo((object)XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1));
            m_XRefPositionErrVsTime.Members.Add(new EnumMemberInfo((object)XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2));
            // The error-vs-time window defaults to Center, so the 0 s default reference sits in
            // the middle of the axis.
            m_XRefPositionErrVsTime.DefaultValue = XRefPosition.Center;
            m_XRefPositionErrVsTime.Value = m_XRefPositionErrVsTime.DefaultValue;

            m_XAutoScalingErrVsTime.Key = "XAutoScalingErrVsTime";
            m_XAutoScalingErrVsTime.DefaultValue = true;
            m_XAutoScalingErrVsTime.Value = m_XAutoScalingErrVsTime.DefaultValue;
            m_XAutoScalingErrVsTime.SaveRecallType = RecallScope.PresetExcludeProtected;


            // The MER-vs-time reference is a unitless double ranging from 0 to 5000, with a
            // default of 0, using the shared step providers.
            m_XRefValueMERVsTime.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XRefValueMERVsTime.Key = "XRefValueMERVsTime";
            m_XRefValueMERVsTime.MinValue = 0.0;
            m_XRefValueMERVsTime.MaxValue = 5000.0;
            m_XRefValueMERVsTime.DefaultValue = 0.0;
            m_XRefValueMERVsTime.Value = m_XRefValueMERVsTime.DefaultValue;
            m_XRefValueMERVsTime.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsTime.StepProvider = m_SixPPDStepProvider;
            // Uses two decimals, "{0:F2}", matched by a Fixed(2) accuracy. For example, 100
            // renders as "100.00".
            m_XRefValueMERVsTime.FormatString = "{0:F2}";
            m_XRefValueMERVsTime.Accuracy = AccuracyFactory.Fixed(2);
            // The suffix is set to an empty string, so no unit text follows the number.
            m_XRefValueMERVsTime.FormattedValueSuffix = "";
            m_XRefValueMERVsTime.DisplayName = "X Ref";

            // The scale per division runs from 1 to 1000, with a default of 100.
            m_XScaleDivMERVsTime.SaveRecallType = RecallScope.PresetExcludeCoupling;
            m_XScaleDivMERVsTime.Key = "XScaleDivMERVsTime";
            m_XScaleDivMERVsTime.MinValue = 1.0;
            m_XScaleDivMERVsTime.MaxValue = 1000.0;
            m_XScaleDivMERVsTime.DefaultValue = 100.0;
            m_XScaleDivMERVsTime.Value = m_XScaleDivMERVsTime.DefaultValue;
            m_XScaleDivMERVsTime.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsTime.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivMERVsTime.FormatString = "{0:F2}";
            m_XScaleDivMERVsTime.Accuracy = AccuracyFactory.Fixed(2);
            m_XScaleDivMERVsTime.FormattedValueSuffix = "";
            m_XScaleDivMERVsTime.DisplayName = "X Scale/Div";

            // The MER-vs-time reference position defaults to Left, like the subcarrier windows.
            m_XRefPositionMERVsTime.Key = "XRefPositionMERVsTime";
            m_XRefPositionMERVsTime.Members.Add(new EnumMemberInfo((object)XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0));
            m_XRefPositionMERVsTime.Members.Add(new EnumMemberInfo((object)XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1));
            m_XRefPositionMERVsTime.Members.Add(new EnumMemberInfo((object)XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2));
            m_XRefPositionMERVsTime.DefaultValue = XRefPosition.Left;
            m_XRefPositionMERVsTime.Value = m_XRefPositionMERVsTime.DefaultValue;
            
            m_XAutoScalingMERVsTime.Key = "XAutoScalingMERVsTime";
            m_XAutoScalingMERVsTime.DefaultValue = true;
            m_XAutoScalingMERVsTime.Value = m_XAutoScalingMERVsTime.DefaultValue;
            m_XAutoScalingMERVsTime.SaveRecallType = RecallScope.PresetExcludeProtected;
        
            // The platform database is a Hashtable looked up under "PlatformDatabase", and its
            // "MaxIFBW" entry sets the upper Span limit. A Hashtable indexer returns null for a
            // missing key, and unboxing null to double throws NullReferenceException. A boxed
            // value of another type throws InvalidCastException.
            Hashtable platformDataBase = m_Data.SafeGet<Hashtable>("PlatformDatabase");

            m_Span.Key = "Span";
            m_Span.MinValue = 10;
            // The (double) cast is an unboxing conversion, so the stored object must be exactly a
            // boxed double; a boxed float or int would fail here.
            m_Span.MaxValue = (double)platformDataBase["MaxIFBW"];
            m_Span.DefaultValue = 1e7;
            // Value is set from the same 1e7 literal rather than from DefaultValue, so the two
            // must be kept equal by hand if the default changes.
            m_Span.Value = 1e7;

            // Span uses zero-decimal accuracy and two fresh six-per-decade providers, separate
            // from the shared m_SixPPDStepProvider.
            m_Span.Accuracy = AccuracyFactory.Fixed(0);
            m_Span.StepProvider = new SixPPDStepProvider();
            m_Span.RpgProvider = new SixPPDStepProvider();
        }


        /// <summary>
        /// Add scpi to each of the data objects and add them to this state factory.
        /// </summary>
        private void SetScpis()
        {
             //-----------------
            // X Scale
            //------------------
            SetScpiCommand(m_XScaleType, @":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:TYPE");
            // In SCPI, bracketed nodes are optional, so [:SCALe] may be left out when the command
            // is sent. The frequency variants require the :FREQuency node, which keeps them
            // distinct from the subcarrier variants.
            SetScpiCommand(m_XRefValueMERVsFreq, @":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:RLEVel");
            SetScpiCommand(m_XScaleDivMERVsFreq, @":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:PDIVision");
            // Because [:CARRier] is optional, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X:RLEVel"
            // addresses this subcarrier reference. The frequency reference needs
            // ":X:FREQuency:RLEVel".
            SetScpiCommand(m_XRefValueMERVsSubcarr, @":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:RLEVel");
            SetScpiCommand(m_XScaleDivMERVsSubcarr, @":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:PDIVision");
            // VIEW2 WINDow1 has a single reference-position and coupling path, bound to the
            // subcarrier set, while the frequency set shares the RLEVel and PDIVision leaves under
            // its own node.
            SetScpiCommand(m_XRefPositionMERVsSubcarr, @":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingMERVsSubcarr, @":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle");

            // WINDow2 of VIEW2 binds the spectrum group; its paths have no extra node before
            // RLEVel and PDIVision.
            SetScpiCommand(m_XRefValueSpectrum, @":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivSpectrum, @":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionSpectrum, @":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingSpectrum, @":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle");

            // VIEW3 has three windows, numbered 1 to 3, bound to the amplitude, phase and
            // group-delay groups. Each has the same four leaves: RLEVel, PDIVision, RPOSition and
            // COUPle.
            SetScpiCommand(m_XRefValueAmpVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivAmpVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionAmpVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingAmpVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");

            // Phase-vs-subcarrier uses WINDow2 of VIEW3.
            SetScpiCommand(m_XRefValuePhaseVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivPhaseVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionPhaseVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingPhaseVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");

            // Group delay uses WINDow3 of VIEW3.
            SetScpiCommand(m_XRefValueGDVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivGDVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionGDVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingGDVsSubcarr, @":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");

            // [:TIME] is optional, so ":X:RLEVel" in VIEW4 WINDow1 addresses the time reference.
            // The distance reference needs the explicit :DISTance node.
            SetScpiCommand(m_XRefValueErrVsTime, @":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:RLEVel");
            SetScpiCommand(m_XScaleDivErrVsTime, @":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe][:TIME]:PDIVision");
            // These position and coupling paths name no TIME or DISTance node, so one pair serves
            // the window whichever axis type is chosen.
            SetScpiCommand(m_XRefPositionErrVsTime, @":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingErrVsTime, @":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle");

            // The distance scale paths require :DISTance.
            SetScpiCommand(m_XRefValueErrVsDistance, @":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:RLEVel");
            SetScpiCommand(m_XScaleDivErrVsDistance, @":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:DISTance:PDIVision");
            // The axis-type selector for this window is bound last in its group, through its own
            // TYPE leaf.
            SetScpiCommand(m_XScaleTypeForCirView, @":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:TYPE");
            
            // VIEW5 WINDow1 carries the MER-vs-time group, with the same four leaves as the other
            // windows.
            SetScpiCommand(m_XRefValueMERVsTime, @":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScaleDivMERVsTime, @":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPositionMERVsTime, @":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScalingMERVsTime, @":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle");
        }

        /// <summary>
        /// This is the data dictionary passed to the constructor. It is read once during
        /// initialization to fetch the platform database.
        /// </summary>
        private IDataDictionary m_Data;
        /// <summary>
        /// This provider is shared by every subcarrier-axis and MER-vs-time parameter as their RPG
        /// provider. It is assigned in InitializeDataObjects before any parameter uses it.
        /// </summary>
        private ConstantStepProvider m_ConstantStepProvider10;
        private SixPPDStepProvider m_SixPPDStepProvider;
        /// <summary>
        /// This accuracy is created by a field initializer, so it exists before
        /// InitializeDataObjects hands it to many parameters.
        /// </summary>
        private FixedAccuracy m_FixedAccuracy1 = AccuracyFactory.Fixed(1);
        //-----------------
        // X Scale
        //------------------
        private Keysight.SA.Data.IEnumParameter m_XScaleType = new EnumParameter<XScaleType>();
        /// <summary>
        /// This enum selects the Time or Distance axis for the VIEW4 window; its sibling above
        /// selects Carrier or Freq for VIEW2.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_XScaleTypeForCirView = new EnumParameter<XScaleTypeForCIR>();

        /// <summary>
        /// Frequency-typed parameters hold the MER-vs-frequency axis in Hz.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_XRefValueMERVsFreq = new Keysight.SA.Data.FrequencyParameter();
        private Keysight.SA.Data.IFrequencyParameter m_XScaleDivMERVsFreq = new Keysight.SA.Data.FrequencyParameter();

        /// <summary>
        /// Double-typed parameters hold the unitless subcarrier axis, shown with the "subcarr"
        /// suffix.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_XRefValueMERVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_XScaleDivMERVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IEnumParameter m_XRefPositionMERVsSubcarr = new EnumParameter<XRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_XAutoScalingMERVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        private Keysight.SA.Data.IFrequencyParameter m_XRefValueSpectrum = new Keysight.SA.Data.FrequencyParameter();
        private Keysight.SA.Data.IFrequencyParameter m_XScaleDivSpectrum = new Keysight.SA.Data.FrequencyParameter();
        private Keysight.SA.Data.IEnumParameter m_XRefPositionSpectrum = new EnumParameter<XRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_XAutoScalingSpectrum = new Keysight.SA.Data.BooleanParameter();

        private Keysight.SA.Data.IDoubleParameter m_XRefValueAmpVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_XScaleDivAmpVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IEnumParameter m_XRefPositionAmpVsSubcarr = new EnumParameter<XRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_XAutoScalingAmpVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        private Keysight.SA.Data.IDoubleParameter m_XRefValuePhaseVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_XScaleDivPhaseVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IEnumParameter m_XRefPositionPhaseVsSubcarr = new EnumParameter<XRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_XAutoScalingPhaseVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        private Keysight.SA.Data.IDoubleParameter m_XRefValueGDVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_XScaleDivGDVsSubcarr = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IEnumParameter m_XRefPositionGDVsSubcarr = new EnumParameter<XRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_XAutoScalingGDVsSubcarr = new Keysight.SA.Data.BooleanParameter();

        /// <summary>
        /// Time-typed parameters hold the error-vs-time axis in seconds.
        /// </summary>
        private Keysight.SA.Data.ITimeParameter m_XRefValueErrVsTime = new Keysight.SA.Data.TimeParameter();
        private Keysight.SA.Data.ITimeParameter m_XScaleDivErrVsTime = new Keysight.SA.Data.TimeParameter();
        private Keysight.SA.Data.IEnumParameter m_XRefPositionErrVsTime = new EnumParameter<XRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_XAutoScalingErrVsTime = new Keysight.SA.Data.BooleanParameter();

        /// <summary>
        /// The distance axis is a plain double, shown in metres through its suffix.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_XRefValueErrVsDistance = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_XScaleDivErrVsDistance = new Keysight.SA.Data.DoubleParameter();
        
        /// <summary>
        /// The MER-vs-time axis is a unitless double.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_XRefValueMERVsTime = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IDoubleParameter m_XScaleDivMERVsTime = new Keysight.SA.Data.DoubleParameter();
        private Keysight.SA.Data.IEnumParameter m_XRefPositionMERVsTime = new EnumParameter<XRefPosition>();
        private Keysight.SA.Data.IBooleanParameter m_XAutoScalingMERVsTime = new Keysight.SA.Data.BooleanParameter();

        /// <summary>
        /// Span is frequency-typed; its upper limit depends on the platform database read during
        /// initialization.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_Span = new FrequencyParameter();

    }
}

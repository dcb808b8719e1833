/*
 * Sets up the x-axis scale settings for the DTMB EVM measurement's trace windows. There is one
 * scale-type selector, and each trace gets a reference value and a per-division value; every trace
 * except MER vs frequency also gets a reference position and an auto-scaling flag. The parameter
 * objects are created by field initializers, which C# runs before the constructor body. The
 * constructor then stores the data dictionary, calls InitializeDataObjects to fill in keys,
 * ranges, defaults, step providers, accuracy and display text, and finally calls SetScpis to bind
 * each parameter to its SCPI command path. Per-trace parameters differ by axis kind: frequency for
 * MER vs frequency and spectrum, plain doubles counted in subcarriers, and time for error vs time.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// This factory defines data and state objects containing per measurement scale params
    /// </summary>
    [DesignerCategory("")]
    public class XScaleParamsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Passes the factory name to StateFactoryBase, then configures the parameters before
        /// binding them to SCPI paths, so every parameter already has its key, range and default
        /// when SetScpis runs.
        /// </summary>
        public XScaleParamsStateFactory(IDataDictionary data) : base("XScaleParamsStateFactory")
        {
            m_Data = data;
            InitializeDataObjects();
            SetScpis();
        }

        /// <summary>
        /// Initializes Parameters
        /// </summary>
        private void InitializeDataObjects()
        {
            #region X Scale Type
            // The scale type offers two members at indices 0 and 1, Carrier and Freq, with SCPI
            // mnemonics CARRier and FREQuency; the uppercase part of each mnemonic is its SCPI
            // short form.
            m_XScaleType.Key = "XScaleType"; // Do not localize
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Carrier, "Carrier", "CARRier", 0, true, true)); // Do not localize
            m_XScaleType.Members.Add(new EnumMemberInfo(XScaleType.Freq, "Freq", "FREQuency", 1, true, true)); // Do not localize
            // DefaultValue and Value are both set so the initial state equals the preset default;
            // the same pair of assignments follows every parameter below.
            m_XScaleType.DefaultValue = XScaleType.Carrier;
            m_XScaleType.Value = XScaleType.Carrier;
            #endregion

            #region X Scale Parameters For MER vs Freq

            // The numeric reference and per-division parameters all use SaveRecallType.PowerState,
            // while the auto-scaling flags below use SaveRecallType.State.
            m_XRefValueMERVsFreq.SaveRecallType = SaveRecallType.PowerState;
            m_XRefValueMERVsFreq.Key = "XRefValueMERVsFreq"; // Do not localize
            m_XRefValueMERVsFreq.MinValue = 0;
            // The reference frequency is limited to 0 Hz through 3e9 Hz and starts at 666000000
            // Hz, the same range and default the spectrum trace uses.
            m_XRefValueMERVsFreq.MaxValue = 3e9;
            m_XRefValueMERVsFreq.DefaultValue = 666000000;
            m_XRefValueMERVsFreq.Value = m_XRefValueMERVsFreq.DefaultValue;
            // RpgProvider moves the value in constant 10 kHz steps and StepProvider in constant 1
            // MHz steps, so one step from the 666 MHz default reaches 667 MHz, while one
            // RpgProvider increment reaches 666.01 MHz.
            m_XRefValueMERVsFreq.RpgProvider = new ConstantStepProvider(10000);
            m_XRefValueMERVsFreq.StepProvider = new ConstantStepProvider(1000000);
            m_XRefValueMERVsFreq.FormatString = "{0:A7} Hz";
            m_XRefValueMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsFreq.DisplayName = "X Ref";

            // The per-division frequency is limited to 1 Hz through 500000000 Hz and defaults to 1
            // MHz. Unlike the subcarrier parameters, it gets two separate ThreePPDStepProvider
            // instances rather than a shared field.
            m_XScaleDivMERVsFreq.SaveRecallType = SaveRecallType.PowerState;
            m_XScaleDivMERVsFreq.Key = "XScaleDivMERVsFreq"; // Do not localize
            m_XScaleDivMERVsFreq.MinValue = 1;
            m_XScaleDivMERVsFreq.MaxValue = 500000000;
            m_XScaleDivMERVsFreq.DefaultValue = 1000000;
            m_XScaleDivMERVsFreq.Value = m_XScaleDivMERVsFreq.DefaultValue;
            m_XScaleDivMERVsFreq.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivMERVsFreq.FormatString = "{0:A7} Hz";
            m_XScaleDivMERVsFreq.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsFreq.DisplayName = "X Scale/Div";
            #endregion

            #region X Scale Parameters For MER vs Subcarr
            // The subcarrier-axis reference value is limited to -5000 through 5000 and defaults to
            // 0. Like all four subcarrier traces, it uses the shared m_ConstantStepProvider10 and
            // m_SixPPDStepProvider instances instead of new ones.
            m_XRefValueMERVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XRefValueMERVsSubcarr.Key = "XRefValueMERVsSubcarr"; // Do not localize
            m_XRefValueMERVsSubcarr.MinValue = -5000;
            m_XRefValueMERVsSubcarr.MaxValue = 5000;
            m_XRefValueMERVsSubcarr.DefaultValue = 0;
            m_XRefValueMERVsSubcarr.Value = m_XRefValueMERVsSubcarr.DefaultValue;
            m_XRefValueMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            // "{0:F1}" is the standard .NET fixed-point format with one decimal, so the default 0
            // shows as "0.0". The unit text "subcarr" comes from FormattedValueSuffix rather than
            // from the format string, as the frequency parameters do with " Hz".
            m_XRefValueMERVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueMERVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivMERVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XScaleDivMERVsSubcarr.Key = "XScaleDivMERVsSubcarr"; // Do not localize
            m_XScaleDivMERVsSubcarr.MinValue = 1;
            m_XScaleDivMERVsSubcarr.MaxValue = 500;
            // Per-division width in subcarriers, limited to 1 through 500 with a default of 377.9.
            // It is formatted and stepped the same way as the reference value above.
            m_XScaleDivMERVsSubcarr.DefaultValue = 377.9;
            m_XScaleDivMERVsSubcarr.Value = m_XScaleDivMERVsSubcarr.DefaultValue;
            m_XScaleDivMERVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivMERVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivMERVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivMERVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivMERVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivMERVsSubcarr.DisplayName = "X Scale/Div";

            // The reference position has three members at indices 0 to 2 with SCPI mnemonics LEFT,
            // CENTer and RIGHt; each display name is the enum member's ToString text. The same
            // three-member list is repeated for every trace except MER vs frequency.
            m_XRefPositionMERVsSubcarr.Key = "XRefPositionMERVsSubcarr"; // Do not localize
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true)); // Do not localize
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true)); // Do not localize
            m_XRefPositionMERVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true)); // Do not localize

            // The reference defaults to the center of the axis here, as it does for spectrum and
            // error vs time; the amplitude, phase and group delay traces default to Left instead.
            m_XRefPositionMERVsSubcarr.DefaultValue = XRefPosition.Center;
            m_XRefPositionMERVsSubcarr.Value = m_XRefPositionMERVsSubcarr.DefaultValue;

            // Auto-scaling starts enabled. It is the only kind of per-trace parameter saved with
            // SaveRecallType.State rather than PowerState.
            m_XAutoScalingMERVsSubcarr.Key = "XAutoScalingMERVsSubcarr"; // Do not localize
            m_XAutoScalingMERVsSubcarr.DefaultValue = true;
            m_XAutoScalingMERVsSubcarr.Value = m_XAutoScalingMERVsSubcarr.DefaultValue;
            m_XAutoScalingMERVsSubcarr.SaveRecallType = SaveRecallType.State;
            #endregion

            #region X Scale Parameters For Spectrum

            // The spectrum trace repeats the MER vs frequency settings exactly: 0 to 3e9 Hz, a 666
            // MHz reference, 10 kHz and 1 MHz steps, 1 Hz to 500 MHz per division with a 1 MHz
            // default, and the same format and accuracy.
            m_XRefValueSpectrum.SaveRecallType = SaveRecallType.PowerState;
            m_XRefValueSpectrum.Key = "XRefValueSpectrum"; // Do not localize
            m_XRefValueSpectrum.MinValue = 0;
            m_XRefValueSpectrum.MaxValue = 3e9;
            m_XRefValueSpectrum.DefaultValue = 666000000;
            m_XRefValueSpectrum.Value = m_XRefValueSpectrum.DefaultValue;
            m_XRefValueSpectrum.RpgProvider = new ConstantStepProvider(10000);
            m_XRefValueSpectrum.StepProvider = new ConstantStepProvider(1000000);
            m_XRefValueSpectrum.FormatString = "{0:A7} Hz";
            m_XRefValueSpectrum.Accuracy = m_FixedAccuracy1;
            m_XRefValueSpectrum.DisplayName = "X Ref";

            m_XScaleDivSpectrum.SaveRecallType = SaveRecallType.PowerState;
            m_XScaleDivSpectrum.Key = "XScaleDivSpectrum"; // Do not localize
            m_XScaleDivSpectrum.MinValue = 1;
            m_XScaleDivSpectrum.MaxValue = 500000000;
            m_XScaleDivSpectrum.DefaultValue = 1000000;
            m_XScaleDivSpectrum.Value = m_XScaleDivSpectrum.DefaultValue;
            m_XScaleDivSpectrum.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivSpectrum.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivSpectrum.FormatString = "{0:A7} Hz";
            m_XScaleDivSpectrum.Accuracy = m_FixedAccuracy1;
            m_XScaleDivSpectrum.DisplayName = "X Scale/Div";

            m_XRefPositionSpectrum.Key = "XRefPositionSpectrum"; // Do not localize
            m_XRefPositionSpectrum.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true)); // Do not localize
            m_XRefPositionSpectrum.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true)); // Do not localize
            m_XRefPositionSpectrum.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true)); // Do not localize

            m_XRefPositionSpectrum.DefaultValue = XRefPosition.Center;
            m_XRefPositionSpectrum.Value = m_XRefPositionSpectrum.DefaultValue;

            m_XAutoScalingSpectrum.Key = "XAutoScalingSpectrum"; // Do not localize
            m_XAutoScalingSpectrum.DefaultValue = true;
            m_XAutoScalingSpectrum.Value = m_XAutoScalingSpectrum.DefaultValue;
            m_XAutoScalingSpectrum.SaveRecallType = SaveRecallType.State;
            #endregion

            #region X Scale Parameters For Amp vs Subcarr
            // The amplitude trace matches the MER vs subcarrier settings field for field, except
            // for the reference-position default set further down.
            m_XRefValueAmpVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XRefValueAmpVsSubcarr.Key = "XRefValueAmpVsSubcarr"; // Do not localize
            m_XRefValueAmpVsSubcarr.MinValue = -5000;
            m_XRefValueAmpVsSubcarr.MaxValue = 5000;
            m_XRefValueAmpVsSubcarr.DefaultValue = 0;
            m_XRefValueAmpVsSubcarr.Value = m_XRefValueAmpVsSubcarr.DefaultValue;
            m_XRefValueAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueAmpVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueAmpVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivAmpVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XScaleDivAmpVsSubcarr.Key = "XScaleDivAmpVsSubcarr"; // Do not localize
            m_XScaleDivAmpVsSubcarr.MinValue = 1;
            m_XScaleDivAmpVsSubcarr.MaxValue = 500;
            m_XScaleDivAmpVsSubcarr.DefaultValue = 377.9;
            m_XScaleDivAmpVsSubcarr.Value = m_XScaleDivAmpVsSubcarr.DefaultValue;
            m_XScaleDivAmpVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivAmpVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivAmpVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivAmpVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivAmpVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivAmpVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionAmpVsSubcarr.Key = "XRefPositionAmpVsSubcarr"; // Do not localize
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true)); // Do not localize
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true)); // Do not localize
            m_XRefPositionAmpVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true)); // Do not localize

            // The reference defaults to the left edge for this trace, and also for the phase and
            // group delay traces, rather than the center.
            m_XRefPositionAmpVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionAmpVsSubcarr.Value = m_XRefPositionAmpVsSubcarr.DefaultValue;

            m_XAutoScalingAmpVsSubcarr.Key = "XAutoScalingAmpVsSubcarr"; // Do not localize
            m_XAutoScalingAmpVsSubcarr.DefaultValue = true;
            m_XAutoScalingAmpVsSubcarr.Value = m_XAutoScalingAmpVsSubcarr.DefaultValue;
            m_XAutoScalingAmpVsSubcarr.SaveRecallType = SaveRecallType.State;

            #endregion

            #region X Scale Parameters For Phase vs Subcarr
            // The phase trace repeats the amplitude trace's values: a reference of -5000 to 5000
            // defaulting to 0, and 1 to 500 per division.
            m_XRefValuePhaseVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XRefValuePhaseVsSubcarr.Key = "XRefValuePhaseVsSubcarr"; // Do not localize
            m_XRefValuePhaseVsSubcarr.MinValue = -5000;
            m_XRefValuePhaseVsSubcarr.MaxValue = 5000;
            m_XRefValuePhaseVsSubcarr.DefaultValue = 0;
            m_XRefValuePhaseVsSubcarr.Value = m_XRefValuePhaseVsSubcarr.DefaultValue;
            m_XRefValuePhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValuePhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValuePhaseVsSubcarr.FormatString = "{0:F1}";
            m_XRefValuePhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValuePhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValuePhaseVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivPhaseVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XScaleDivPhaseVsSubcarr.Key = "XScaleDivPhaseVsSubcarr"; // Do not localize
            m_XScaleDivPhaseVsSubcarr.MinValue = 1;
            m_XScaleDivPhaseVsSubcarr.MaxValue = 500;
            m_XScaleDivPhaseVsSubcarr.DefaultValue = 377.9;
            m_XScaleDivPhaseVsSubcarr.Value = m_XScaleDivPhaseVsSubcarr.DefaultValue;
            m_XScaleDivPhaseVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivPhaseVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivPhaseVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivPhaseVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivPhaseVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivPhaseVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionPhaseVsSubcarr.Key = "XRefPositionPhaseVsSubcarr"; // Do not localize
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true)); // Do not localize
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true)); // Do not localize
            m_XRefPositionPhaseVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true)); // Do not localize

            m_XRefPositionPhaseVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionPhaseVsSubcarr.Value = m_XRefPositionPhaseVsSubcarr.DefaultValue;

            m_XAutoScalingPhaseVsSubcarr.Key = "XAutoScalingPhaseVsSubcarr"; // Do not localize
            m_XAutoScalingPhaseVsSubcarr.DefaultValue = true;
            m_XAutoScalingPhaseVsSubcarr.Value = m_XAutoScalingPhaseVsSubcarr.DefaultValue;
            m_XAutoScalingPhaseVsSubcarr.SaveRecallType = SaveRecallType.State;


            #endregion

            #region X Scale Parameters For GD vs Subcarr
            // The group delay trace follows the same pattern as the other subcarrier traces, with
            // ranges of -5000 to 5000 and 1 to 500 and the same shared step providers.
            m_XRefValueGDVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XRefValueGDVsSubcarr.Key = "XRefValueGDVsSubcarr"; // Do not localize
            m_XRefValueGDVsSubcarr.MinValue = -5000;
            m_XRefValueGDVsSubcarr.MaxValue = 5000;
            m_XRefValueGDVsSubcarr.DefaultValue = 0;
            m_XRefValueGDVsSubcarr.Value = m_XRefValueGDVsSubcarr.DefaultValue;
            m_XRefValueGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XRefValueGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XRefValueGDVsSubcarr.FormatString = "{0:F1}";
            m_XRefValueGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XRefValueGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XRefValueGDVsSubcarr.DisplayName = "X Ref";

            m_XScaleDivGDVsSubcarr.SaveRecallType = SaveRecallType.PowerState;
            m_XScaleDivGDVsSubcarr.Key = "XScaleDivGDVsSubcarr"; // Do not localize
            m_XScaleDivGDVsSubcarr.MinValue = 1;
            m_XScaleDivGDVsSubcarr.MaxValue = 500;
            m_XScaleDivGDVsSubcarr.DefaultValue = 377.8;
            m_XScaleDivGDVsSubcarr.Value = m_XScaleDivGDVsSubcarr.DefaultValue;
            m_XScaleDivGDVsSubcarr.RpgProvider = m_ConstantStepProvider10;
            m_XScaleDivGDVsSubcarr.StepProvider = m_SixPPDStepProvider;
            m_XScaleDivGDVsSubcarr.FormatString = "{0:F1}";
            m_XScaleDivGDVsSubcarr.Accuracy = m_FixedAccuracy1;
            m_XScaleDivGDVsSubcarr.FormattedValueSuffix = "subcarr";
            m_XScaleDivGDVsSubcarr.DisplayName = "X Scale/Div";

            m_XRefPositionGDVsSubcarr.Key = "XRefPositionGDVsSubcarr"; // Do not localize
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true)); // Do not localize
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true)); // Do not localize
            m_XRefPositionGDVsSubcarr.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true)); // Do not localize

            m_XRefPositionGDVsSubcarr.DefaultValue = XRefPosition.Left;
            m_XRefPositionGDVsSubcarr.Value = m_XRefPositionGDVsSubcarr.DefaultValue;

            m_XAutoScalingGDVsSubcarr.Key = "XAutoScalingGDVsSubcarr"; // Do not localize
            m_XAutoScalingGDVsSubcarr.DefaultValue = true;
            m_XAutoScalingGDVsSubcarr.Value = m_XAutoScalingGDVsSubcarr.DefaultValue;
            m_XAutoScalingGDVsSubcarr.SaveRecallType = SaveRecallType.State;

            #endregion

            #region X Scale Parameters For Err vs Time

            // The error-vs-time reference is a time in seconds limited to -20 through 20. Value is
            // set to the literal 0 rather than copied from DefaultValue, which gives the same
            // starting value.
            m_XRefValueErrVsTime.SaveRecallType = SaveRecallType.PowerState;
            m_XRefValueErrVsTime.Key = "XRefValueErrVsTime"; // Do not localize
            m_XRefValueErrVsTime.MinValue = -20;
            m_XRefValueErrVsTime.MaxValue = 20;
            m_XRefValueErrVsTime.DefaultValue = 0;
            m_XRefValueErrVsTime.Value = 0;
            // RpgProvider steps by 0.00001 s (10 µs) and StepProvider by 50e-6 s (50 µs), so one
            // step from 0 reaches 50 µs.
            m_XRefValueErrVsTime.RpgProvider = new ConstantStepProvider(0.00001);
            m_XRefValueErrVsTime.StepProvider = new ConstantStepProvider(50e-6);
            m_XRefValueErrVsTime.FormatString = "{0:A4}s";
            // Both time parameters use their own AccuracyFactory.Fixed(8) objects instead of the
            // shared m_FixedAccuracy1 that the frequency and subcarrier parameters use.
            m_XRefValueErrVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XRefValueErrVsTime.DisplayName = "X Ref";

            m_XScaleDivErrVsTime.SaveRecallType = SaveRecallType.PowerState;
            m_XScaleDivErrVsTime.Key = "XScaleDivErrVsTime"; // Do not localize
            // The per-division time is limited to 50 ns through 1 s and steps through separate
            // ThreePPDStepProvider instances, like the frequency per-division parameters.
            m_XScaleDivErrVsTime.MinValue = 50e-9;
            m_XScaleDivErrVsTime.MaxValue = 1;
            m_XScaleDivErrVsTime.DefaultValue = 4.999e-5; // slightly below 50 usec to avoid x axis labels overlapping
            m_XScaleDivErrVsTime.Value = m_XScaleDivErrVsTime.DefaultValue;
            m_XScaleDivErrVsTime.RpgProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsTime.StepProvider = new ThreePPDStepProvider();
            m_XScaleDivErrVsTime.FormatString = "{0:A4}s";
            m_XScaleDivErrVsTime.Accuracy = AccuracyFactory.Fixed(8);
            m_XScaleDivErrVsTime.DisplayName = "X Scale/Div";

            // Same three-member position list as the other traces, with Center as the default
            // below.
            m_XRefPositionErrVsTime.Key = "XRefPositionErrVsTime"; // Do not localize
            m_XRefPositionErrVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Left, XRefPosition.Left.ToString(), "LEFT", 0, true, true)); // Do not localize
            m_XRefPositionErrVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Center, XRefPosition.Center.ToString(), "CENTer", 1, true, true)); // Do not localize
            m_XRefPositionErrVsTime.Members.Add(new EnumMemberInfo(XRefPosition.Right, XRefPosition.Right.ToString(), "RIGHt", 2, true, true)); // Do not localize

            m_XRefPositionErrVsTime.DefaultValue = XRefPosition.Center;
            m_XRefPositionErrVsTime.Value = m_XRefPositionErrVsTime.DefaultValue;

            // Auto-scaling starts enabled and is saved with SaveRecallType.State, matching the
            // other traces' flags.
            m_XAutoScalingErrVsTime.Key = "XAutoScalingErrVsTime"; // Do not localize
            m_XAutoScalingErrVsTime.DefaultValue = true;
            m_XAutoScalingErrVsTime.Value = m_XAutoScalingErrVsTime.DefaultValue;
            m_XAutoScalingErrVsTime.SaveRecallType = SaveRecallType.State;
            #endregion
        }

        /// <summary>
        /// Sets Scpis
        /// </summary>
        private void SetScpis()
        {
            #region X Scale Parameters
            // Bracketed nodes such as [:SCALe] are optional in SCPI syntax. The scale type lives
            // on VIEW2 WINDow1, the same window as both MER traces.
            SetScpiCommand(m_XScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:TYPE"); // Do not localize

            #region For MER vs Freq
            // The MER vs frequency reference and per-division values share VIEW2 WINDow1 with the
            // subcarrier values. They are told apart by the FREQuency node, while the subcarrier
            // paths use the optional [:CARRier] node.
            SetScpiCommand(m_XRefValueMERVsFreq, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:RLEVel"); // Do not localize
            SetScpiCommand(m_XScaleDivMERVsFreq, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:FREQuency:PDIVision"); // Do not localize
            #endregion

            #region For MER vs Subcarr
            SetScpiCommand(m_XRefValueMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:RLEVel"); // Do not localize
            SetScpiCommand(m_XScaleDivMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe][:CARRier]:PDIVision"); // Do not localize
            // The reference position and coupling paths for VIEW2 WINDow1 carry no FREQuency or
            // CARRier node, and are bound only to the MER vs subcarrier parameters.
            SetScpiCommand(m_XRefPositionMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:RPOSition"); // Do not localize
            SetScpiCommand(m_XAutoScalingMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:X[:SCALe]:COUPle"); // Do not localize
            #endregion

            #region For Spectrum
            // The spectrum trace is bound to VIEW2 WINDow2, so its paths differ from the MER ones
            // only by window number.
            SetScpiCommand(m_XRefValueSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:RLEVel"); // Do not localize
            SetScpiCommand(m_XScaleDivSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:PDIVision"); // Do not localize
            SetScpiCommand(m_XRefPositionSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:RPOSition"); // Do not localize
            SetScpiCommand(m_XAutoScalingSpectrum, ":DISPlay:EVM:VIEW2:WINDow2:TRACe:X[:SCALe]:COUPle"); // Do not localize
            #endregion

            #region For Amp vs Subcarr
            // VIEW3 holds the three subcarrier traces in windows 1, 2 and 3: amplitude, phase and
            // group delay.
            SetScpiCommand(m_XRefValueAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel"); // Do not localize
            SetScpiCommand(m_XScaleDivAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision"); // Do not localize
            SetScpiCommand(m_XRefPositionAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition"); // Do not localize
            SetScpiCommand(m_XAutoScalingAmpVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle"); // Do not localize

            // Add aliases for legacy DTMB MEAS5
            SetScpiCommandAlias(m_XRefValueAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RLEVel"); // Do not localize
            // Each alias is bound to the same parameter object as its VIEW3 WINDow1 command, so a
            // value written through a VIEW5 path is the value read through the matching VIEW3
            // path.
            SetScpiCommandAlias(m_XScaleDivAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:PDIVision"); // Do not localize
            SetScpiCommandAlias(m_XRefPositionAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:RPOSition"); // Do not localize
            SetScpiCommandAlias(m_XAutoScalingAmpVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:X[:SCALe]:COUPle"); // Do not localize
            #endregion

            #region For Phase vs Subcarr
            // Phase vs subcarrier is bound to VIEW3 WINDow2, with the same four command leaves as
            // the amplitude trace.
            SetScpiCommand(m_XRefValuePhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel"); // Do not localize
            SetScpiCommand(m_XScaleDivPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision"); // Do not localize
            SetScpiCommand(m_XRefPositionPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition"); // Do not localize
            SetScpiCommand(m_XAutoScalingPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle"); // Do not localize
            #endregion

            #region For GD vs Subcarr
            // Group delay vs subcarrier is bound to VIEW3 WINDow3.
            SetScpiCommand(m_XRefValueGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel"); // Do not localize
            SetScpiCommand(m_XScaleDivGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision"); // Do not localize
            SetScpiCommand(m_XRefPositionGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition"); // Do not localize
            SetScpiCommand(m_XAutoScalingGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle"); // Do not localize
            #endregion

            #region For Err vs Time
            // Error vs time is bound to VIEW4 WINDow1, and gets no VIEW5 alias.
            SetScpiCommand(m_XRefValueErrVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:RLEVel"); // Do not localize
            SetScpiCommand(m_XScaleDivErrVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:PDIVision"); // Do not localize
            SetScpiCommand(m_XRefPositionErrVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition"); // Do not localize
            SetScpiCommand(m_XAutoScalingErrVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:X[:SCALe]:COUPle"); // Do not localize
            #endregion
            #endregion
        }

        #region Data Objects
        /// <summary>
        /// Holds the data dictionary that the constructor receives.
        /// </summary>
        private IDataDictionary m_Data;

        // RPG step providers
        ConstantStepProvider m_ConstantStepProvider10 = new ConstantStepProvider(10.0);
        /// <summary>
        /// Together with m_ConstantStepProvider10, this instance is shared by all eight subcarrier
        /// reference and per-division parameters: the constant-10 provider serves as RpgProvider
        /// and this one as StepProvider. Because field initializers run before the constructor
        /// body, both exist before InitializeDataObjects assigns them.
        /// </summary>
        SixPPDStepProvider m_SixPPDStepProvider = new SixPPDStepProvider();
        /// <summary>
        /// A single accuracy object shared by the frequency and subcarrier parameters; the two
        /// error-vs-time time parameters replace it with Fixed(8).
        /// </summary>
        FixedAccuracy m_FixedAccuracy1 = AccuracyFactory.Fixed(1);

        /// <summary>
        /// Selects between the Carrier and Freq scale types; it is bound to the VIEW2 WINDow1 TYPE
        /// command.
        /// </summary>
        IEnumParameter m_XScaleType = new EnumParameter<XScaleType>(false);

        /// <summary>
        /// Only the MER vs frequency trace has just two parameters, with no reference-position or
        /// auto-scaling parameter of its own.
        /// </summary>
        IFrequencyParameter m_XRefValueMERVsFreq = new FrequencyParameter();
        IFrequencyParameter m_XScaleDivMERVsFreq = new FrequencyParameter();

        /// <summary>
        /// The subcarrier-axis traces use plain double parameters whose unit comes from
        /// FormattedValueSuffix, while frequency and time axes use typed parameters.
        /// </summary>
        IDoubleParameter m_XRefValueMERVsSubcarr = new DoubleParameter();
        IDoubleParameter m_XScaleDivMERVsSubcarr = new DoubleParameter();
        IEnumParameter m_XRefPositionMERVsSubcarr = new EnumParameter<XRefPosition>(false);
        IBooleanParameter m_XAutoScalingMERVsSubcarr = new BooleanParameter();

        IFrequencyParameter m_XRefValueSpectrum = new FrequencyParameter();
        IFrequencyParameter m_XScaleDivSpectrum = new FrequencyParameter();
        IEnumParameter m_XRefPositionSpectrum = new EnumParameter<XRefPosition>(false);
        IBooleanParameter m_XAutoScalingSpectrum = new BooleanParameter();

        IDoubleParameter m_XRefValueAmpVsSubcarr = new DoubleParameter();
        IDoubleParameter m_XScaleDivAmpVsSubcarr = new DoubleParameter();
        IEnumParameter m_XRefPositionAmpVsSubcarr = new EnumParameter<XRefPosition>(false);
        IBooleanParameter m_XAutoScalingAmpVsSubcarr = new BooleanParameter();

        IDoubleParameter m_XRefValuePhaseVsSubcarr = new DoubleParameter();
        IDoubleParameter m_XScaleDivPhaseVsSubcarr = new DoubleParameter();
        IEnumParameter m_XRefPositionPhaseVsSubcarr = new EnumParameter<XRefPosition>(false);
        IBooleanParameter m_XAutoScalingPhaseVsSubcarr = new BooleanParameter();

        IDoubleParameter m_XRefValueGDVsSubcarr = new DoubleParameter();
        IDoubleParameter m_XScaleDivGDVsSubcarr = new DoubleParameter();
        IEnumParameter m_XRefPositionGDVsSubcarr = new EnumParameter<XRefPosition>(false);
        IBooleanParameter m_XAutoScalingGDVsSubcarr = new BooleanParameter();

        /// <summary>
        /// Time-typed parameters for the error-vs-time trace, using the seconds format "{0:A4}s".
        /// </summary>
        ITimeParameter m_XRefValueErrVsTime = new TimeParameter();
        ITimeParameter m_XScaleDivErrVsTime = new TimeParameter();
        IEnumParameter m_XRefPositionErrVsTime = new EnumParameter<XRefPosition>(false);
        IBooleanParameter m_XAutoScalingErrVsTime = new BooleanParameter();
        #endregion
    }
}

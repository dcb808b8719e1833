/*
 * Builds the display-scaling parameters for two analog demod trace windows and binds them to SCPI
 * nodes: keys ending in 4 (the RF envelope set) go to window 4 and keys ending in 5 (the Wav set)
 * go to window 5. The constructor runs DoStateFactoryDisplay, which creates each parameter with
 * its key, format, range, default and step providers, then calls Initialize. Initialize attaches
 * the SCPI paths only when the analog demod option is licensed. The Y reference-level parameters
 * share state with their scale-per-division partners: their arrow-key and knob providers hold a
 * reference to that partner and read its current Value on every step. The three nested provider
 * classes carry the step arithmetic for arrow keys and the knob.
 */
namespace BriroDor.Measurements.ADemod
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using BriroDor.Application;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;

    /// <summary>
    /// An empty DesignerCategory keeps the Windows Forms designer from treating this class as a
    /// designable component.
    /// </summary>
    [DesignerCategory("")]
    public class AttackTimeDisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Every field is created and configured before this constructor returns. The data
        /// dictionary is passed on only to the ScalePdivRpgProvider instances.
        /// </summary>
        public AttackTimeDisplayStateFactory(IDataDictionary data)
            : base("AttackTimeDisplayStateFactory")
        {
            // Configure the instance
            DoStateFactoryDisplay(data);
        }

        /// <summary>
        /// A single coupling flag serves both windows: SetupScpiCommand binds it to the window 4
        /// node and registers the window 5 node as an alias of the same parameter.
        /// </summary>
        private IBooleanParameter _xAxisCoupled;

        // RF Envelope Parameters
        // Staring with reference to Time Control's XRefLevel and XScalePerDiv
        // then re-declaring and configuring each parameter - in order to configure
        // the scpi command and RPG rates (originally copied from Amtd ...XRefLevel)
        private ITimeParameter _xRefLevel_RfEnv;
        /// <summary>
        /// Holds the horizontal time per division for window 4. Each knob tick changes it by a
        /// tenth of its current value.
        /// </summary>
        private ITimeParameter _xScalePerDiv_RfEnv;

        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow4:TRACe:X[:SCALe]:RPOSition
        /// IEEE recalled in instrument state
        /// </remarks>
        private IEnumParameter _xRefPosition_RfEnv;

        /// <summary>
        /// Vertical reference in dBm for window 4. Its step providers are set only after
        /// _yScalePerDiv_RfEnv exists.
        /// </summary>
        private IAmplitudeParameter _yRefLevel_RfEnv;
        /// <summary>
        /// Its current Value sets how far the window 4 reference level moves per arrow press and
        /// per knob tick.
        /// </summary>
        private IRelativeAmplitudeParameter _yScalePerDiv_RfEnv;
        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow4:TRACe:Y[:SCALe]:RPOSition
        /// IEEE recalled in instrument state
        /// </remarks>
        private IEnumParameter _yRefPosition_RfEnv;

        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow5:TRACe:X[:SCALe]:RLEVel
        /// IEEE recalled in instrument state
        /// </remarks>
        private ITimeParameter _xRefLevel_Wav;

        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow5:TRACe:X[:SCALe]:PDIVision
        /// IEEE recalled in instrument state
        /// </remarks>
        private ITimeParameter _xScalePerDiv_Wav;

        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow5:TRACe:X[:SCALe]:RPOSition
        /// IEEE recalled in instrument state
        /// </remarks>
        private IEnumParameter _xRefPosition_Wav;

        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow5:TRACe:Y[:SCALe]:RLEVel
        /// IEEE recalled in instrument state
        /// </remarks>
        private IFrequencyParameter _yRefLevel_Wav;

        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow5:TRACe:Y[:SCALe]:PDIVision
        /// IEEE recalled in instrument state
        /// </remarks>
        private IFrequencyParameter _yScalePerDiv_Wav;

        /// <remarks>
        /// Scpi node path is:
        ///     :DISPlay:FM:WINDow5:TRACe:Y[:SCALe]:RPOSition
        /// IEEE recalled in instrument state
        /// </remarks>
        private IEnumParameter _yRefPosition_Wav;

        /// <summary>
        /// The bandwidth, acquisition-time and start/stop-time parameters below are created here
        /// but SetupScpiCommand gives them no SCPI node.
        /// </summary>
        private IFrequencyParameter _actualInfoBw;
        private ITimeParameter _actualAcqTime;
        private ITimeParameter _xStartTime_RfEnv;
        private ITimeParameter _xStopTime_RfEnv;
        private ITimeParameter _xStartTime_Wav;
        private ITimeParameter _xStopTime_Wav;
        private ITimeParameter _actualStartTime;

        /// <summary>
        /// These static rates are shared by every instance and by both windows. The Wav Y
        /// parameters use a literal 24 instead, so changing these fields does not affect them.
        /// </summary>
        private static int _refLevelRpgRate = 24;
        private static int _scalePdivRpgRate = 24;
        /// <summary>
        /// Each block creates one parameter and sets its key, format, limits and default. Order
        /// matters in two places: the reference-level providers are attached after both scale
        /// parameters exist, and the stop times copy _actualAcqTime after it is configured.
        /// </summary>
        private void DoStateFactoryDisplay(IDataDictionary data)
        {
            _xAxisCoupled = new BooleanParameter();
            {
                this._xAxisCoupled.Key = "XAxisCoupled";
                this._xAxisCoupled.DisabledErrorMessage = "";
                this._xAxisCoupled.FormatProvider = null;
                this._xAxisCoupled.FormattedValue = "Off";
                // The coupling flag starts on, both as its default and as its current value.
                this._xAxisCoupled.DefaultValue = true;
                this._xAxisCoupled.Value = true;
            }

            // ***** RF Envelope Parameters **********************************

            // Staring with reference to Time Control's XRefLevel and XScalePerDiv
            // then re-declaring each parameter- in order to configure the scpi
            // command (Window4, Trace:X not Window5, Trace:X) (originally copied
            // from Amtd ...XRefLevel)

            _xRefLevel_RfEnv = new TimeParameter();
            {
                // The trailing 4 pairs this key with the window 4 node bound in SetupScpiCommand.
                // The Wav copy of this parameter uses the same settings with a trailing 5.
                this._xRefLevel_RfEnv.Key = "XReferenceLevel4";
                this._xRefLevel_RfEnv.FormatString = "{0:A4}s";
                this._xRefLevel_RfEnv.FormattedValue = "-10.000 s";
                this._xRefLevel_RfEnv.DisplayName = "Ref Value";

                // The horizontal reference may lie anywhere from -100 s to +100 s.
                this._xRefLevel_RfEnv.MaxValue = 100.0;
                this._xRefLevel_RfEnv.MinValue = -100.0;

                // RPG config
                this._xRefLevel_RfEnv.StepProvider = new LinearSequenceProvider(0.2e-3);
                // The arrow-key and knob sequences both use 0.2e-3, the same figure as the default
                // time scale per division.
                this._xRefLevel_RfEnv.RpgProvider = new LinearSequenceProvider(0.2e-3);
                this._xRefLevel_RfEnv.RpgTicksPerRevolution = _refLevelRpgRate;
                this._xRefLevel_RfEnv.DefaultValue = 0.0;
                this._xRefLevel_RfEnv.Value = 0.0;
                // Every parameter here that sets SaveRecallType uses the same value. The two Wav
                // Y-scale parameters and _actualInfoBw leave it unset.
                this._xRefLevel_RfEnv.SaveRecallType = 22;
            }

            _xScalePerDiv_RfEnv = new TimeParameter();
            {
                this._xScalePerDiv_RfEnv.Key = "XScalePerDiv4";
                this._xScalePerDiv_RfEnv.DisplayName = "Scale/Div";
                this._xScalePerDiv_RfEnv.FormatString = "{0:A4}s";
                this._xScalePerDiv_RfEnv.FormattedValue = "1.0 s";

                // The time scale is limited to 1 ns through 10 s per division.
                this._xScalePerDiv_RfEnv.MaxValue = 10.0;
                this._xScalePerDiv_RfEnv.MinValue = 1.0e-9;

                // RPG config
                this._xScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
                // Each knob tick adds a tenth of the current value. For example, two ticks from
                // 0.2e-3 s give 0.24e-3 s.
                this._xScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
                this._xScalePerDiv_RfEnv.RpgTicksPerRevolution = _scalePdivRpgRate;
                // The default is 0.2 ms per division.
                this._xScalePerDiv_RfEnv.DefaultValue = 0.2e-3;
                this._xScalePerDiv_RfEnv.Value = 0.2e-3;
                this._xScalePerDiv_RfEnv.SaveRecallType = 22;
            }

            _xRefPosition_RfEnv = new EnumParameter<XRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            {
                this._xRefPosition_RfEnv.Key = "XReferencePosition4";
                // The horizontal reference sits at the left edge by default.
                this._xRefPosition_RfEnv.DefaultValue = XRefPosition.Left;
                this._xRefPosition_RfEnv.Value = XRefPosition.Left;
                this._xRefPosition_RfEnv.SaveRecallType = 22;
            }

            _yRefLevel_RfEnv = new AmplitudeParameter();
            {
                this._yRefLevel_RfEnv.Key = "ReferenceLevel4";
                this._yRefLevel_RfEnv.DisplayName = "Ref Value";
                this._yRefLevel_RfEnv.FormatString = "{0:A4}dBm";
                this._yRefLevel_RfEnv.FormattedValue = "-10.000 dBm";
                // The reference level may be set from -250 dBm to +250 dBm.
                this._yRefLevel_RfEnv.MaxValue = 250.0;
                this._yRefLevel_RfEnv.MinValue = -250.0;

                // RPG config
                this._yRefLevel_RfEnv.RpgTicksPerRevolution = _refLevelRpgRate;
                // The default is 10 dBm.
                this._yRefLevel_RfEnv.DefaultValue = 1.0e+1;
                this._yRefLevel_RfEnv.Value = 1.0e+1;
                this._yRefLevel_RfEnv.SaveRecallType = 22;
            }

            _yScalePerDiv_RfEnv = new RelativeAmplitudeParameter();
            {
                this._yScalePerDiv_RfEnv.Key = "YScalePerDiv4";
                this._yScalePerDiv_RfEnv.DisplayName = "Scale/Div";
                this._yScalePerDiv_RfEnv.FormatString = "{0:A4}dB";
                // The vertical scale may be set from 0.1 dB to 20 dB per division.
                this._yScalePerDiv_RfEnv.MaxValue = 20.0;
                this._yScalePerDiv_RfEnv.MinValue = 0.1;

                //RPG config
                this._yScalePerDiv_RfEnv.StepProvider = new ThreePPDStepProvider();
                this._yScalePerDiv_RfEnv.RpgProvider = new ScalePdivRpgProvider(data);
                this._yScalePerDiv_RfEnv.RpgTicksPerRevolution = _scalePdivRpgRate;
                // With this 10 dB default, an arrow press moves the window 4 reference level by 10
                // dB and each knob tick moves it by 1 dB.
                this._yScalePerDiv_RfEnv.DefaultValue = 1.0e+1;
                this._yScalePerDiv_RfEnv.Value = 1.0e+1;
                this._yScalePerDiv_RfEnv.SaveRecallType = 22;
            }

            _yRefPosition_RfEnv = new EnumParameter<YRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            {
                this._yRefPosition_RfEnv.Key = "YReferencePosition4";
                // The vertical reference sits at the centre line by default.
                this._yRefPosition_RfEnv.DefaultValue = YRefPosition.Center;
                this._yRefPosition_RfEnv.Value = YRefPosition.Center;
                this._yRefPosition_RfEnv.SaveRecallType = 22;
            }

            // ***** Wav parameters ********************************************

            // Staring with reference to Time Control's XRefLevel and XScalePerDiv
            // then re-declaring each parameter - in order to configure the scpi
            // command (Window5, Trace:X not Window4, Trace:X) (originally copied
            // from Amtd ...XRefLevel)

            _xRefLevel_Wav = new TimeParameter();
            {
                // This block repeats the window 4 time-reference setup under a key ending in 5, so
                // window 5 keeps its own independent value.
                this._xRefLevel_Wav.Key = "XReferenceLevel5";
                this._xRefLevel_Wav.FormatString = "{0:A4}s";
                this._xRefLevel_Wav.FormattedValue = "-10.000 s";
                this._xRefLevel_Wav.DisplayName = "Ref Value";

                this._xRefLevel_Wav.MaxValue = 100.0;
                this._xRefLevel_Wav.MinValue = -100.0;

                //RPG Config
                this._xRefLevel_Wav.StepProvider = new LinearSequenceProvider(0.2e-3);
                this._xRefLevel_Wav.RpgProvider = new LinearSequenceProvider(0.2e-3);
                this._xRefLevel_Wav.RpgTicksPerRevolution = _refLevelRpgRate;
                this._xRefLevel_Wav.DefaultValue = 0.0;
                this._xRefLevel_Wav.Value = 0.0;
                this._xRefLevel_Wav.SaveRecallType = 22;
            }

            _xScalePerDiv_Wav = new TimeParameter();
            {
                // Same limits, default and providers as XScalePerDiv4, but this copy is stored
                // separately for window 5.
                this._xScalePerDiv_Wav.Key = "XScalePerDiv5";
                this._xScalePerDiv_Wav.DisplayName = "Scale/Div";
                this._xScalePerDiv_Wav.FormatString = "{0:A4}s";
                this._xScalePerDiv_Wav.FormattedValue = "1.0 s";

                this._xScalePerDiv_Wav.MaxValue = 10.0;
                this._xScalePerDiv_Wav.MinValue = 1.0e-9;

                //RPG Config
                this._xScalePerDiv_Wav.StepProvider = new ThreePPDStepProvider();
                this._xScalePerDiv_Wav.RpgProvider = new ScalePdivRpgProvider(data);
                this._xScalePerDiv_Wav.RpgTicksPerRevolution = _scalePdivRpgRate;
                this._xScalePerDiv_Wav.DefaultValue = 0.2e-3;
                this._xScalePerDiv_Wav.Value = 0.2e-3;
                this._xScalePerDiv_Wav.SaveRecallType = 22;
            }

            _xRefPosition_Wav = new EnumParameter<XRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            {
                this._xRefPosition_Wav.Key = "XReferencePosition5";
                // Window 5 also starts with its horizontal reference at the left edge.
                this._xRefPosition_Wav.DefaultValue = XRefPosition.Left;
                this._xRefPosition_Wav.Value = XRefPosition.Left;
                this._xRefPosition_Wav.SaveRecallType = 22;
            }

            // The window 5 vertical axis is in hertz, unlike the dBm axis of window 4.
            _yRefLevel_Wav = new FrequencyParameter();
            {
                this._yRefLevel_Wav.Key = "ReferenceLevel5";
                this._yRefLevel_Wav.DisplayName = "Ref Level";
                this._yRefLevel_Wav.FormatString = "{0:A4}Hz";
                this._yRefLevel_Wav.Accuracy = AccuracyFactory.Fixed(4);
                // The reference level may be set from -1e10 Hz to +1e10 Hz.
                this._yRefLevel_Wav.MinValue = -1.0e+10;
                this._yRefLevel_Wav.MaxValue = 1.0e+10;
                // DefaultValue is assigned first, and the same 0.0 then becomes the current Value.
                this._yRefLevel_Wav.Value = this._yRefLevel_Wav.DefaultValue = 0.0;
                this._yRefLevel_Wav.RpgTicksPerRevolution = 24;
            }

            _yScalePerDiv_Wav = new FrequencyParameter();
            {
                this._yScalePerDiv_Wav.Key = "YScalePerDiv5";
                this._yScalePerDiv_Wav.DisplayName = "Scale/Div";
                // The scale may be set from 1 Hz to 1 GHz per division and defaults to 15 kHz.
                // Arrow keys and the knob use different sequence providers.
                this._yScalePerDiv_Wav.FormatString = "{0:A13}Hz";
                this._yScalePerDiv_Wav.FormattedValue = "1.000000000 GHz";
                this._yScalePerDiv_Wav.Accuracy = AccuracyFactory.Fixed(0);
                this._yScalePerDiv_Wav.MinValue = 1;
                this._yScalePerDiv_Wav.MaxValue = 1.0e+9;
                // With this 15 kHz default, an arrow press moves the Wav reference level by 15 kHz
                // and each knob tick moves it by 1.5 kHz.
                this._yScalePerDiv_Wav.Value = this._yScalePerDiv_Wav.DefaultValue = 15000.0;
                this._yScalePerDiv_Wav.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125);
                this._yScalePerDiv_Wav.RpgTicksPerRevolution = 24;
                this._yScalePerDiv_Wav.RpgProvider = new LogarithmicSequenceProvider(30);
            }

            _yRefPosition_Wav = new EnumParameter<YRefPosition>(true, EnumUtils.GetEnumNullableDisplayName);
            {
                this._yRefPosition_Wav.Key = "YReferencePosition5";
                // The default uses the HUndrded member as it is spelled.
                this._yRefPosition_Wav.DefaultValue = YRefPosition.HUndrded;
                this._yRefPosition_Wav.Value = YRefPosition.HUndrded;
                this._yRefPosition_Wav.SaveRecallType = 22;
            }

            // added to pick up RLevel stepping correction...
            this._yRefLevel_RfEnv.StepProvider = new RefLevelStepProvider(_yScalePerDiv_RfEnv);
            this._yRefLevel_RfEnv.RpgProvider = new RefLevelRpgProvider(_yScalePerDiv_RfEnv);
            this._yRefLevel_Wav.StepProvider = new RefLevelStepProvider(this._yScalePerDiv_Wav);
            this._yRefLevel_Wav.RpgProvider = new RefLevelRpgProvider(this._yScalePerDiv_Wav);

            // The bandwidth may be set from 10 Hz to 160 MHz and defaults to 100 kHz.
            _actualInfoBw = new FrequencyParameter();
            {
                this._actualInfoBw.Key = "ActualInfoBandwidth";
                this._actualInfoBw.FormatString = "{0:A5}Hz";
                this._actualInfoBw.DisplayName = "Digital IF BW";
                this._actualInfoBw.FormattedValue = "1.0000 kHz";
                this._actualInfoBw.MaxValue = 1.6e+8;
                this._actualInfoBw.MinValue = 10.0;
                this._actualInfoBw.Value = this._actualInfoBw.DefaultValue = 1.0e+5;
            }

            // The acquisition time may be set from 1 µs to 100 s. Whatever default and value it
            // holds after this block is what the two stop-time parameters copy.
            _actualAcqTime = new TimeParameter();
            {
                this._actualAcqTime.Key = "ActualAcquisitionTime";
                this._actualAcqTime.FormatString = "{0:A5}s";
                this._actualAcqTime.DisplayName = "Meas Time";
                this._actualAcqTime.FormattedValue = "0.0 s";
                this._actualAcqTime.MaxValue = 100.0;
                this._actualAcqTime.MinValue = 1e-6;
                this._actualAcqTime.DefaultValue = this._actualAcqTime.DefaultValue;
                this._actualAcqTime.Value = this._actualAcqTime.Value;
                this._actualAcqTime.SaveRecallType = 22;
            }
            // The window 4 start time may be set from -1 s to 1000 s and defaults to 0.
            _xStartTime_RfEnv = new TimeParameter();
            {
                this._xStartTime_RfEnv.Key = "XStartTime4";
                this._xStartTime_RfEnv.FormatString = "{0:A5}s";
                this._xStartTime_RfEnv.DisplayName = "Start Time";
                this._xStartTime_RfEnv.FormattedValue = "0.0 s";
                this._xStartTime_RfEnv.MaxValue = 1000.0;
                this._xStartTime_RfEnv.MinValue = -1.0;
                this._xStartTime_RfEnv.DefaultValue = 0.0;
                this._xStartTime_RfEnv.Value = 0.0;
                this._xStartTime_RfEnv.SaveRecallType = 22;
            }

            _xStopTime_RfEnv = new TimeParameter();
            {
                this._xStopTime_RfEnv.Key = "XStopTime4";
                this._xStopTime_RfEnv.FormatString = "{0:A5}s";
                this._xStopTime_RfEnv.DisplayName = "Stop Time";
                this._xStopTime_RfEnv.FormattedValue = "0.0 s";
                // The stop times take their limits, default and current value from _actualAcqTime
                // once, at this point. This must come after the _actualAcqTime block.
                this._xStopTime_RfEnv.MaxValue = this._actualAcqTime.MaxValue;
                this._xStopTime_RfEnv.MinValue = this._actualAcqTime.MinValue;
                this._xStopTime_RfEnv.DefaultValue = this._actualAcqTime.DefaultValue;
                this._xStopTime_RfEnv.Value = this._actualAcqTime.Value;
                this._xStopTime_RfEnv.SaveRecallType = 22;
            }

            // Window 5 start time, with the same limits as window 4.
            _xStartTime_Wav = new TimeParameter();
            {
                this._xStartTime_Wav.Key = "XStartTime5";
                this._xStartTime_Wav.FormatString = "{0:A5}s";
                this._xStartTime_Wav.DisplayName = "Start Time";
                this._xStartTime_Wav.FormattedValue = "0.0 s";
                this._xStartTime_Wav.MaxValue = 1000.0;
                this._xStartTime_Wav.MinValue = -1.0;
                this._xStartTime_Wav.DefaultValue = 0.0;
                this._xStartTime_Wav.Value = 0.0;
                this._xStartTime_Wav.SaveRecallType = 22;
            }

            _xStopTime_Wav = new TimeParameter();
            {
                this._xStopTime_Wav.Key = "XStopTime5";
                this._xStopTime_Wav.FormatString = "{0:A5}s";
                this._xStopTime_Wav.DisplayName = "Stop Time";
                this._xStopTime_Wav.FormattedValue = "0.0 s";
                // Like XStopTime4, this copies _actualAcqTime's limits and values once, when this
                // line runs.
                this._xStopTime_Wav.MaxValue = this._actualAcqTime.MaxValue;
                this._xStopTime_Wav.MinValue = this._actualAcqTime.MinValue;
                this._xStopTime_Wav.DefaultValue = this._actualAcqTime.DefaultValue;
                this._xStopTime_Wav.Value = this._actualAcqTime.Value;
                this._xStopTime_Wav.SaveRecallType = 22;
            }

            // This start time allows ±1000 s, unlike the window start times, which go from -1 s to
            // 1000 s.
            _actualStartTime = new TimeParameter();
            {
                this._actualStartTime.Key = "ActualStartTime";
                this._actualStartTime.FormatString = "{0:A5}s";
                this._actualStartTime.DisplayName = "Start Time";
                this._actualStartTime.FormattedValue = "0.0 s";
                this._actualStartTime.MaxValue = 1.0e+3;
                this._actualStartTime.MinValue = -1.0e+3;
                this._actualStartTime.DefaultValue = 0.0;
                this._actualStartTime.Value = 0.0;
                this._actualStartTime.SaveRecallType = 22;
            }

            // SCPI binding runs last, so every parameter passed to SetScpiCommand has already been
            // created.
            Initialize();
        }

        private void Initialize()
        {
            // Without the analog demod licence, no SCPI node is bound to any of these parameters.
            if (LicenseUtils.IsOptionAFPLicensed)
            {
                // This prefix is prepended to every node path built in SetupScpiCommand.
                String aftr = ":DISPlay:FM";    // Analog demod option

                SetupScpiCommand(aftr);
            }
        }

        /// <summary>
        /// Builds each node path by appending a window and axis suffix to node. For example,
        /// ":DISPlay:FM" plus the suffix gives ":DISPlay:FM:WINDow4:TRACe:X[:SCALe]:RLEVel".
        /// </summary>
        protected void SetupScpiCommand(String node)
        {
            // these commands use defaults for post processing
            this.SetScpiCommand(_xAxisCoupled, node + ":WINDow4:TRACe:X[:SCALe]:COUPle", true, true);
            // Registering the window 5 path as an alias means both coupling commands read and
            // write the one _xAxisCoupled parameter.
            this.SetScpiCommandAlias(_xAxisCoupled, node + ":WINDow5:TRACe:X[:SCALe]:COUPle", true, true);

            // The window 4 commands bind the six RF envelope parameters: X and Y reference level,
            // scale per division and reference position.
            this.SetScpiCommand(_xRefLevel_RfEnv, node + ":WINDow4:TRACe:X[:SCALe]:RLEVel", true, true);
            this.SetScpiCommand(_xScalePerDiv_RfEnv, node + ":WINDow4:TRACe:X[:SCALe]:PDIVision", true, true);
            this.SetScpiCommand(_xRefPosition_RfEnv, node + ":WINDow4:TRACe:X[:SCALe]:RPOSition", true, true);
            this.SetScpiCommand(_yRefLevel_RfEnv, node + ":WINDow4:TRACe:Y[:SCALe]:RLEVel", true, true);
            this.SetScpiCommand(_yScalePerDiv_RfEnv, node + ":WINDow4:TRACe:Y[:SCALe]:PDIVision", true, true);
            this.SetScpiCommand(_yRefPosition_RfEnv, node + ":WINDow4:TRACe:Y[:SCALe]:RPOSition", true, true);

            // The window 5 commands bind the matching six Wav parameters.
            this.SetScpiCommand(_xRefLevel_Wav, node + ":WINDow5:TRACe:X[:SCALe]:RLEVel", true, true);
            this.SetScpiCommand(_xScalePerDiv_Wav, node + ":WINDow5:TRACe:X[:SCALe]:PDIVision", true, true);
            this.SetScpiCommand(_xRefPosition_Wav, node + ":WINDow5:TRACe:X[:SCALe]:RPOSition", true, true);
            this.SetScpiCommand(_yRefLevel_Wav, node + ":WINDow5:TRACe:Y[:SCALe]:RLEVel", true, true);
            this.SetScpiCommand(_yScalePerDiv_Wav, node + ":WINDow5:TRACe:Y[:SCALe]:PDIVision", true, true);
            this.SetScpiCommand(_yRefPosition_Wav, node + ":WINDow5:TRACe:Y[:SCALe]:RPOSition", true, true);
        }

        /// <summary>
        /// INumericStepProvider for Scale Per Div RPG
        /// </summary>
        public class ScalePdivRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            #region Constructors (1)

            /// <summary>
            /// Constructor of ScalePdivRpgProvider
            /// </summary>
            /// <param name="state">The IDataDictionary that manages the current set of state variables</param>
            public ScalePdivRpgProvider(IDataDictionary state)
            {
            }

            #endregion Constructors

            #region Methods (1)

            // Public Methods (1)

            /// <summary>
            /// Return the next value, stepping by a tenth of the current value per tick
            /// </summary>
            /// <param name="curVal">Current Value</param>
            /// <param name="numTicks">The number of steps in the RPG</param>
            /// <returns>Next Value</returns>
            public double GetNextValue(double curVal, int numTicks)
            {
                // The step grows with the current value, so one tick moves about 10% at any scale.
                // From 1.0, +1 tick gives 1.1, -1 gives 0.9, and -10 gives 0; nothing here clamps
                // the result.
                double stepSize = curVal / 10.0;
                double diff = numTicks * stepSize;
                return curVal + diff;
            }

            #endregion Methods
        }
        
        //This class is used for step sizing only when we change Value using Arrow(▲) key,
        //not the rotary knob... so Rpg ticks will use RefLevelRpgProvider
        #region RefLevelStepProvider class

        /// <summary>
        /// INumericStepProvider for Reference Level arrow key "stepping"
        /// </summary>
        public class RefLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            #region private vars

            /// <summary>
            /// Holds the scale-per-division parameter whose live Value sets the step size.
            /// </summary>
            private IDoubleParameter m_ScaleDiv;

            #endregion

            #region Constructors (1)

            /// <summary>
            /// Constructor of RefLevelStepProvider
            /// </summary>
            /// <param name="scaleDiv">The scale per division parameter for this display control</param>
            public RefLevelStepProvider(IDoubleParameter scaleDiv)
            {
                this.m_ScaleDiv = scaleDiv;
            }

            #endregion Constructors

            #region Methods (1)

            // Public Methods (1)

            /// <summary>
            /// Return the next value (with increment)
            /// </summary>
            /// <param name="curVal">Current Value</param>
            /// <param name="stepCount">The number of steps in the array</param>
            /// <returns>Next Value</returns>
            public double GetNextValue(double curVal, int stepCount)
            {
                // The step is one full division at the current scale. For example, at 10 dB per
                // division a reference of 10 dBm steps to 20 or 0.
                double stepSize = this.m_ScaleDiv.Value;
                double value = 0;

                // Only the sign of stepCount is used. A count of -3 still moves one division down,
                // and zero moves up.
                if (stepCount < 0)
                {
                    value = curVal - stepSize;
                }
                else
                {
                    value = curVal + stepSize;
                }

                return value;
            }

            #endregion Methods
        }

        //This class is for changing step size for RefLevel parameter when using
        //rotary knob.
        //We also perform specific step sizing under GetNextValue when using Arrow keys
        //see RefLevelStepProvider
        /// <summary>
        /// INumericStepProvider for Reference Level with RPG
        /// </summary>
        public class RefLevelRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            #region private vars

            /// <summary>
            /// Holds the scale-per-division parameter whose live Value is read on every knob tick.
            /// </summary>
            private IDoubleParameter m_ScaleDiv;

            #endregion

            #region Constructors (1)

            /// <summary>
            /// Constructor of RefLevelRpgProvider
            /// </summary>
            /// <param name="scaleDiv">The scale per division parameter for this display control</param>
            public RefLevelRpgProvider(IDoubleParameter scaleDiv)
            {
                this.m_ScaleDiv = scaleDiv;
            }

            #endregion Constructors

            #region Methods (1)

            // Public Methods (1)

            /// <summary>
            /// Return the next value, stepping by a tenth of the scale per division per tick
            /// </summary>
            /// <param name="curVal">Current Value</param>
            /// <param name="numTicks">The number of steps in the RPG</param>
            /// <returns>Next Value</returns>
            public double GetNextValue(double curVal, int numTicks)
            {
                // Each tick moves a tenth of a division, and the move scales with the tick count.
                // At 10 dB per division, 3 ticks from 10 dBm give 13 dBm, and -3 ticks give 7 dBm.
                double stepSize = this.m_ScaleDiv.Value / 10.0;
                double diff = numTicks * stepSize;
                return curVal + diff;
            }

            #endregion Methods
        }
        #endregion RefLevelStepProvider class
    }
}

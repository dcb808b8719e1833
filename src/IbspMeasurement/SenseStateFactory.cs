/*
 * Builds the sense parameters for an in-band spurious measurement, among them bandwidths, filter
 * shape, method, span, preamp, mask position, detector, gate delay, sweep time, sync interval and
 * sweep points. The constructor gives each parameter its range, default, format, knob and step
 * behaviour, save/recall group and SCPI headers, most of them built from the MeasNode argument.
 * Sweep time and sweep points reuse parameters already in the data dictionary when present, so
 * they are shared with whatever put them there. A preset action placed in the dictionary calls
 * StandSetting, which resets the current measurement's parameters by key and restarts it. Two
 * nested step providers supply the span and sweep-time stepping.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Linq;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI;
using CCL = Keysight.Ccl.Api;
using BriroDor.Data;

namespace BriroDor.Measurements.IbspMeasurement {
    [DesignerCategory("")]
    public class SenseStateFactory : StateFactoryBase {
        #region private variables

        /// <summary>
        /// RBW and VBW share one explicit knob and step sequence built in the constructor, so a
        /// change to that table moves both.
        /// </summary>
        private IFrequencyParameter m_RBW;
        private IFrequencyParameter m_VBW;
        private IEnumParameter m_RBWShape;
        private IEnumParameter m_measMethod;
        private IDoubleParameter m_fftOverlapFactor;
        private ImmediateAction m_standSetting;
        private IFrequencyParameter m_span;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private IBooleanParameter m_MaskPositionAuto;
        private IEnumParameter m_MaskPositionType;
        private IEnumParameter m_detectType;
        private ITimeParameter m_TimeGuardDelay;
        private ITimeParameter m_binSweepTime;
        private IFrequencyParameter m_syncStep;
        private IIntParameter m_sweepPoints;
        private IBooleanParameter m_sweepPointsAuto;
        #endregion

        /// <summary>
        /// The data dictionary must hold a Hashtable under "PlatformDatabase" with a double array
        /// under "RbwFlattopTable"; otherwise the "as" cast yields null and the indexing on the
        /// next line throws NullReferenceException.
        /// </summary>
        public SenseStateFactory(IDataDictionary data, ApplicationBase app, string MeasNode) : base("IbspSenseStateFactory") {
            Hashtable platformDB = data["PlatformDatabase"] as Hashtable;
            // The flat-top RBW table is extended through InfoBwUtils with the six-PPD sequence,
            // and the result becomes the only list of values the RBW and VBW knob and step keys
            // move through.
            double[] extendedRbwFlatTopArray = InfoBwUtils.ExtendSequenceForBBIQ(platformDB["RbwFlattopTable"] as double[], platformDB, CommonPPDSequence.sixPPD);
            ExplicitSequenceProvider rbwSequenceProviderNoZeroLimit = new ExplicitSequenceProvider(new ExplicitSequence<double>(extendedRbwFlatTopArray));

            m_RBW = new FrequencyParameter();
            m_RBW.CustomerVisible = true;
            m_RBW.DisplayName = SoftpanelResources.ResBw; // RBW caption in softkey
            m_RBW.EntryQuantizer = null;
            m_RBW.FormatString = "{0:A5}Hz";
            m_RBW.Key = "Resolution Band Width";
            // RBW accepts 1 Hz to 8 MHz and starts at its 100 kHz default; StandSetting later
            // writes the same 100 kHz.
            m_RBW.MinValue = 1;
            m_RBW.MaxValue = 8e6;
            m_RBW.DefaultValue = 100e3;

            // the followings customize RBW as ibsp specific
            // RPG having SIX_PPD
            m_RBW.RpgProvider = rbwSequenceProviderNoZeroLimit;
            // A full knob turn of 24 ticks walks 24 entries of the explicit sequence.
            m_RBW.RpgTicksPerRevolution = 24; // ditto above
            m_RBW.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; // For BT only; previously "none"
            m_RBW.StepProvider = rbwSequenceProviderNoZeroLimit;
            m_RBW.Value = m_RBW.DefaultValue;
            // Both the BANDwidth and BWIDth spellings are registered for the same parameter, so
            // either header sets RBW; with MeasNode "IBSPurious" the first becomes
            // "[:SENSe]:IBSPurious:BANDwidth[:RESolution]".
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BANDwidth" + "[:RESolution]");
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BWIDth" + "[:RESolution]");

            m_VBW = new FrequencyParameter();
            m_VBW.CustomerVisible = true;
            m_VBW.DisplayName = SoftpanelResources.VideoBw;
            m_VBW.EntryQuantizer = null;
            m_VBW.FormatString = "{0:A5}Hz";
            m_VBW.Key = "Video Bandwidth";

            m_VBW.MinValue = 1;
            // VBW allows up to 50 MHz, but the knob and step keys still move through the
            // RBW-derived sequence.
            m_VBW.MaxValue = 50e6;

            m_VBW.DefaultValue = 100e3;

            // the followings customize VBW as ibsp specific
            m_VBW.RpgProvider = rbwSequenceProviderNoZeroLimit;
            m_VBW.RpgTicksPerRevolution = 24; // ditto above
            m_VBW.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; // For BT only; previously "none"
            m_VBW.StepProvider = rbwSequenceProviderNoZeroLimit;
            m_VBW.Value = m_VBW.DefaultValue;
            // VBW takes the same two header spellings as RBW, with :VIDeo in place of the
            // resolution node.
            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BANDwidth:VIDeo");
            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BWIDth:VIDeo");

            m_RBWShape = new EnumParameter<FilterType>(true, null);
            m_RBWShape.CustomerVisible = true;
            m_RBWShape.DisabledErrorMessage = "";
            m_RBWShape.Enabled = true;
            m_RBWShape.Key = "Resolution Bandwidth Shape";
            m_RBWShape.DefaultValue = FilterType.Gaussian;
            m_RBWShape.Value = FilterType.Gaussian;
            m_RBWShape.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings;
            SetScpiCommand(m_RBWShape, "[:SENSe]:" + MeasNode + ":BANDwidth:SHAPe");
            SetScpiCommand(m_RBWShape, "[:SENSe]:" + MeasNode + ":BWIDth:SHAPe");

            // Measurement method defaults to FFT; StandSetting may later switch it to FScan.
            m_measMethod = new EnumParameter<MeasureMethod>(true, null);
            m_measMethod.CustomerVisible = true;
            m_measMethod.DisabledErrorMessage = "";
            m_measMethod.Enabled = true;
            m_measMethod.Key = "MeasMethod";
            m_measMethod.DefaultValue = MeasureMethod.FFT;
            m_measMethod.Value = m_measMethod.DefaultValue;
            m_measMethod.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; //BT
            SetScpiCommand(m_measMethod, "[:SENSe]:" + MeasNode + ":METHod");

            // The FFT overlap factor is a percentage from 0 to 99.99 with default 80, and this
            // constructor binds no SCPI command to it.
            m_fftOverlapFactor = new DoubleParameter();
            m_fftOverlapFactor.Key = "FftOverlapFactor";
            m_fftOverlapFactor.FormattedValueSuffix = "%";
            m_fftOverlapFactor.FormatString = "{0:A3}";
            m_fftOverlapFactor.FormattedValue = "1.00";
            m_fftOverlapFactor.MinValue = 0;
            m_fftOverlapFactor.MaxValue = 99.99;
            m_fftOverlapFactor.DefaultValue = 80;
            m_fftOverlapFactor.Value = m_fftOverlapFactor.DefaultValue;
            m_fftOverlapFactor.Enabled = true;
            m_fftOverlapFactor.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings;

            // The preset action is added to the data dictionary under "StandSetting" and its
            // callback is the static StandSetting method below.
            m_standSetting = new ImmediateAction();
            data.Add("StandSetting", m_standSetting);
            m_standSetting.CallbackDelegate = new Action(StandSetting);
            // This header uses the fixed IBSPurious node, not MeasNode, unlike the bandwidth
            // commands.
            SetScpiCommand(m_standSetting, "[:SENSe]:IBSPurious:PRESet:STANdard");

            m_span = new FrequencyParameter();
            m_span.FormatString = "{0:A4}Hz";
            m_span.Key = "Span";
            m_span.DisplayName = SoftpanelResources.Span;
            m_span.FormattedValue = "1.000 MHz";
            // Span runs from 1 MHz to 79 MHz and starts at the 79 MHz maximum, so a step up from
            // the start leaves the range.
            m_span.MaxValue = 79.0e6;
            m_span.MinValue = 1.0e6;
            // Step keys and knob each get their own BluetoothSpanProvider, and both move span in
            // fixed 2 MHz steps.
            m_span.StepProvider = new BluetoothSpanProvider();
            m_span.RpgProvider = new BluetoothSpanProvider();
            m_span.RpgTicksPerRevolution = 48;
            m_span.DefaultValue = 79.0e6;
            m_span.Value = 79.0e6;
            m_span.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; // For BT only; previously "none"
            SetScpiCommand(m_span, "[:SENSe]:IBSPurious:FREQuency:SPAN");

            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; //BT
            // The preamp SCPI header is bound only when IoUtils reports an internal preamp;
            // without it the parameter still exists and is saved but has no remote command.
            if (IoUtils.InternalPreampAvailable) {
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
            }

            m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.LowBand;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; //BT

            // The preamp band follows the same availability check as the preamp state.
            if (IoUtils.InternalPreampAvailable) {
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }

            // Mask position auto gets no SCPI command here.
            m_MaskPositionAuto = new BooleanParameter();
            m_MaskPositionAuto.Key = "MaskPositionAuto";
            m_MaskPositionAuto.DefaultValue = true;
            m_MaskPositionAuto.DisplayName = "Mask Position Auto";
            m_MaskPositionAuto.Value = true;
            m_MaskPositionAuto.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; //BT

            m_MaskPositionType = new EnumParameter<MaskPositionType>(true, null);
            m_MaskPositionType.DefaultValue = MaskPositionType.Auto;
            m_MaskPositionType.DisabledErrorMessage = "";
            m_MaskPositionType.DisplayName = "Mask Position Type";
            m_MaskPositionType.Enabled = true;
            m_MaskPositionType.Key = "MaskPositionType";
            m_MaskPositionType.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; //BT
            // The value starts at Center while the default stays Auto, so a reset to default
            // changes it.
            m_MaskPositionType.Value = MaskPositionType.Center;

            m_detectType = new EnumParameter<DetectType>(true, null);
            m_detectType.CustomerVisible = true;
            m_detectType.DefaultValue = DetectType.Average;
            m_detectType.DisabledErrorMessage = "";
            m_detectType.DisplayName = "Detect Type";
            m_detectType.Enabled = true;
            m_detectType.Key = "DetectType";
            m_detectType.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; // BT
            m_detectType.Value = DetectType.Average;
            SetScpiCommand(m_detectType, "[:SENSe]:" + MeasNode + ":DTYPe");

            // Gate delay runs from -126 us to +126 us and starts at -5 us.
            m_TimeGuardDelay = new TimeParameter();
            m_TimeGuardDelay.CustomerVisible = true;
            m_TimeGuardDelay.DefaultValue = -5e-6;
            m_TimeGuardDelay.DisabledErrorMessage = "";
            m_TimeGuardDelay.DisplayName = "Time gate Delay";
            m_TimeGuardDelay.Enabled = true;
            m_TimeGuardDelay.FormatString = "{0:A5}s";
            m_TimeGuardDelay.FormattedValue = "5.0 us";
            m_TimeGuardDelay.Key = "TimeGuardDelay";
            m_TimeGuardDelay.MinValue = -126e-6;
            m_TimeGuardDelay.MaxValue = 126e-6;
            // The knob moves the delay 0.01 us per tick and the step keys 0.1 us per press, so ten
            // knob ticks equal one key press.
            m_TimeGuardDelay.RpgProvider = new ConstantStepProvider(0.01e-6);
            m_TimeGuardDelay.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; // For BT only; previously "none"
            m_TimeGuardDelay.StepProvider = new ConstantStepProvider(0.1e-6);
            m_TimeGuardDelay.Value = -5e-6;
            SetScpiCommand(m_TimeGuardDelay, "[:SENSe]:IBSPurious:GDELay", true, true);

            if (data.Contains("Sweep Time"))
                m_binSweepTime = data["Sweep Time"] as ITimeParameter;
            else {
                m_binSweepTime = new TimeParameter();
                m_binSweepTime.Key = "Sweep Time";
            }
            m_binSweepTime.DisplayName = "Sweep time";
            m_binSweepTime.DefaultValue = 1.5e-3;
            m_binSweepTime.Value = m_binSweepTime.DefaultValue;
            // The single-argument RelativeStepProvider steps in proportion to the current value:
            // from 1.5 ms one knob tick gives 1.5 + 1.5 * 0.01 = 1.515 ms and one key press gives
            // 1.65 ms.
            m_binSweepTime.RpgProvider = new RelativeStepProvider(0.01);
            m_binSweepTime.StepProvider = new RelativeStepProvider(0.1);

            // Sweep time is limited to 0.1 ms through 120 ms, which contains the 1.5 ms value set
            // above.
            m_binSweepTime.MinValue = 1e-4;
            m_binSweepTime.MaxValue = 0.12;
            m_binSweepTime.FormatString = "{0:A6}s";
            m_binSweepTime.FormattedValue = "5.0 us";
            m_binSweepTime.Accuracy = AccuracyFactory.Fixed(7);
            m_binSweepTime.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings;
            SetScpiCommand(m_binSweepTime, "[:SENSe]:" + MeasNode + ":SWEep:TIME", true, true);

            m_syncStep = new FrequencyParameter();
            m_syncStep.CustomerVisible = true;
            m_syncStep.DisabledErrorMessage = "";
            m_syncStep.Key = "SyncStep";
            m_syncStep.DisplayName = "Sync Interval";
            // Sync interval spans 1 MHz to 80 MHz with a 79 MHz default, and both knob and keys
            // move it by exactly 1 MHz.
            m_syncStep.MinValue = 1e6;
            m_syncStep.MaxValue = 80.0e6;
            m_syncStep.DefaultValue = 79e6;
            m_syncStep.Accuracy = AccuracyFactory.Complex(8, -6);
            m_syncStep.FormattedValue = "10 MHz";
            m_syncStep.StepProvider = new ConstantStepProvider(1e6);
            m_syncStep.RpgProvider = new ConstantStepProvider(1e6);
            m_syncStep.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; // For BT only; previously "none"
            SetScpiCommand(m_syncStep, "[:SENSe]:" + MeasNode + ":SYNC:INTerval", true, true);

            // Sweep points use the same reuse-or-create rule as sweep time, so an existing "Sweep
            // Points" parameter gets these ranges and defaults.
            if (data.Contains("Sweep Points"))
                m_sweepPoints = data["Sweep Points"] as IIntParameter;
            else {
                m_sweepPoints = new IntParameter();
                m_sweepPoints.Key = "Sweep Points";
            }
            m_sweepPoints.CustomerVisible = true; // this key is commonly used with SA folder, and should be visible to customer on command exploring
            m_sweepPoints.DisplayName = "Points";
            m_sweepPoints.DisabledErrorMessage = "";
            m_sweepPoints.FormatString = "{0:D}";
            // Points range from 1 to 40001, default 1001.
            m_sweepPoints.MaxValue = 40001;
            m_sweepPoints.MinValue = 1;
            m_sweepPoints.DefaultValue = 1001;
            m_sweepPoints.Key = "Sweep Points";
            m_sweepPoints.StepProvider = new DeniedStepProvider();
            m_sweepPoints.RpgProvider = new DeniedRpgProvider();
            m_sweepPoints.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings; // standard for BT only
            m_sweepPoints.Value = m_sweepPoints.DefaultValue;
            // Sweep Points feature: update sweep points on remote
            if (BluetoothUtilities.IsLicensed(BluetoothType.Classic)) // only added if the license is available: on insturment or license server
                SetScpiCommand(m_sweepPoints, "[:SENSe]:" + MeasNode + ":SWEep:POINts", true, true);

            m_sweepPointsAuto = new BooleanParameter();
            m_sweepPointsAuto.Key = "SweepPointsAuto";
            m_sweepPointsAuto.DefaultValue = true;
            m_sweepPointsAuto.Value = m_sweepPointsAuto.DefaultValue;
            m_sweepPointsAuto.SaveRecallType = SaveRecallTypes.SweepMeasurementSettings;
            // WrapAround is set so that stepping past one end of the on/off value returns to the
            // other.
            m_sweepPointsAuto.WrapAround = true;
            // Sweep Points Auto feature (on/off) is only added if the license is available: on instrument and license server
            if (BluetoothUtilities.IsLicensed(BluetoothType.Classic))
                SetScpiCommand(m_sweepPointsAuto, "[:SENSe]:" + MeasNode + ":SWEep:POINts:AUTO", true, true);

        } // end of constructor

        #region VVVV Stand Setting VVVV
        /// <summary>
        /// Static, so it reads none of this factory's fields; it reaches the active measurement
        /// through the service provider, and the cast throws InvalidCastException if the current
        /// measurement is not an IbspMeasurement.
        /// </summary>
        public static void StandSetting() {
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            Application.IApplication app = appContainer.CurrentApplication as Application.IApplication;
            IbspMeasurement measurement = (IbspMeasurement)(object)app.CurrentMeasurement;
            IFrequencyParameter RBW = measurement.DataDictionary["Resolution Band Width"] as IFrequencyParameter;
            if (RBW != null)
                RBW.Value = 100e3;
            IFrequencyParameter VBW = measurement.DataDictionary["Video Bandwidth"] as IFrequencyParameter;
            if (VBW != null)
                VBW.Value = 100e3;
            // Trace Type and Detector are written without a null check, so the measurement's
            // dictionary must hold enum parameters under those keys; the other keys are skipped
            // when absent or of another type.
            IEnumParameter detType = measurement.DataDictionary["Trace Type"] as IEnumParameter;
            detType.Value = TraceType.Average;
            IEnumParameter detector = measurement.DataDictionary["Detector"] as IEnumParameter;
            detector.Value = Detector.Sample;
            IIntParameter sweepNum = measurement.DataDictionary["SweepNum"] as IIntParameter;
            if (sweepNum != null)
                sweepNum.Value = 10;
            // Centre 2.441 GHz with the 79 MHz span below covers 2.4015 GHz to 2.4805 GHz.
            IFrequencyParameter centerFreq = measurement.DataDictionary["Center Frequency"] as IFrequencyParameter;
            if (centerFreq != null)
                centerFreq.Value = 2.441e9;
            IFrequencyParameter span = measurement.DataDictionary["Span"] as IFrequencyParameter;
            if (span != null)
                span.Value = 7.9e7;
            IEnumParameter measMethod = measurement.DataDictionary["MeasMethod"] as IEnumParameter;
            // FScan is chosen only when stepped buckets are force-enabled; otherwise the method
            // returns to FFT.
            if (measMethod != null)
                measMethod.Value = BriroDor.Utils.IoUtils.IsSteppedBucketsForceEnabled ? MeasureMethod.FScan : MeasureMethod.FFT;
            // The restart comes after every value is written, so the measurement restarts once
            // with the full preset.
            measurement.AbortAndRestart(true);

        } // end of StandSetting
        #endregion AAAA Stand Setting AAAA

        #region VVVV Stepping callback VVVV
        [DesignerCategory("")]
        /// <summary>
        /// Summary description for BluetoothSpanProvider.
        /// </summary>
        public class BluetoothSpanProvider : BasePPDStepProvider {
            public BluetoothSpanProvider()
                : base(StepProviderType.Six) {
            }

            /// <summary>
            /// Only the sign of stepCount is used: any negative count moves down 2 MHz and zero or
            /// any positive count moves up 2 MHz, so from 79 MHz a count of -3 gives 77 MHz, not 73
            /// MHz.
            /// </summary>
            public override double GetNextValue(double curVal, int stepCount) {
                double step = 2e6;
                if (stepCount < 0)
                    step = -step;

                return (curVal + step);
            }
        }


        [DesignerCategory("")]
        /// <summary>
        /// Summary description for RelativeStepProvider.
        /// </summary>
        public class RelativeStepProvider : INumericStepProvider, INumericStepProvider<double> {
            /// <summary>
            /// Scale applied to each step, for example 0.01 for the sweep-time knob.
            /// </summary>
            private double m_multiplier;
            /// <summary>
            /// Key of the parameter whose value sets the step size; null when built with the
            /// one-argument constructor.
            /// </summary>
            private string m_relativeToParameter;
            private IDataDictionary m_data;

            public RelativeStepProvider(double multiplier) {
                this.m_multiplier = multiplier;
            }

            /// <summary>
            /// With this constructor the step size follows another parameter's value instead of the
            /// current value.
            /// </summary>
            public RelativeStepProvider(double multiplier, string relativeTo, IDataDictionary dd) : this(multiplier) {
                this.m_relativeToParameter = relativeTo;
                this.m_data = dd;
            }

            /// <summary>
            /// With a relative key whose entry exists, the step is that parameter's value times
            /// multiplier times stepCount; otherwise it is the current value times multiplier times
            /// stepCount, linear in stepCount, so from 1.5 ms with multiplier 0.1 and stepCount -2
            /// the result is 1.5 - 0.3 = 1.2 ms.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount) {
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null) {
                    double offset = m_data.SafeGet<IDoubleParameter>(m_relativeToParameter).Value;
                    return (currentValue + offset * m_multiplier * stepCount);
                }
                return (currentValue + currentValue * m_multiplier * stepCount);
            }
        }
        #endregion AAAA Stepping callback AAAA

    } // end of class SenseStateFactory
} // end of namespace

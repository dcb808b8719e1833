/*
 * Builds the sense parameters of the measurement: resolution and video bandwidth, filter shape,
 * measurement method, FFT method and overlap, span, internal preamp, sweep time and sweep points.
 * Each parameter gets a range, a default, step and knob providers, a save/recall category and,
 * where needed, SCPI command strings built from the measurement node passed in. Sweep time and
 * sweep points reuse objects already in the shared data dictionary under those keys, and are only
 * created when absent. A standard-preset action is added to the dictionary; its static callback
 * finds parameters by key in the current measurement's dictionary, writes preset values and
 * restarts the measurement.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Types;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.IbemMeasurement {

    #region SenseStateFactory

    [DesignerCategory("")]
    public class SenseStateFactory : StateFactoryBase {
        #region Members

        /// <summary>
        /// RBW and VBW share one explicit-sequence provider for both step keys and knob, built from
        /// the platform RBW table in the constructor.
        /// </summary>
        private IFrequencyParameter m_RBW;
        private IFrequencyParameter m_VBW;
        private IEnumParameter m_RBWShape;
        private IEnumParameter m_measMethod;
        private IEnumParameter m_fftMeasMethod;
        private IDoubleParameter m_fftOverlapFactor;
        /// <summary>
        /// Also stored in the data dictionary under "StandSetting", so other code can reach the
        /// preset action there.
        /// </summary>
        private ImmediateAction m_standSetting;
        private IFrequencyParameter m_span;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        /// <summary>
        /// May be the same object that was already in the data dictionary under "Sweep Time"; the
        /// constructor then reconfigures that shared object.
        /// </summary>
        private ITimeParameter m_binSweepTime;
        private IIntParameter m_sweepPoints;
        private IBooleanParameter m_sweepPointsAuto;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the sense parameters of the measurement.
        /// </summary>
        public SenseStateFactory(IDataDictionary data, IApplication app, string MeasNode)
            : base("IbemSenseStateFactory") {
            // The data dictionary must hold a Hashtable under "PlatformDatabase"; otherwise the
            // cast yields null and indexing it on the next line throws.
            Hashtable platformDb = data["PlatformDatabase"] as Hashtable;
            // The flattop RBW table from the platform database is passed, with the database and
            // the six-per-decade sequence, to ExtendSequenceForBBIQ; the array it returns gives
            // the allowed bandwidth values.
            double[] rbwSequence = InfoBwUtils.ExtendSequenceForBBIQ((double[])platformDb["RbwFlattopTable"], platformDb, CommonPPDSequence.sixPPD);
            // One provider instance serves RBW and VBW, both for step keys and for knob turns, so
            // both walk the same value list.
            ExplicitSequenceProvider rbwProvider = new ExplicitSequenceProvider(new ExplicitSequence(rbwSequence));

            // Resolution bandwidth
            m_RBW = new FrequencyParameter();
            m_RBW.CustomerVisible = true;
            m_RBW.DisplayName = SoftpanelResources.ResBw;
            m_RBW.EntryQuantizer = null;
            m_RBW.FormatString = "{0:A5}Hz";
            m_RBW.Key = "Resolution Band Width";
            m_RBW.MinValue = 1d;
            m_RBW.MaxValue = 8e6;
            m_RBW.DefaultValue = 100e3;
            // Knob turns move along the explicit sequence, with 24 ticks per full revolution.
            m_RBW.RpgProvider = rbwProvider;
            m_RBW.RpgTicksPerRevolution = 24;
            m_RBW.SaveRecallType = SaveRecallType.MeasurementState;
            m_RBW.StepProvider = rbwProvider;
            // Value is set only after the limits and default, so the starting value is checked
            // against the 1 Hz to 8 MHz range.
            m_RBW.Value = m_RBW.DefaultValue;
            // Both the BANDwidth and BWIDth spellings are registered for the same parameter; with
            // node NODE the first gives "[:SENSe]:NODE:BANDwidth[:RESolution]".
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BANDwidth[:RESolution]");
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BWIDth[:RESolution]");

            // Video bandwidth
            m_VBW = new FrequencyParameter();
            m_VBW.CustomerVisible = true;
            m_VBW.DisplayName = SoftpanelResources.VideoBw;
            m_VBW.EntryQuantizer = null;
            m_VBW.FormatString = "{0:A5}Hz";
            m_VBW.Key = "Video Bandwidth";
            m_VBW.MinValue = 1d;
            m_VBW.MaxValue = 50e6;
            m_VBW.DefaultValue = 100e3;
            // VBW steps through the RBW-derived sequence, although its upper limit is 50 MHz
            // rather than 8 MHz.
            m_VBW.RpgProvider = rbwProvider;
            m_VBW.RpgTicksPerRevolution = 24;
            m_VBW.SaveRecallType = SaveRecallType.MeasurementState;
            m_VBW.StepProvider = rbwProvider;
            m_VBW.Value = m_VBW.DefaultValue;
            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BANDwidth:VIDeo");
            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BWIDth:VIDeo");

            // Resolution bandwidth filter shape
            m_RBWShape = new EnumParameter<FilterType>(true, null);
            m_RBWShape.CustomerVisible = true;
            m_RBWShape.DisabledErrorMessage = "";
            m_RBWShape.Enabled = true;
            m_RBWShape.Key = "Resolution Bandwidth Shape";
            m_RBWShape.DefaultValue = FilterType.Gaussian;
            m_RBWShape.Value = FilterType.Gaussian;
            m_RBWShape.SaveRecallType = SaveRecallType.MeasurementState;
            // As for RBW, the shape is reachable under both the BANDwidth and BWIDth command
            // spellings.
            SetScpiCommand(m_RBWShape, "[:SENSe]:" + MeasNode + ":BANDwidth:SHAPe");
            SetScpiCommand(m_RBWShape, "[:SENSe]:" + MeasNode + ":BWIDth:SHAPe");

            // Measurement method
            m_measMethod = new EnumParameter<BriroDor.Measurements.BluetoothEnums.MeasureMethod>(true, null);
            m_measMethod.CustomerVisible = true;
            m_measMethod.DisabledErrorMessage = "";
            m_measMethod.Enabled = true;
            m_measMethod.Key = "MeasMethod";
            // The default depends on whether stepped buckets are forced; StandSetting repeats the
            // same expression, so the two must stay in step.
            m_measMethod.DefaultValue = IoUtils.IsSteppedBucketsForceEnabled ? BriroDor.Measurements.BluetoothEnums.MeasureMethod.SteppedBuckets : BriroDor.Measurements.BluetoothEnums.MeasureMethod.LongRBW;
            m_measMethod.Value = m_measMethod.DefaultValue;
            m_measMethod.SaveRecallType = SaveRecallType.MeasurementState;
            SetScpiCommand(m_measMethod, "[:SENSe]:" + MeasNode + ":METHod");

            // FFT measurement method
            m_fftMeasMethod = new EnumParameter<BriroDor.Measurements.BluetoothEnums.FftMeasureMethod>(true, null);
            m_fftMeasMethod.CustomerVisible = true;
            m_fftMeasMethod.DisabledErrorMessage = "";
            m_fftMeasMethod.Enabled = true;
            m_fftMeasMethod.Key = "FftMeasMethod";
            m_fftMeasMethod.DefaultValue = BriroDor.Measurements.BluetoothEnums.FftMeasureMethod.Normal;
            m_fftMeasMethod.Value = m_fftMeasMethod.DefaultValue;
            // No SCPI command is bound to the FFT method here; it is only held in the measurement
            // state.
            m_fftMeasMethod.SaveRecallType = SaveRecallType.MeasurementState;

            // FFT overlap factor
            m_fftOverlapFactor = new DoubleParameter();
            m_fftOverlapFactor.Key = "FftOverlapFactor";
            m_fftOverlapFactor.FormattedValueSuffix = "%";
            m_fftOverlapFactor.FormatString = "{0:A3}";
            m_fftOverlapFactor.FormattedValue = "1.00";
            m_fftOverlapFactor.MinValue = 0d;
            // The overlap is shown with a "%" suffix and is limited to 0 through 99.99.
            m_fftOverlapFactor.MaxValue = 99.99;
            m_fftOverlapFactor.DefaultValue = 0d;
            m_fftOverlapFactor.Value = 0d;
            m_fftOverlapFactor.Enabled = true;
            m_fftOverlapFactor.SaveRecallType = SaveRecallType.MeasurementState;

            // Standard preset action
            m_standSetting = new ImmediateAction();
            data.Add("StandSetting", m_standSetting);
            // The callback is static and does not use this instance; it finds its parameters
            // through the current application's measurement.
            m_standSetting.CallbackDelegate = new Action(StandSetting);
            SetScpiCommand(m_standSetting, "[:SENSe]:" + MeasNode + ":PRESet:STANdard");

            // Span
            m_span = new FrequencyParameter();
            m_span.FormatString = "{0:A4}Hz";
            m_span.Key = "Span";
            m_span.DisplayName = SoftpanelResources.Span;
            m_span.FormattedValue = "1.000 MHz";
            m_span.MaxValue = 81e6;
            m_span.MinValue = 1e6;
            // Separate provider instances are used for step keys and knob; each moves the span by
            // 2 MHz per call.
            m_span.StepProvider = new BluetoothSpanProvider();
            m_span.RpgProvider = new BluetoothSpanProvider();
            m_span.RpgTicksPerRevolution = 48;
            m_span.DefaultValue = 81e6;
            m_span.Value = 81e6;
            m_span.SaveRecallType = SaveRecallType.MeasurementState;
            SetScpiCommand(m_span, "[:SENSe]:" + MeasNode + ":FREQuency:SPAN", true, true);

            // Internal preamp
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = SaveRecallType.MeasurementState;
            // Without an internal preamp the parameter still exists and is saved with the state,
            // but no SCPI command is bound to it.
            if (IoUtils.InternalPreampAvailable) {
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
            }

            // Internal preamp band
            m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.Low;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallType.MeasurementState;
            if (IoUtils.InternalPreampAvailable) {
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }

            // Sweep time
            if (data.Contains("Sweep Time")) {
                m_binSweepTime = data["Sweep Time"] as ITimeParameter;
            } else {
                m_binSweepTime = new TimeParameter();
                m_binSweepTime.Key = "Sweep Time";
            }
            // Every setting below is applied even to a reused parameter, so its value is reset to
            // 100 ms, which lies inside the 100 µs to 120 ms range.
            m_binSweepTime.DisplayName = "Sweep time";
            m_binSweepTime.DefaultValue = 100e-3;
            m_binSweepTime.Value = m_binSweepTime.DefaultValue;
            // The knob uses a relative step factor of 0.01 and the step keys 0.1.
            m_binSweepTime.RpgProvider = new ParameterStateFactory.RelativeStepProvider(0.01);
            m_binSweepTime.StepProvider = new ParameterStateFactory.RelativeStepProvider(0.1);
            m_binSweepTime.MinValue = 100e-6;
            m_binSweepTime.MaxValue = 120e-3;
            m_binSweepTime.FormatString = "{0:A6}s";
            m_binSweepTime.FormattedValue = "5.0 us";
            m_binSweepTime.Accuracy = AccuracyFactory.Fixed(7);
            m_binSweepTime.SaveRecallType = SaveRecallType.MeasurementState;
            SetScpiCommand(m_binSweepTime, "[:SENSe]:" + MeasNode + ":SWEep:TIME", true, true);

            // Sweep points
            if (data.Contains("Sweep Points")) {
                m_sweepPoints = data["Sweep Points"] as IIntParameter;
            } else {
                m_sweepPoints = new IntParameter();
                m_sweepPoints.Key = "Sweep Points";
            }
            m_sweepPoints.CustomerVisible = true;
            m_sweepPoints.DisplayName = "Points";
            m_sweepPoints.DisabledErrorMessage = "";
            m_sweepPoints.FormatString = "{0:D}";
            m_sweepPoints.MaxValue = 40001;
            m_sweepPoints.MinValue = 1;
            m_sweepPoints.DefaultValue = 1001;
            // The key is assigned again so that a reused parameter also carries "Sweep Points".
            m_sweepPoints.Key = "Sweep Points";
            // Step keys and the knob are denied, so points change only by direct entry or SCPI.
            m_sweepPoints.StepProvider = new DeniedStepProvider();
            m_sweepPoints.RpgProvider = new DeniedRpgProvider();
            m_sweepPoints.SaveRecallType = SaveRecallType.MeasurementState;
            m_sweepPoints.Value = m_sweepPoints.DefaultValue;
            // SCPI access to points, and to its auto flag below, is only bound when Bluetooth Low
            // Energy is licensed.
            if (BluetoothUtilities.IsLicensed(BluetoothType.LowEnergy)) {
                SetScpiCommand(m_sweepPoints, "[:SENSe]:" + MeasNode + ":SWEep:POINts", true, true);
            }

            // Sweep points auto
            m_sweepPointsAuto = new BooleanParameter();
            m_sweepPointsAuto.Key = "SweepPointsAuto";
            m_sweepPointsAuto.DefaultValue = true;
            m_sweepPointsAuto.Value = m_sweepPointsAuto.DefaultValue;
            m_sweepPointsAuto.SaveRecallType = SaveRecallType.MeasurementState;
            m_sweepPointsAuto.WrapAround = true;
            if (BluetoothUtilities.IsLicensed(BluetoothType.LowEnergy)) {
                SetScpiCommand(m_sweepPointsAuto, "[:SENSe]:" + MeasNode + ":SWEep:POINts:AUTO", true, true);
            }
        }

        #endregion

        #region StandSetting

        /// <summary>
        /// Callback function for Stand setting control.
        /// </summary>
        public static void StandSetting() {
            IbemMeasurement ibem;
            IApplicationContainer apps = InstrumentServiceProvider.GetService<IApplicationContainer>();
            IApplication ibemApp = apps.CurrentApplication as IApplication;
            // Throws if the current application is not an IApplication (null dereference) or its
            // measurement is not an IbemMeasurement (invalid cast).
            ibem = (IbemMeasurement)ibemApp.CurrentMeasurement;
            // Each null check skips an entry that is null or of another type, so a missing
            // optional parameter does not stop the preset.
            IFrequencyParameter fp = ibem.DataDictionary["Resolution Band Width"] as IFrequencyParameter;
            if (fp != null) {
                fp.Value = 100e3;
            }
            fp = ibem.DataDictionary["Video Bandwidth"] as IFrequencyParameter;
            if (fp != null) {
                fp.Value = 100e3;
            }

            // Trace Type and Detector are not null-checked; both must be present as enum
            // parameters or the assignment throws.
            IEnumParameter tep = ibem.DataDictionary["Trace Type"] as IEnumParameter;
            tep.Value = TraceType.MaxHold;

            IEnumParameter etd = ibem.DataDictionary["Detector"] as IEnumParameter;
            etd.Value = Detector.Maximum;

            // The preset averages over 10 sweeps when a sweep-count parameter exists.
            IIntParameter fswn = ibem.DataDictionary["SweepNum"] as IIntParameter;
            if (fswn != null) {
                fswn.Value = 10;
            }

            ITimeParameter tie = ibem.DataDictionary["Sweep Time"] as ITimeParameter;
            if (tie != null) {
                tie.Value = 100e-3;
            }

            // With center 2441 MHz and the 81 MHz span set below, the display covers 2400.5 to
            // 2481.5 MHz.
            fp = ibem.DataDictionary["Center Frequency"] as IFrequencyParameter;
            if (fp != null) {
                fp.Value = 2441e6;
            }

            fp = ibem.DataDictionary["Span"] as IFrequencyParameter;
            if (fp != null) {
                fp.Value = 81e6;
            }

            // Same stepped-buckets choice as the default in the constructor, so the preset
            // restores the default method.
            IEnumParameter ieme = ibem.DataDictionary["MeasMethod"] as IEnumParameter;
            if (ieme != null) {
                ieme.Value = IoUtils.IsSteppedBucketsForceEnabled ? BriroDor.Measurements.BluetoothEnums.MeasureMethod.SteppedBuckets : BriroDor.Measurements.BluetoothEnums.MeasureMethod.LongRBW;
            }

            // Returning sweep points to auto lets the point count follow the measurement again
            // after the preset.
            IBooleanParameter ibp = ibem.DataDictionary["SweepPointsAuto"] as IBooleanParameter;
            if (ibp != null) {
                ibp.Value = true;
            }

            // Called last, so the restarted measurement runs with all the preset values written
            // above.
            ibem.AbortAndRestart(true);
        }
        #endregion

        /// <summary>
        /// Frequency span step provider with a fixed 2 MHz step.
        /// </summary>
        [DesignerCategory("")]
        public class BluetoothSpanProvider : BasePPDStepProvider {

            /// <summary> 
            /// Initializes a new instance of the BluetoothSpanProvider class.
            /// </summary>
            public BluetoothSpanProvider()
                : base(StepProviderType.Six) {
            }

            /// <summary>
            /// Get the next frequency span
            /// </summary>
            /// <param name="curVal">The current span value</param>
            /// <param name="stepCount">Amount by which to step the current value</param> 
            /// <returns>The next frequency span</returns>
            public override double GetNextValue(double curVal, int stepCount) {
                // Only the sign of stepCount matters: curVal 81e6 with stepCount -3 gives 79e6,
                // and with +1 gives 83e6. No clamping is done here.
                double newVal = 2e6;
                if (stepCount < 0) {
                    newVal *= -1d;
                }
                return curVal + newVal;
            }
        }
    }
    #endregion
}

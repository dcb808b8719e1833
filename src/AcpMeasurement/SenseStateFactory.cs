/*
 * Builds the sense-side parameter set for an ACP measurement and binds most of those parameters to
 * SCPI command paths under the supplied measurement node. The constructor creates the parameters,
 * or reuses the "Sweep Time" and "Sweep Points" entries already in the data dictionary, and sets
 * their ranges, defaults, formats and step or knob providers. Some SCPI bindings are made only
 * when an internal preamp is available or the ACP license is present. A "StandSetting" immediate
 * action is added to the data dictionary; its static callback finds the current measurement,
 * writes fixed values into its parameters by key, and then aborts and restarts the measurement.
 * BluetoothSpanProvider moves the span in fixed 2 MHz steps.
 */
using System;
using System.Collections;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using ScpiStrings = BriroDor.Measurements.ScpiStrings;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// Implements automatic factory construction of commands&#13;... to control the instrument over ... interface.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SenseStateFactory : BriroDor.Application.StateFactoryBase
    {
        // Data members for all parameters >>
       
        Keysight.SA.Data.IFrequencyParameter m_RBW;
        Keysight.SA.Data.IFrequencyParameter m_VBW;
        Keysight.SA.Data.IEnumParameter m_RBWShape;
        Keysight.SA.Data.IEnumParameter m_measMethod;
        Keysight.SA.Data.IEnumParameter m_fftMeasMethod;
        Keysight.SA.Data.IDoubleParameter m_fftOverlapFactor;
        Keysight.SA.Data.ImmediateAction m_standSetting;
        Keysight.SA.Data.IFrequencyParameter m_span;
        Keysight.SA.Data.IBooleanParameter m_internalPreamp;
        Keysight.SA.Data.IEnumParameter m_internalPreampBand;
        Keysight.SA.Data.IBooleanParameter m_MaskPositionAuto;
        Keysight.SA.Data.IEnumParameter m_MaskPositionType;
        Keysight.SA.Data.IEnumParameter m_detectType;
        /// <summary>
        /// Sweep time and sweep points may be instances taken from the data dictionary rather than
        /// created here, so the settings written to them in the constructor also apply to whoever
        /// else holds them.
        /// </summary>
        Keysight.SA.Data.ITimeParameter m_binSweepTime;
        Keysight.SA.Data.IIntParameter m_sweepPoints;
        Keysight.SA.Data.IBooleanParameter m_sweepPointsAuto;

        #region constructor

        /// <summary>
        /// Requires data["PlatformDatabase"] to be a Hashtable whose "RbwFlattopTable" entry is a
        /// double[]; a missing database leaves db null and the indexing on the next line throws,
        /// and a table of another type fails the cast.
        /// </summary>
        public SenseStateFactory(IDataDictionary data, ApplicationBase app, string MeasNode)
            : base("AcpSenseStateFactory")
        {
            var db = data["PlatformDatabase"] as Hashtable;
            // The flattop RBW table, passed through ExtendSequenceForBBIQ together with the
            // database, becomes the list of values that the RBW and VBW keys and knob move
            // through.
            var availableRbwValues = InfoBwUtils.ExtendSequenceForBBIQ((double[])db["RbwFlattopTable"],
                db, CommonPPDSequence.sixPPD);
            // One provider instance serves as both step and knob provider for RBW and VBW, so both
            // parameters move through the same explicit value list instead of using arithmetic
            // steps.
            var rbwSequenceProvider =
                 new ExplicitSequenceProvider(new ExplicitSequence<double>(availableRbwValues));

            #region Paramater Definitions

            m_RBW = new Keysight.SA.Data.FrequencyParameter 
            { 
               CustomerVisible = true,
               DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.ResBw, 
               EntryQuantizer = null, //default
               FormatString = "{0:A5}Hz",
               Key = "Resolution Band Width", 
               MinValue = 1, 
               MaxValue = 8000000, 
               DefaultValue = 100e3, 
               RpgProvider = rbwSequenceProvider, 
               RpgTicksPerRevolution = 24, 
               SaveRecallType = SaveRecallType.Application, 
               StepProvider = rbwSequenceProvider, 
               Value = 100e3 
            }; 
            // Both the BANDwidth and BWIDth spellings are registered for the same parameter, so
            // either SCPI form reads or sets RBW; the bracketed parts are optional in SCPI syntax.
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BANDwidth[:RESolution]");
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BWIDth[:RESolution]");

            // VBW allows up to 50 MHz, above RBW's 8 MHz limit, but steps through the same RBW
            // value sequence.
            m_VBW = new Keysight.SA.Data.FrequencyParameter 
            {
               CustomerVisible = true,
               DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.VideoBw,
               EntryQuantizer = null, //default
               FormatString = "{0:A5}Hz",
               Key = "Video Bandwidth", 
               MinValue = 1, 
               MaxValue = 5e+7, 
               DefaultValue = 100e3, 
               RpgProvider = rbwSequenceProvider, 
               RpgTicksPerRevolution = 24, 
               SaveRecallType = SaveRecallType.Application, 
               StepProvider = rbwSequenceProvider, 
               Value = 100e3 
            }; 
            // Both spellings are registered here as well, as for RBW.
            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BANDwidth:VIDeo");  
            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BWIDth:VIDeo");  

            m_RBWShape = new Keysight.SA.Data.EnumParameter<FilterType> 
            { 
               CustomerVisible = true,
               DisabledErrorMessage = "", 
               Enabled = true, 
               Key = "Resolution BW Shape", 
               DefaultValue = FilterType.Gaussian, 
               Value = FilterType.Gaussian,
               SaveRecallType = SaveRecallType.Application 
            }; 
            SetScpiCommand(m_RBWShape, "[:SENSe]:" + MeasNode + ":BANDwidth:SHAPe");
            SetScpiCommand(m_RBWShape, "[:SENSe]:" + MeasNode + ":BWIDth:SHAPe");

            // The key "MeasMethod" is the one StandSetting uses to put this parameter back to
            // Sweep.
            m_measMethod = new Keysight.SA.Data.EnumParameter<BriroDor.Measurements.BluetoothEnums.MeasureMethod> 
           { 
              CustomerVisible = true,
              DisabledErrorMessage = "", 
              Enabled = true, 
              Key = "MeasMethod", 
              DefaultValue = BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep, 
              Value = BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep, 
              SaveRecallType = SaveRecallType.Application 
           };
            SetScpiCommand(m_measMethod, "[:SENSe]:" + MeasNode + ":METHod");

           // The FFT method and the overlap factor below are not given a SCPI command in this
           // constructor, so they can only be reached through their keys.
           m_fftMeasMethod = new Keysight.SA.Data.EnumParameter<BriroDor.Measurements.BluetoothEnums.FftMeasureMethod> 
           { 
              CustomerVisible = true,
              DisabledErrorMessage = "", 
              Enabled = true, 
              Key = "FftMeasMethod", 
              DefaultValue = BriroDor.Measurements.BluetoothEnums.FftMeasureMethod.Normal, 
              Value = BriroDor.Measurements.BluetoothEnums.FftMeasureMethod.Normal, 
              SaveRecallType = SaveRecallType.Application 
           };

           // The overlap factor ranges from 0 to 99.99 and is shown with a "%" suffix; it starts
           // at 0.
           m_fftOverlapFactor = new Keysight.SA.Data.DoubleParameter
           { 
              Key = "FftOverlapFactor", 
              FormattedValueSuffix = "%", 
              FormatString = "{0:A3}", 
              FormattedValue = "1.00", 
              MinValue = 0, 
              MaxValue = 99.99, 
              DefaultValue = 0, 
              Value = 0, 
              Enabled = true, 
              SaveRecallType = SaveRecallType.Application 
           };

            //StandardSetting
            m_standSetting = new Keysight.SA.Data.ImmediateAction();
            // The action is registered under "StandSetting" so it can be found by key; the
            // callback is the static StandSetting method, which works on whichever measurement is
            // current rather than on this factory's fields.
            data.Add("StandSetting", m_standSetting);
            m_standSetting.CallbackDelegate = new Action(StandSetting);
            this.SetScpiCommand(m_standSetting, "[:SENSe]:" + MeasNode + ":PRESet:STANdard");

            // Span runs from 1 MHz to 79 MHz and starts at the 79 MHz maximum. Separate
            // BluetoothSpanProvider instances drive the step keys and the knob, each giving plus
            // or minus 2 MHz per move.
            m_span = new Keysight.SA.Data.FrequencyParameter
            { 
               FormatString = "{0:A4}Hz", 
               Key = "Span", 
               DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.Span, 
               FormattedValue = "1.000 MHz", 
               MaxValue = 79000000.0, 
               MinValue = 1e6, 
               StepProvider = new BluetoothSpanProvider(),
               RpgProvider =new BluetoothSpanProvider(),
               RpgTicksPerRevolution=48,
               DefaultValue = 79e6, 
               Value = 79e6, 
               SaveRecallType = SaveRecallType.Application 
            }; 
            SetScpiCommand(m_span, "[:SENSe]:" + MeasNode + ":FREQuency:SPAN", true, true);

            m_internalPreamp = new Keysight.SA.Data.BooleanParameter
            {
               Key = "Internal Preamp", 
               DefaultValue = false, 
               Value = false, 
               SaveRecallType = SaveRecallType.Application
            };
            // The preamp parameter is always created, but its SCPI command is bound only when the
            // hardware reports an internal preamp; the band parameter below follows the same rule.
            if (IoUtils.InternalPreampAvailable)
            {
                this.SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
            }

            m_internalPreampBand = new Keysight.SA.Data.EnumParameter<PreampBand>
            {
               Key = "Internal Preamp Band", 
               DefaultValue = PreampBand.Wideband, 
               Value = PreampBand.Wideband, 
               SaveRecallType = SaveRecallType.Application
            };
            if (IoUtils.InternalPreampAvailable)
            {
                this.SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }

            //MaskPositionAuto
          
            m_MaskPositionAuto = new Keysight.SA.Data.BooleanParameter
            { 
                Key = "MaskPositionAuto", 
                DefaultValue = true,
                DisplayName = "Mask Position Auto", 
                Value = true , 
                SaveRecallType = SaveRecallType.Application 
            };

            m_MaskPositionType = new Keysight.SA.Data.EnumParameter<BriroDor.Measurements.BluetoothEnums.MaskPositionType> 
            {    
                DefaultValue = BriroDor.Measurements.BluetoothEnums.MaskPositionType.Auto, 
                DisabledErrorMessage = "", 
                DisplayName = "Mask Position Type", 
                Enabled = true, 
                Key = "MaskPositionType", 
                SaveRecallType = SaveRecallType.Application, 
                Value = BriroDor.Measurements.BluetoothEnums.MaskPositionType.Center
            };

            m_detectType = new Keysight.SA.Data.EnumParameter<DetectType>
            { 
                CustomerVisible = true,
                DefaultValue = DetectType.Average, 
                DisabledErrorMessage = "", 
                DisplayName = "Detect Type", 
                Enabled = true, 
                Key = "DetectType", 
                SaveRecallType = SaveRecallType.Application, 
                Value = DetectType.Average 
             };
            this.SetScpiCommand(m_detectType, "[:SENSe]:" + MeasNode + ":DTYPe", true, true);

            // An existing "Sweep Time" entry is reused and reconfigured in place. If that entry is
            // not an ITimeParameter, the as-cast yields null and the property writes below throw.
            // A newly created parameter is not added to the data dictionary here.
            if (data.Contains("Sweep Time"))
            {
                m_binSweepTime = data["Sweep Time"] as Keysight.SA.Data.ITimeParameter;
            }
            else
            {
                m_binSweepTime = new Keysight.SA.Data.TimeParameter
                {
                    Key = "Sweep Time"
                };
            }
            m_binSweepTime.DisplayName = "Sweep Time";
            m_binSweepTime.DefaultValue = 0.1;
            // Value is set only after DefaultValue, so the parameter starts at 0.1 s; that is
            // below the 0.120 s maximum set further down.
            m_binSweepTime.Value = m_binSweepTime.DefaultValue;

            // The knob uses a relative step of 0.01 and the step keys a relative step of 0.1.
            m_binSweepTime.RpgProvider = new ParameterStateFactory.RelativeStepProvider(0.01);
            m_binSweepTime.StepProvider = new ParameterStateFactory.RelativeStepProvider(0.1);

            // The sweep time range is 0.1 ms to 120 ms, and Accuracy is fixed at 7.
            m_binSweepTime.MinValue = 0.0001;
            m_binSweepTime.MaxValue = 0.120;
            m_binSweepTime.FormatString = "{0:A6}s";
            m_binSweepTime.FormattedValue = "5.0 us";
            m_binSweepTime.Accuracy = (Accuracy)AccuracyFactory.Fixed(7);
            m_binSweepTime.SaveRecallType = SaveRecallType.Application;
           
            SetScpiCommand(m_binSweepTime, "[:SENSe]:" + MeasNode + ":SWEep:TIME", true, true);


            // Same reuse rule as for sweep time: an entry of the wrong type leaves m_sweepPoints
            // null and the writes that follow throw.
            if (data.Contains("Sweep Points"))
            {
                m_sweepPoints = data["Sweep Points"] as Keysight.SA.Data.IIntParameter;
            }
            else
            {
                m_sweepPoints = new Keysight.SA.Data.IntParameter
                {
                    Key = "Sweep Points"
                };
            }
       
            m_sweepPoints.CustomerVisible = true;
            m_sweepPoints.DisplayName = "Points";
            m_sweepPoints.DisabledErrorMessage = "";
            m_sweepPoints.FormatString = "{0:D}";
            m_sweepPoints.MaxValue = 40001;
            m_sweepPoints.MinValue = 1;
            m_sweepPoints.DefaultValue = 1001;
            m_sweepPoints.Key = "Sweep Points";
            // Step keys and the knob are denied, so the point count changes only by direct entry
            // or SCPI, within 1 to 40001.
            m_sweepPoints.StepProvider = new DeniedStepProvider();
            m_sweepPoints.RpgProvider = new DeniedRpgProvider();
            m_sweepPoints.SaveRecallType = SaveRecallType.Application;
            // Value is assigned last, after DefaultValue, so the parameter starts at 1001 points.
            m_sweepPoints.Value = m_sweepPoints.DefaultValue;
            // Without the ACP license, sweep points and their auto flag exist but have no SCPI
            // command.
            if (BluetoothUtilities.IsLicensed(LogicalLicenseInterfaces.BluetoothType.Acp))
            {
                SetScpiCommand(m_sweepPoints, "[:SENSe]:" + MeasNode + ":SWEep:POINts", true, true);
            }
          
            // Auto Sweep Points
            m_sweepPointsAuto = new Keysight.SA.Data.BooleanParameter
            { 
                 Key = "SweepPointsAuto", 
                DefaultValue = true, 
                Value = true, 
                SaveRecallType = SaveRecallType.Application 
            };

            m_sweepPointsAuto.WrapAround = true;
            if (BluetoothUtilities.IsLicensed(LogicalLicenseInterfaces.BluetoothType.Acp))
            {
                SetScpiCommand(m_sweepPointsAuto, "[:SENSe]:" + MeasNode + ":SWEep:POINts:AUTO", true, true);
            }

            #endregion Paramater Definitions  
        }
        #endregion constructor

        [System.ComponentModel.DesignerCategory("")]
        public class BluetoothSpanProvider : BasePPDStepProvider
        {
            public BluetoothSpanProvider()
                : base(StepProviderType.Six)
            {

            }

            /// <summary>
            /// Only the sign of stepCount is used, never its size: any negative count gives -2 MHz,
            /// and zero or any positive count gives +2 MHz. For example, 79e6 with stepCount -3
            /// returns 77e6. This method does not clamp against the span limits.
            /// </summary>
            public override double GetNextValue(double curVal, int stepCount)
            {
                double stepSize = 2e6;
                if (stepCount < 0)
                {
                    stepSize *= -1;
                }

                return (curVal + stepSize);
            }
        }

        /// <summary>
        /// Runs as the StandSetting action's callback. It looks up the application container
        /// service, takes the current application's current measurement and casts it to
        /// AcpMeasurement; the hard cast throws if another measurement type is current.
        /// </summary>
        public static void StandSetting()
        {
            AcpMeasurement ACPMeasurement;
            BriroDor.InstInterfaces.IApplicationContainer appcon = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IApplicationContainer>();
            IApplication App1 = appcon.CurrentApplication as IApplication;
            ACPMeasurement = (AcpMeasurement)App1.CurrentMeasurement;

            IFrequencyParameter m_RBW;
            IFrequencyParameter m_VBW;
            IEnumParameter m_tracetype;
            IEnumParameter m_detector;
            IIntParameter m_sweepNum;
            ITimeParameter m_sweepTime;
            // channel setting
            IFrequencyParameter m_cf;
            IFrequencyParameter m_span;


            // Parameters are found by key in the measurement's data dictionary, and each one that
            // is missing or of another type is skipped by its null check.
            m_RBW = ACPMeasurement.DataDictionary[ "Resolution Band Width" ] as IFrequencyParameter;
            if (m_RBW != null)
            {
                // RBW and VBW are both reset to 100 kHz, the same value the constructor uses as
                // their default.
                m_RBW.Value = 100e3;
            }
            m_VBW = ACPMeasurement.DataDictionary[ "Video Bandwidth" ] as IFrequencyParameter;
            if (m_VBW != null)
            {
                m_VBW.Value = 100e3;
            }
            // Unlike the other keys, "Trace Type" and "Detector" are written without a null check,
            // so both must be present with the expected parameter types; otherwise a
            // NullReferenceException stops the preset before the remaining values are set.
            m_tracetype = ACPMeasurement.DataDictionary[ "Trace Type" ] as IEnumParameter;
            m_tracetype.Value = BriroDor.Types.TraceType.Average;
            m_detector = ACPMeasurement.DataDictionary[ "Detector" ] as IEnumParameter;
            m_detector.Value = BriroDor.Types.Detector.Rms;
            m_sweepNum = ACPMeasurement.DataDictionary[ "SweepNum" ] as IIntParameter;
            if (m_sweepNum != null)
            {
                // The number of sweeps is set to 10 and the sweep time to 0.1 s, which matches the
                // sweep time default set in the constructor.
                m_sweepNum.Value = 10;
            }
            m_sweepTime = ACPMeasurement.DataDictionary[ "Sweep Time" ] as ITimeParameter;
            if (m_sweepTime != null)
            {
                m_sweepTime.Value = 0.1;
            }
            m_cf = ACPMeasurement.DataDictionary[ "Center Frequency" ] as IFrequencyParameter;
            if (m_cf != null)
            {
                // The center frequency is set to 2.441 GHz and the span to 79 MHz, the span
                // maximum.
                m_cf.Value = 2.441e9;
            }
            m_span = ACPMeasurement.DataDictionary["Span"] as IFrequencyParameter;
            if (m_span != null)
            {
                m_span.Value = 79e6;
            }
            IEnumParameter m_measMethod = ACPMeasurement.DataDictionary["MeasMethod"] as IEnumParameter;
            if (m_measMethod != null)
            {
                // Measurement method goes back to Sweep and sweep points to automatic.
                m_measMethod.Value = BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep;
            }

            IBooleanParameter m_SweepPointsAuto = ACPMeasurement.DataDictionary["SweepPointsAuto"] as IBooleanParameter;
            if (m_SweepPointsAuto != null)
            {
                m_SweepPointsAuto.Value = true;
            }

            // The abort and restart come after every write, so the restarted measurement runs with
            // the whole new set of values at once.
            ACPMeasurement.AbortAndRestart();
        }

    }
}

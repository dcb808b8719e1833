/*
 * Builds the sense-state parameters for one measurement node: resolution and video bandwidth,
 * filter shape, measurement method, span, preamp, mask position, gate delay, sweep time, sync
 * interval, sweep points and sweep count. Each gets defaults, limits and step behaviour, and many
 * get SCPI paths built from the node name passed to the constructor. Sweep time and sweep points
 * reuse entries already in the data dictionary when present. A preset action is added to the
 * dictionary under "StandSetting"; when run, it finds the current measurement through the service
 * provider, writes fixed values into that measurement's dictionary and restarts it. Two nested
 * step providers give fixed 8 MHz steps and steps proportional to a value.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.Vsa.Measurement;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    /// <summary> 
    /// class which contains ccl which relates to sense state for WLAN IBSP measurement.
    /// </summary>
    [DesignerCategory("")]
    public class SenseStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Each field holds a parameter object created once in the constructor.
        /// </summary>
        private IFrequencyParameter m_RBW;
        private IFrequencyParameter m_VBW;
        private IEnumParameter m_RBWShape;
        private IEnumParameter m_measMethod; // FFT / Sweep for Modulation Spectrum markers measurements
        private ImmediateAction m_standSetting; 
        private IFrequencyParameter m_span;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private IBooleanParameter m_MaskPositionAuto;
        private IEnumParameter m_MaskPositionType;
        private ITimeParameter m_TimeGuardDelay;
        private ITimeParameter m_binSweepTime; // for ACP and Mask measurement.  value is same for ACLR:GDELay, but it is different RP key
        private IFrequencyParameter m_syncStep; // for ACP and Mask measurement
        private IIntParameter m_sweepPoints; // for ACP and Mask measurement
        private IBooleanParameter m_sweepPointsAuto; // for ACP and Mask measurement
        private IIntParameter m_sweepNum; // for ACP and Mask measurement

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        /// <param name="app">ApplicationBase</param>
        /// <param name="MeasNode">string of MeasurementNode</param>
        public SenseStateFactory(IDataDictionary data, ApplicationBase app, string MeasNode)
            : base("IbspSenseStateFactory")
        {
            // create platform database stuff
            Hashtable PlatformDB = data["PlatformDatabase"] as Hashtable;

            // If "PlatformDatabase" is missing or not a Hashtable, the as-cast yields null and
            // this indexing throws NullReferenceException; a table entry that is not a double[]
            // makes the cast throw InvalidCastException.
            double[] flatTop = InfoBwUtils.ExtendSequenceForBBIQ((double[])PlatformDB["RbwFlattopTable"], PlatformDB, CommonPPDSequence.sixPPD);
            // One provider built from the extended flat-top table serves as both knob and step
            // provider for RBW and for VBW, so both walk the same value list.
            ExplicitSequenceProvider RbwSequenceProvider = new ExplicitSequenceProvider(new ExplicitSequence(flatTop));

            // initialize the request(s)
            m_RBW = new FrequencyParameter();
            m_RBW.CustomerVisible = true;
            m_RBW.DisplayName = SoftpanelResources.ResBw;
            m_RBW.EntryQuantizer = null;
            m_RBW.FormatString = "{0:A5}Hz";
            m_RBW.Key = "Resolution Band Width";
            m_RBW.MinValue = 1;
            m_RBW.MaxValue = 8000000; //8MHz
            m_RBW.DefaultValue = 10000;
            m_RBW.RpgProvider = RbwSequenceProvider;
            m_RBW.RpgTicksPerRevolution = 24;
            m_RBW.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            m_RBW.StepProvider = RbwSequenceProvider;
            // The value is assigned after the limits and default, so the starting 10 kHz sits
            // inside the 1 Hz to 8 MHz range.
            m_RBW.Value = m_RBW.DefaultValue;

            // Both the BANDwidth and BWIDth spellings are registered for the same parameter; for a
            // node string "NODE" the first reads "[:SENSe]:NODE:BANDwidth[:RESolution]".
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BANDwidth[:RESolution]");
            SetScpiCommand(m_RBW, "[:SENSe]:" + MeasNode + ":BWIDth[:RESolution]");

            m_VBW = new FrequencyParameter();
            m_VBW.CustomerVisible = true;
            m_VBW.DisplayName = SoftpanelResources.VideoBw;
            m_VBW.EntryQuantizer = null;
            m_VBW.FormatString = "{0:A5}Hz";
            m_VBW.Key = "Video Bandwidth";
            m_VBW.MinValue = 1;
            m_VBW.MaxValue = 50000e3; //50MHz
            m_VBW.DefaultValue = 30e3;
            // VBW reuses the RBW sequence provider even though its maximum is 50 MHz against RBW's
            // 8 MHz, so its steps follow the RBW table.
            m_VBW.RpgProvider = RbwSequenceProvider;
            m_VBW.RpgTicksPerRevolution = 24;
            m_VBW.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            m_VBW.StepProvider = RbwSequenceProvider;
            m_VBW.Value = m_VBW.DefaultValue;

            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BANDwidth:VIDeo");
            SetScpiCommand(m_VBW, "[:SENSe]:" + MeasNode + ":BWIDth:VIDeo");

            // The shape starts as Gaussian, and no SCPI command is registered for it here.
            m_RBWShape = new EnumParameter<RbwFilterType>(true, null);
            m_RBWShape.CustomerVisible = true;
            m_RBWShape.DisabledErrorMessage = "";
            m_RBWShape.Enabled = true;
            m_RBWShape.Key = "Resolution Bandwidth Shape";
            m_RBWShape.DefaultValue = RbwFilterType.GAUSsian;
            m_RBWShape.Value = RbwFilterType.GAUSsian;
            m_RBWShape.SaveRecallType = SaveRecallRestoreTypes.RunOnly;

            m_measMethod = new EnumParameter<MeasureMethod>(true, null);
            m_measMethod.CustomerVisible = true;
            m_measMethod.DisabledErrorMessage = "";
            m_measMethod.Enabled = true;
            m_measMethod.Key = "MeasMethod";
            m_measMethod.DefaultValue = MeasureMethod.FFT;
            m_measMethod.Value = m_measMethod.DefaultValue;
            m_measMethod.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            // Starts on FFT; the StandSetting preset switches it to Sweep.
            SetScpiCommand(m_measMethod, "[:SENSe]:" + MeasNode + ":METHod");

            m_standSetting = new ImmediateAction();
            // The action is stored in the dictionary under "StandSetting" before its callback is
            // attached; the callback is static, so it finds its measurement through the service
            // provider rather than through this instance.
            data.Add("StandSetting",m_standSetting);
            m_standSetting.CallbackDelegate = new Action(StandSetting);
            SetScpiCommand(m_standSetting, "[:SENSe]:" + MeasNode + ":PRESet:STANdard");

            // Span defaults to 228 MHz, shown with four significant digits, and gets no SCPI
            // command or step provider here.
            m_span = new FrequencyParameter();
            m_span.FormatString = "{0:A4}Hz";
            m_span.Key = "Span";
            m_span.DefaultValue = 228e6;
            m_span.Value = 228e6;
            m_span.SaveRecallType = SaveRecallRestoreTypes.RunOnly;

            // Internal Preamp
            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            // The preamp state and band parameters are always created, but their SCPI commands are
            // registered only when the instrument reports an internal preamp.
            if (IoUtils.InternalPreampAvailable)               
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat); 
            m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.LOW;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            if (IoUtils.InternalPreampAvailable)
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);



            // Request for Mask Auto
            m_MaskPositionAuto = new BooleanParameter();
            m_MaskPositionAuto.Key = "MaskPositionAuto";
            m_MaskPositionAuto.DefaultValue = true;
            m_MaskPositionAuto.DisplayName = "Mask Position Auto";
            m_MaskPositionAuto.Value = true;
            m_MaskPositionAuto.SaveRecallType = SaveRecallRestoreTypes.RunOnly;;

            // Request for Mask Center Position Type
            m_MaskPositionType = new EnumParameter<MaskPositionType>(true, null);
            m_MaskPositionType.DefaultValue = MaskPositionType.Auto;
            m_MaskPositionType.DisabledErrorMessage = "";
            m_MaskPositionType.DisplayName = "Mask Position Type";
            m_MaskPositionType.Enabled = true;
            m_MaskPositionType.Key = "MaskPositionType";
            m_MaskPositionType.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            // DefaultValue is Auto while the starting Value is Center, so a fresh state and a
            // reset to default give different values.
            m_MaskPositionType.Value = MaskPositionType.Center;

            // Time Gate Delay request
            m_TimeGuardDelay = new TimeParameter();
            m_TimeGuardDelay.CustomerVisible = true;
            m_TimeGuardDelay.DefaultValue = -5e-6;
            m_TimeGuardDelay.DisabledErrorMessage = "";
            m_TimeGuardDelay.DisplayName = "Time gate Delay";
            m_TimeGuardDelay.Enabled = true;
            m_TimeGuardDelay.FormatString = "{0:A5}s";
            m_TimeGuardDelay.FormattedValue = "5.0 us";
            m_TimeGuardDelay.Key = "TimeGuardDelay";
            // The delay may be negative; the range is symmetric at ±126 us with a default of -5
            // us.
            m_TimeGuardDelay.MinValue = -126e-6;
            m_TimeGuardDelay.MaxValue = 126e-6;
            // The knob moves 0.01 us per tick and the step keys 0.1 us, both small against the
            // ±126 us range.
            m_TimeGuardDelay.RpgProvider = new ConstantStepProvider(0.01e-6);
            m_TimeGuardDelay.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            m_TimeGuardDelay.StepProvider = new ConstantStepProvider(0.1e-6);
            m_TimeGuardDelay.Value = -5e-6;
            // This path is fixed and does not include MeasNode, so every node registers the same
            // ACLRatio gate-delay command.
            SetScpiCommand(m_TimeGuardDelay, "[:SENSe]:ACLRatio:GDELay", true, true);

            // Time Sweep
            if (data.Contains("Sweep Time"))
                m_binSweepTime = data["Sweep Time"] as ITimeParameter;
            else
            {
                m_binSweepTime = new TimeParameter();
                m_binSweepTime.Key = "Sweep Time";
            }
            m_binSweepTime.DisplayName = "Sweep time";
            m_binSweepTime.DefaultValue = 0.0015;
            m_binSweepTime.Value = m_binSweepTime.DefaultValue;
            // These are the nested RelativeStepProvider built without a reference parameter, so
            // steps scale with the current value: from 1.5 ms one step-key press gives 1.5 + 1.5 ×
            // 0.1 × 1 = 1.65 ms, and one knob tick gives 1.515 ms.
            m_binSweepTime.RpgProvider = new RelativeStepProvider(0.01);
            m_binSweepTime.StepProvider = new RelativeStepProvider(0.1);
            m_binSweepTime.MinValue = 0.0001;
            m_binSweepTime.MaxValue = 120e-3;
            m_binSweepTime.FormatString = "{0:A6}s";
            m_binSweepTime.FormattedValue = "5.0 us";
            m_binSweepTime.Accuracy = AccuracyFactory.Fixed(7);
            m_binSweepTime.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            SetScpiCommand(m_binSweepTime, "[:SENSe]:" + MeasNode + ":SWEep:TIME", true, true);

            // Syn step
            m_syncStep = new FrequencyParameter();
            m_syncStep.CustomerVisible = true;
            m_syncStep.DisabledErrorMessage = "";
            m_syncStep.Key = "SyncStep";
            m_syncStep.DisplayName = "Sync Interval";
            m_syncStep.MinValue = 1e6;
            m_syncStep.MaxValue = 80e6;
            // The default of 79 MHz lies within 1 to 80 MHz, and both knob and keys move in 1 MHz
            // steps.
            m_syncStep.DefaultValue = 79e6;
            m_syncStep.Accuracy = AccuracyFactory.Complex(8, -6);
            m_syncStep.FormattedValue = "10 MHz";
            m_syncStep.StepProvider = new ConstantStepProvider(1e6);
            m_syncStep.RpgProvider = new ConstantStepProvider(1e6);
            m_syncStep.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            SetScpiCommand(m_syncStep, "[:SENSe]:" + MeasNode + ":SYNC:INTerval", true, true);

            // Sweep Points
            if (data.Contains("Sweep Points"))
                m_sweepPoints = data["Sweep Points"] as IIntParameter;
            else
            {
                m_sweepPoints = new IntParameter();
                m_sweepPoints.Key = "Sweep Points";
            }
            m_sweepPoints.CustomerVisible = true;
            m_sweepPoints.DisplayName = "Points";
            m_sweepPoints.DisabledErrorMessage = "";
            m_sweepPoints.FormatString = "{0:D}";
            m_sweepPoints.MaxValue = 40001;
            m_sweepPoints.MinValue = 1;
            m_sweepPoints.DefaultValue = 32000;
            m_sweepPoints.Key = "Sweep Points";
            m_sweepPoints.StepProvider = new DeniedStepProvider();
            m_sweepPoints.RpgProvider = new DeniedRpgProvider();
            m_sweepPoints.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            // The default of 32000 points sits within the 1 to 40001 range.
            m_sweepPoints.Value = m_sweepPoints.DefaultValue;

            SetScpiCommand(m_sweepPoints, "[:SENSe]:" + MeasNode + ":SWEep:POINts", true, true);
            
            // Sweep Points Auto
            m_sweepPointsAuto = new BooleanParameter();
            m_sweepPointsAuto.Key = "SweepPointsAuto";
            m_sweepPointsAuto.DefaultValue = true;
            m_sweepPointsAuto.Value = m_sweepPointsAuto.DefaultValue;
            m_sweepPointsAuto.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            m_sweepPointsAuto.WrapAround = true;

            SetScpiCommand(m_sweepPointsAuto, "[:SENSe]:" + MeasNode + ":SWEep:POINts:AUTO", true, true);

            // Sweep count
            m_sweepNum = new IntParameter();
            m_sweepNum.CustomerVisible = true;
            // Defaults to 10 sweeps in a range of 1 to 10000; the StandSetting preset lowers it to
            // 1.
            m_sweepNum.DefaultValue = 10;
            m_sweepNum.DisplayName = "Sweep Num";
            m_sweepNum.Enabled = true;
            m_sweepNum.Key = "SweepNum";
            m_sweepNum.MaxValue = 10000;
            m_sweepNum.MinValue = 1;
            m_sweepNum.SaveRecallType = SaveRecallRestoreTypes.RunOnly;
            m_sweepNum.Value = 10;
            SetScpiCommand(m_sweepNum, "[:SENSe]:" + MeasNode + ":SWEep:NUMBer");
        }

        /// <summary>
        /// This function is executed when standard is set
        /// </summary>
        public static void StandSetting()
        {

            IbspMeasurement measInstanceGlob;
            // The hard cast to IbspMeasurement throws InvalidCastException if another measurement
            // is current, and a current application that is not an IApplication leaves vsa null so
            // the next line throws.
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            IApplication vsa = appContainer.CurrentApplication as IApplication;
            measInstanceGlob = (IbspMeasurement)vsa.CurrentMeasurement;

            // Each lookup uses the same key the constructor gave the parameter and casts with as;
            // a missing or mismatched entry is skipped by the null check.
            IFrequencyParameter rbw = measInstanceGlob.DataDictionary["Resolution Band Width"] as IFrequencyParameter;
            if (rbw != null)
            {
                rbw.Value = 10e3;
            }

            IFrequencyParameter vbw = measInstanceGlob.DataDictionary["Video Bandwidth"] as IFrequencyParameter;
            if (vbw != null)
            {
                vbw.Value = 30e3;
            }


            // Trace Type and Detector are not null-checked, so the dictionary must hold enum
            // parameters under both keys or these writes throw NullReferenceException.
            IEnumParameter traceType = measInstanceGlob.DataDictionary["Trace Type"] as IEnumParameter;
            traceType.Value = TraceType.Average;


            IEnumParameter detector = measInstanceGlob.DataDictionary["Detector"] as IEnumParameter;
            detector.Value = Detector.AverageLog;


            IIntParameter sweeps = measInstanceGlob.DataDictionary["SweepNum"] as IIntParameter;
            if (sweeps != null)
            {
                sweeps.Value = 1;
            }


            // 630 MHz is the midpoint of the 470 MHz start and 790 MHz stop set below: (470 + 790)
            // / 2 = 630, spanning 320 MHz.
            IFrequencyParameter ACLRCenterFreq = measInstanceGlob.DataDictionary["ACLRCenterFrequency"] as IFrequencyParameter;
            if (ACLRCenterFreq != null)
            {
                ACLRCenterFreq.Value = 630e6;
            }


            IFrequencyParameter start = measInstanceGlob.DataDictionary["StartFrequency"] as IFrequencyParameter;
            if (start != null)
            {
                start.Value = 470e6;
            }
            IFrequencyParameter stop = measInstanceGlob.DataDictionary["StopFrequency"] as IFrequencyParameter;
            if (stop != null)
            {
                stop.Value = 790e6;
            }

            IEnumParameter measMethod = measInstanceGlob.DataDictionary["MeasMethod"] as IEnumParameter;
            if (measMethod != null)
            {
                measMethod.Value = MeasureMethod.Sweep;
            }
           
            // Runs only after every preset value is written, so the restart begins with the full
            // set in place.
            measInstanceGlob.AbortAndRestart(true);

        }


        /// <summary>
        /// A step provider that steps the span by a fixed 8 MHz amount
        /// </summary>
        [DesignerCategory("")]
        public class WlanIbspSpanProvider : BasePPDStepProvider
        {
            /// <summary>
            /// Creates an instance of this class and provides a Six channel PPD
            /// </summary>
            public WlanIbspSpanProvider()
                : base(StepProviderType.Six)
            {
            }

            /// <summary>
            /// Method which gets the next value for the span.
            /// </summary>
            /// <param name="curVal">current value</param>
            /// <param name="stepCount">step direction</param>
            /// <returns>Return the next value of the increment list</returns>
            public override double GetNextValue(double curVal, int stepCount)
            {
                // The step is a fixed 8 MHz and only the sign of stepCount is used: from 228 MHz a
                // stepCount of 3 gives 236 MHz, not 252 MHz, and a stepCount of 0 counts as
                // upward.
                double stepAmount = 8e6 / (double)1;

                if (stepCount < 0)
                    stepAmount *= -1;

                return curVal + stepAmount;
            }
        }
        /// <summary>
        /// A stepprovider for the offset channel
        /// </summary>
        [DesignerCategory("")]
        public class RelativeStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// The reference key and dictionary stay null when the one-argument constructor is
            /// used, which makes every step relative to the current value.
            /// </summary>
            private string m_relativeToParameter;
            private IDataDictionary m_data;
            private double m_multiplier;

            public RelativeStepProvider(double multiplier)
            {
                m_multiplier = multiplier;
            }

            public RelativeStepProvider(double multiplier, string relativeTo, IDataDictionary dd)
                : this(multiplier)
            {
                m_relativeToParameter = relativeTo;
                m_data = dd;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                double returnValue;
                // With a reference parameter of 20 MHz, multiplier 0.1 and stepCount -2, the
                // result is the current value minus 4 MHz; without one, a current value of 0 never
                // moves, since the step is the value times the multiplier.
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                    returnValue = currentValue + (m_data.SafeGet<IDoubleParameter>(m_relativeToParameter).Value * m_multiplier * stepCount);
                else
                    returnValue = currentValue + (currentValue * m_multiplier * stepCount);
                return returnValue;
            }
        }
    }
}

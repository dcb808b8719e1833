/*
 * Builds and configures the parameter objects for one measurement: acquisition and sampling
 * settings, display frequency and time, Y-axis scaling for two views, X-axis scaling for the first
 * view, view selection, limit-test thresholds and a twelve-entry marker array. Most parameters get
 * a key, range, format, default and save/recall type in an object initializer. Display and limit
 * parameters are then passed to SetScpiCommand with a command path built from the measurement node
 * name. When the UI type is WPF, a final pass calls SetScpiCommand again on the axis parameters
 * with window-based paths, so it must run after every field is assigned. Nested step-provider
 * classes supply the step-key and knob behaviour, and two of them look up another parameter by key
 * on every step rather than at construction.
 */
using System;
using System.Collections;
using System.Windows;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.TMFrameworkInternal.DataVisualization;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.BackusDsp;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.IbspMeasurement
{
    /// <summary>
    /// Keeps a reference to each parameter it creates. The constructor is the only place these
    /// fields are assigned, and SetScpiCommandsWpf reads them afterwards.
    /// </summary>
    public class ParameterStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Of the parameters below, only m_acquisitionTime may be an existing instance taken from
        /// the data dictionary; every other field is a newly created object.
        /// </summary>
        IFrequencyParameter m_txFrequency;
        IFrequencyParameter m_startFrequency;
        IFrequencyParameter m_displayCF;
        ITimeParameter m_displayTime;
        IFrequencyParameter m_Used_Span;
        ITimeParameter m_acquisitionTime;
        ITimeParameter m_centerOfAcquisition;
        IDoubleParameter m_sampleInterval;
        IEnumParameter m_sweepTypeUI;
        IIntParameter m_envelopePoints;
        IIntParameter m_phNoiseOpt;
        IIntParameter m_decimationRate;

        #region Y ScaleControls
        /// <summary>
        /// The DoYAutoScale flags default to false and the YAutoScale flags to true. The FFT pair
        /// takes its starting values from the RF pair's defaults.
        /// </summary>
        IBooleanParameter m_DoYAutoScale_RF;
        IBooleanParameter m_YAutoScale_RF;
        IBooleanParameter m_DoYAutoScale_FFT;
        IBooleanParameter m_YAutoScale_FFT;
        IAmplitudeParameter m_refValue_RF;
        IRelativeAmplitudeParameter m_scalePerDiv_RF;
        IEnumParameter m_refPosition_RF;
        IAmplitudeParameter m_refValue_FFT;
        IRelativeAmplitudeParameter m_scalePerDiv_FFT;
        IEnumParameter m_refPosition_FFT;
        #endregion

        #region X ScaleControls
        /// <summary>
        /// X-axis controls exist only for view 1, and their command paths use a fixed node name
        /// instead of MeasNode.
        /// </summary>
        ITimeParameter m_XReferenceValue;
        ITimeParameter m_XScalePerDiv;
        IEnumParameter m_XRefPosition_RfEnv;
        IBooleanParameter m_XAutoScale_RfEnv;
        #endregion

        #region View Controls
        IEnumParameter m_ViewSelect;
        IIntParameter m_ViewSelectNum;
        #endregion

        #region LimitTest
        IBooleanParameter m_limitTestState;
        IAmplitudeParameter m_FarLimit;
        IAmplitudeParameter m_NearLimit;
        IRelativeAmplitudeParameter m_RelativeLimit;
        #endregion

        #region Markers
        /// <summary>
        /// Holds one integer parameter per marker, twelve in all, each holding a trace number from
        /// 1 to 3.
        /// </summary>
        IIntParameterArray m_MarkerTraceArray;
        #endregion

        public ParameterStateFactory(IDataDictionary data, ApplicationBase app, string MeasNode)
            : base("IbspParameterStateFactory")
        {
            // The platform database must be stored under this key as a Hashtable. If the entry is
            // missing or has another type, pd is null and the next line throws.
            Hashtable pd = data["PlatformDatabase"] as Hashtable;

            double[] rbwFlattopTable = (double[])pd["RbwFlattopTable"];

            double[] rbwSetTenPercent = (double[])pd["RbwSetTenPercent"];
            double[] rbwTable = InfoBwUtils.ExtendSequenceForBBIQ(rbwFlattopTable, pd, CommonPPDSequence.sixPPD);
            ExplicitSequenceProvider rbwStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(rbwTable));

            //BTMode
            if (data.Contains("BTModeAcqTime"))
            {
                // An acquisition-time parameter already in the dictionary is reused, and the
                // properties below are set on that same object. Otherwise a new one is created
                // under the same key.
                m_acquisitionTime = data["BTModeAcqTime"] as ITimeParameter;
            }
            else
            {
                m_acquisitionTime = new TimeParameter()
                {
                    Key = "BTModeAcqTime"
                };
            }
            // These settings run in both cases, so they overwrite the range, format and
            // save/recall type of a reused parameter. Value is not assigned here, so a reused
            // parameter keeps its current value.
            m_acquisitionTime.CustomerVisible = true;
            m_acquisitionTime.DisabledErrorMessage = "";
            m_acquisitionTime.DisplayName = "Acquisition Time";
            m_acquisitionTime.Enabled = true;
            m_acquisitionTime.FormatString = "{0:A4}s";
            m_acquisitionTime.FormattedValue = "3.0 ms";
            m_acquisitionTime.Key = "BTModeAcqTime";
            m_acquisitionTime.MinValue = 0.0001;
            m_acquisitionTime.MaxValue = 100;
            // Step keys move the time by 10% of its current value and each knob tick by 1%. For
            // example, 3 ms steps up to 3.3 ms or down to 2.7 ms.
            m_acquisitionTime.StepProvider = new RelativeStepProvider(0.1);
            m_acquisitionTime.RpgProvider = new RelativeStepProvider(0.01);
            m_acquisitionTime.SaveRecallType = SaveRecallType.NonVolatile;


            // Set to half the acquisition time as it stands at this moment, for example 1.5 ms for
            // 3 ms. It is computed once here, and nothing in this class updates it when the
            // acquisition time changes later.
            m_centerOfAcquisition = new TimeParameter()
            {

                CustomerVisible = false,
                DefaultValue = m_acquisitionTime.Value / 2.0,
                Key = "CenterOfAcquisition",
                SaveRecallType = SaveRecallType.NonVolatile,
                Value = m_acquisitionTime.Value / 2.0,
            };


            // Defaults to 125 ns. A lower bound of zero is set, but no upper bound.
            m_sampleInterval = new DoubleParameter()
            {
                Key = "SampleInterval",
                FormatString = "{0:A5}",
                FormattedValue = "1.0000",
                MinValue = 0.0,
                DefaultValue = 125e-9,
                Value = 125e-9,
                SaveRecallType = SaveRecallType.NonVolatile,
            };


            // Starts at zero with a minimum of zero. Its save/recall type is None, unlike most
            // parameters here.
            m_envelopePoints = new IntParameter()
            {
                Key = "EnvelopePoints",
                MinValue = 0,
                DefaultValue = 0,
                Value = 0,
                SaveRecallType = SaveRecallType.None,
            };


            // The decimation rate has a minimum of 1 and starts there; no maximum is set.
            m_decimationRate = new IntParameter()
            {
                CustomerVisible = true,
                DefaultValue = 1,
                DisabledErrorMessage = "",
                DisplayName = IbspResources.DecimationRateAF,
                Enabled = true,
                Key = "DecimationRate",
                MinValue = 1,
                SaveRecallType = SaveRecallType.NonVolatile,
                Value = 1,
            };

            // The sweep-type selection starts at SwAndDFT and is the only parameter here marked
            // Volatile.
            m_sweepTypeUI = new EnumParameter<AcquisitionTech>(true)
            {
                Key = "MeasSweepTypeUI",
                DefaultValue = AcquisitionTech.SwAndDFT,
                Value = AcquisitionTech.SwAndDFT,
                SaveRecallType = SaveRecallType.Volatile,
            };

            // Added IntParameters
            ILoMapping loMapping = (ILoMapping)pd["LOMapping"];

            // The upper bound depends on the LO mapping read just above: 5 when HasSpurAvoidance
            // is true, otherwise 3. No Value is assigned in this initializer; the DefaultValue is
            // 3.
            m_phNoiseOpt = new IntParameter()
            {
                CustomerVisible = true,
                DefaultValue = 3,
                DisabledErrorMessage = "",
                DisplayName = "",
                EntryQuantizer = null,
                FormatString = "{0:D}",
                FormattedValue = "2",
                Key = "Phase Noise Opt",
                MaxValue = loMapping.HasSpurAvoidance ? 5 : 3,
                MinValue = 1,
                SaveRecallType = SaveRecallType.NonVolatile,

            };

            //TX_FREQ//
            m_txFrequency = new FrequencyParameter()
            {
                Accuracy = AccuracyFactory.Complex(12, 0),
                CustomerVisible = true,
                DisabledErrorMessage = "",
                DisplayName = "TxFrequency",
                Enabled = true,
                FormatString = "{0:A13}Hz",
                FormattedValue = "2.405000000 GHz",
                Key = "TxFrequency",
                RpgTicksPerRevolution = 48,
                SaveRecallType = SaveRecallType.NonVolatile,
                DefaultValue = 2402e6,
                Value = 2402e6
            };

            //START_FREQUENCY//
            m_startFrequency = new FrequencyParameter()
            {
                Accuracy = AccuracyFactory.Complex(12, 0),
                CustomerVisible = true,
                DisabledErrorMessage = "",
                DisplayName = "StartFrequency",
                Enabled = true,
                FormatString = "{0:A13}Hz",
                FormattedValue = "2.405000000 GHz",
                Key = "StartFrequency",
                RpgTicksPerRevolution = 48,
                SaveRecallType = SaveRecallType.NonVolatile,
                DefaultValue = 2401.55e6,
                Value = 2401.55e6
            };

            //DISPLAY_CF//
            m_displayCF = new FrequencyParameter()
            {
                Accuracy = AccuracyFactory.Complex(12, 0),
                CustomerVisible = true,
                DisabledErrorMessage = "",
                DisplayName = "DisplayCF",
                Enabled = true,
                FormatString = "{0:A13}Hz",
                FormattedValue = "2.405500000 GHz",
                Key = "DisplayCF",
                RpgTicksPerRevolution = 48,
                SaveRecallType = SaveRecallType.None,
                DefaultValue = 2405.5e6,
                Value = 2405.5e6
            };

            // Uses the same proportional stepping as the acquisition time (10% per step key, 1%
            // per knob tick) and starts at 3 ms.
            m_displayTime = new TimeParameter()
            {
                CustomerVisible = true,
                DefaultValue = 3e-3,
                DisabledErrorMessage = "",
                DisplayName = "DisplayTime",
                Enabled = true,
                FormatString = "{0:A3}s",
                FormattedValue = "3.0 ms",
                Key = "DisplayTime",
                RpgProvider = new RelativeStepProvider(0.01),
                SaveRecallType = SaveRecallType.None,
                StepProvider = new RelativeStepProvider(0.10),
                Value = 3e-3,
            };

            //USED_SPAN//
            m_Used_Span = new FrequencyParameter()
            {
                FormatString = "{0:A5}Hz",
                Key = "Used Span",
                DisplayName = SoftpanelResources.Span,
                FormattedValue = "1.0000 MHz",
                MaxValue = InfoBwUtils.GetMaxInfoBW(pd),
                MinValue = 10.0,
                DefaultValue = InfoBwUtils.GetMaxInfoBW(pd),
                Value = InfoBwUtils.GetMaxInfoBW(pd),
                SaveRecallType = SaveRecallType.NonVolatile,
            };


            #region Y Axis

            #region RF
            // This flag gets no display name and no command path here, unlike YAutoScale_RF below.
            m_DoYAutoScale_RF = new BooleanParameter()
            {
                Key = "DoYAutoScale_RF",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.NonVolatile,
            };

            m_YAutoScale_RF = new BooleanParameter()
            {
                Key = "YAutoScale_RF",
                DisplayName = "Y Auto Scaling",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallType.NonVolatile,
            };
            // RF paths sit under VIEW1:WINDow1. With a node name NODE, the path is
            // "DISPlay:NODE:VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle".
            SetScpiCommand(m_YAutoScale_RF, "DISPlay:" + MeasNode + ":VIEW1" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:COUPle");

            // The range is -100 to 30 dBm. The starting Value is 2, while DefaultValue is 0. Both
            // step providers read the parameter keyed "ScalePerDivision_RF", which is the key of
            // m_scalePerDiv_RF. That parameter is created after this one, which works because the
            // lookup happens only when a step is taken. At 10 dB/div, a step key moves 10 dB and a
            // knob tick moves 1 dB.
            m_refValue_RF = new AmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = 0,
                DisabledErrorMessage = "",
                DisplayName = SoftpanelResources.RefValue,
                Enabled = true,
                FormatString = "{0:F2}dBm",
                FormattedValue = "-30.00 dBm",
                InternalUnit = AntennaAmplitudeUnit.dBm,
                Key = "ReferenceLevel_RF",
                MaxValue = 30,
                MinValue = -100,
                NanAllowed = false,
                RpgProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 0.1),
                RpgTicksPerRevolution = 24,
                SaveRecallType = SaveRecallType.NonVolatile,
                StepProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 1),
                Value = 2,
            };
            SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":VIEW1" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:RLEVel");

            // Step keys follow the L125 logarithmic sequence. The knob uses
            // ScalePerDivisionRpgProvider, which steps in tenths below 1 dB and whole dB at or
            // above it. The range is 0.1 to 30 dB.
            m_scalePerDiv_RF = new RelativeAmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = 10,
                DisabledErrorMessage = "",
                DisplayName = SoftpanelResources.ScalePerDiv,
                Enabled = true,
                FormatString = "{0:F1}dB",
                FormattedValue = "20.0 dB",
                Key = "ScalePerDivision_RF",
                MaxValue = 30,
                MinValue = 0.1,
                NanAllowed = false,
                RpgProvider = new ScalePerDivisionRpgProvider(),
                RpgTicksPerRevolution = 24,
                SaveRecallType = SaveRecallType.NonVolatile,
                StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125),
                Value = 10,
            };
            SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":VIEW1" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:PDIVision");

            // The reference position starts at Top and gets a VIEW1 command path like the other RF
            // Y controls.
            m_refPosition_RF = new EnumParameter<YRefPosition>(true)
            {
                DefaultValue = YRefPosition.Top,
                DisabledErrorMessage = "",
                DisplayName = SoftpanelResources.ReferencePosition,
                Enabled = true,
                Key = "YRefPosition_RF",
                SaveRecallType = SaveRecallType.NonVolatile,
                Value = YRefPosition.Top,
            };
            SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":VIEW1" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:RPOSition");
            #endregion

            #region FFT
            // Value copies the RF DefaultValue (false). Changing the RF default therefore changes
            // this parameter's starting value, while its own DefaultValue stays false.
            m_DoYAutoScale_FFT = new BooleanParameter()
            {
                Key = "DoYAutoScale_FFT",
                DefaultValue = false,
                Value = m_DoYAutoScale_RF.DefaultValue,
                SaveRecallType = SaveRecallType.NonVolatile,
            };

            // Value copies the RF DefaultValue (true), so the two parameters start alike only
            // while both defaults agree.
            m_YAutoScale_FFT = new BooleanParameter()
            {
                Key = "YAutoScale_FFT",
                DisplayName = "Y Auto Scaling",
                DefaultValue = true,
                Value = m_YAutoScale_RF.DefaultValue,
                SaveRecallType = SaveRecallType.NonVolatile,
            };
            // FFT paths use VIEW2 where the RF paths use VIEW1; the rest of each path matches.
            SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":VIEW2" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:COUPle");

            // The step providers read "YScalePerDiv", which is the key of m_scalePerDiv_FFT. The
            // pairing exists only through that string, so renaming either key breaks the step
            // lookup.
            m_refValue_FFT = new AmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = 0,
                DisabledErrorMessage = "",
                DisplayName = SoftpanelResources.RefValue,
                Enabled = true,
                FormatString = "{0:F2}dBm",
                FormattedValue = "-30.00 dBm",
                InternalUnit = AntennaAmplitudeUnit.dBm,
                Key = "YRefValue",
                MaxValue = 30,
                MinValue = -100,
                NanAllowed = false,
                RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv", 0.1),
                RpgTicksPerRevolution = 24,
                SaveRecallType = SaveRecallType.NonVolatile,
                StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv", 1),
                Value = 0,
            };
            SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":VIEW2" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:RLEVel");

            // Configured like the RF scale per division, except that the format shows two
            // decimals.
            m_scalePerDiv_FFT = new RelativeAmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = 10,
                DisabledErrorMessage = "",
                DisplayName = SoftpanelResources.ScalePerDiv,
                Enabled = true,
                FormatString = "{0:F2}dB",
                FormattedValue = "20.0 dB",
                Key = "YScalePerDiv",
                MaxValue = 30,
                MinValue = 0.1,
                NanAllowed = false,
                RpgProvider = new ScalePerDivisionRpgProvider(),
                RpgTicksPerRevolution = 24,
                SaveRecallType = SaveRecallType.NonVolatile,
                StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125),
                Value = 10,
            };
            SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":VIEW2" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:PDIVision");

            m_refPosition_FFT = new EnumParameter<YRefPosition>(true)
            {
                DefaultValue = YRefPosition.Top,
                DisabledErrorMessage = "",
                DisplayName = SoftpanelResources.ReferencePosition,
                Enabled = true,
                Key = "YRefPosition",
                SaveRecallType = SaveRecallType.NonVolatile,
                Value = YRefPosition.Top,
            };
            SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":VIEW2" + ":WINDow1" + ":TRACe" + ":Y[:SCALe]:RPOSition");
            #endregion

            #region View Control
            // The view selection starts at RfSpectrum and is saved as NonVolatile.
            m_ViewSelect = new EnumParameter<ViewSelect>(true)
            {
                CustomerVisible = true,
                DefaultValue = ViewSelect.RfSpectrum,
                DisabledErrorMessage = "",
                DisplayName = "View Select",
                Enabled = true,
                Key = "ViewSelect",
                SaveRecallType = SaveRecallType.NonVolatile,
                Value = ViewSelect.RfSpectrum,
            };
            SetScpiCommand(m_ViewSelect, "DISPlay:" + MeasNode + ":VIEW1" + "[:SELect]");

            // Limited to 1 or 2 and starts at 2. No save/recall type is set here.
            m_ViewSelectNum = new IntParameter()
            {
                Key = "ViewSelectNum",
                DefaultValue = 2,
                MinValue = 1,
                MaxValue = 2,
                Value = 2,
            };
            SetScpiCommand(m_ViewSelectNum, "DISPlay:" + MeasNode + ":VIEW1" + ":NSELect");
            #endregion
            #endregion

            #region X Scaling
            // A step key moves the reference by one XScalePerDivision value and a knob tick by a
            // tenth of it. At 0.07 ms per division, that is 70 µs per step key and 7 µs per tick.
            // The providers look the key up in DataDictionary, not in the constructor's data
            // argument.
            m_XReferenceValue = new TimeParameter()
            {
                CustomerVisible = true,
                DefaultValue = 0.0,
                DisabledErrorMessage = IbspResources.XRefValueDisabledMessage,
                DisplayName = IbspResources.XRefValueAF,
                Enabled = true,
                FormattedValue = "5.0 us",
                Accuracy = AccuracyFactory.Fixed(7),
                Key = "XReferenceValue",
                MinValue = 0,
                MaxValue = 100,
                NanAllowed = false,
                RpgProvider = new RelativeStepProvider(0.1, "XScalePerDivision", DataDictionary),
                RpgTicksPerRevolution = 48,
                SaveRecallType = SaveRecallType.NonVolatile,
                StepProvider = new RelativeStepProvider(1, "XScalePerDivision", DataDictionary),
                Value = 0,
            };
            m_XReferenceValue.SaveRecallType = SaveRecallType.NonVolatile;
            // The path uses the fixed IBSPurious node instead of MeasNode and passes two extra
            // true arguments to SetScpiCommand.
            SetScpiCommand(m_XReferenceValue, ":DISPlay:IBSPurious:VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true);

            // DefaultValue is 0.3 ms but the starting Value is 0.07 ms, so the first value differs
            // from what a reset to default gives. Step keys move it by 10% and knob ticks by 5%;
            // for example, 0.07 ms steps up to 0.077 ms.
            m_XScalePerDiv = new TimeParameter()
            {
                CustomerVisible = true,
                DefaultValue = .3e-3,
                MinValue = 1e-6,
                MaxValue = 100,
                DisabledErrorMessage = IbspResources.XScalePerDivDisabledMessage,
                DisplayName = IbspResources.XScalePerDivAF,
                Enabled = true,
                FormattedValue = "5.0 us",
                Accuracy = AccuracyFactory.Fixed(7),
                Key = "XScalePerDivision",
                NanAllowed = false,
                RpgProvider = new RelativeStepProvider(.05),
                SaveRecallType = SaveRecallType.NonVolatile,
                StepProvider = new RelativeStepProvider(.1),
                Value = .07e-3,
            };
            m_XScalePerDiv.SaveRecallType = SaveRecallType.NonVolatile;
            SetScpiCommand(m_XScalePerDiv, ":DISPlay:IBSPurious:VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision");

            // Built with false, and its members are added by hand below. Each member gets a
            // display text, a command token and an index from 0 to 2. The default and value are
            // assigned only after Left has been added.
            m_XRefPosition_RfEnv = new EnumParameter<BluetoothEnums.XRefPosition>(false)
            {
                Key = "XRefPosition_RfEnv",
                DisplayName = "X Ref Position"
            };
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BluetoothEnums.XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BluetoothEnums.XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BluetoothEnums.XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_RfEnv.DefaultValue = BluetoothEnums.XRefPosition.Left;
            m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;
            m_XRefPosition_RfEnv.SaveRecallType = SaveRecallType.NonVolatile;
            SetScpiCommand(m_XRefPosition_RfEnv, ":DISPlay:IBSPurious:VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition");

            // X auto scaling starts on and is saved as NonVolatile.
            m_XAutoScale_RfEnv = new BooleanParameter()
            {
                Key = "XAutoScale_RfEnv",
                DisplayName = "X Auto Scaling",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallType.NonVolatile,
            };
            SetScpiCommand(m_XAutoScale_RfEnv, ":DISPlay:IBSPurious:VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle");
            #endregion

            #region Limit Testing
            // Limit testing is on by default. Its command path is under CALCulate and uses
            // MeasNode.
            m_limitTestState = new BooleanParameter()
            {
                Key = "LimitTestState",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallType.NonVolatile,
            };
            SetScpiCommand(m_limitTestState, ":CALCulate:" + MeasNode + ":LIMit:STATe", true, true);

            // The far limit defaults to -40 dBm within -90 to 30 dBm. Step keys move it by a fixed
            // 5 dB and knob ticks by 1 dB. No Value is set in the initializer.
            m_FarLimit = new AmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = -40.0,
                DisabledErrorMessage = "",
                DisplayName = "Far Limit",
                Enabled = true,
                FormatString = "{0:F2}dBm",
                FormattedValue = "20.0 dBm",
                InternalUnit = AntennaAmplitudeUnit.dBm,
                Key = "FarLimit",
                MaxValue = 30,
                MinValue = -90,
                StepProvider = StepFactory.Fixed(5.0),
                RpgProvider = StepFactory.Fixed(1.0),
                SaveRecallType = SaveRecallType.NonVolatile,
            };
            SetScpiCommand(m_FarLimit, ":CALCulate:" + MeasNode + ":LIMit:FAR:UPPer[:DATA]", true, true);

            // The near limit has the same range and steps as the far limit, with a default of -20
            // dBm.
            m_NearLimit = new AmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = -20.0,
                DisabledErrorMessage = "",
                DisplayName = "Near Limit",
                Enabled = true,
                FormatString = "{0:F2}dBm",
                FormattedValue = "20.0 dBm",
                InternalUnit = AntennaAmplitudeUnit.dBm,
                Key = "NearLimit",
                MaxValue = 30,
                MinValue = -90,
                StepProvider = StepFactory.Fixed(5.0),
                RpgProvider = StepFactory.Fixed(1.0),
                SaveRecallType = SaveRecallType.NonVolatile,
            };
            SetScpiCommand(m_NearLimit, ":CALCulate:" + MeasNode + ":LIMit:NEAR:UPPer[:DATA]", true, true);

            // The relative limit is in dB rather than dBm, defaults to -26 dB, and steps like the
            // absolute limits.
            m_RelativeLimit = new RelativeAmplitudeParameter()
            {
                CustomerVisible = true,
                DefaultValue = -26,
                DisabledErrorMessage = "",
                DisplayName = "Relative Limit",
                Enabled = true,
                FormatString = "{0:F2}dB",
                FormattedValue = "20.0 dB",
                Key = "RelativeLimit",
                MaxValue = 30,
                MinValue = -90,
                StepProvider = StepFactory.Fixed(5.0),
                RpgProvider = StepFactory.Fixed(1.0),
                SaveRecallType = SaveRecallType.NonVolatile,
            };
            SetScpiCommand(m_RelativeLimit, ":CALCulate:" + MeasNode + ":LIMit:RELative:UPPer[:DATA]", true, true);
            #endregion

            #region Markers
            // Size is set in the initializer, before the loop below indexes the entries.
            m_MarkerTraceArray = new IntParameterArray()
            {
                Key = "MarkerTraceNum",
                Size = 12,
            };


            // The loop bound repeats the Size of 12, so the two must be changed together.
            for (Int32 i = 0; i < 12; i++)
            {
                // Each entry's key is its index as text, "0" through "11".
                m_MarkerTraceArray[i].Key = i.ToString();
                m_MarkerTraceArray[i].MinValue = 1;
                m_MarkerTraceArray[i].MaxValue = 3;
                m_MarkerTraceArray[i].DefaultValue = 1;
                m_MarkerTraceArray[i].Value = m_MarkerTraceArray[i].DefaultValue;
                m_MarkerTraceArray[i].AllowReentrantCalls = true;
            }
            #endregion

            // This call comes last because SetScpiCommandsWpf reads fields assigned above; called
            // earlier, it would pass null parameters.
            if (EnumUtils.CurrentUiType == UiType.Wpf)
            {
                SetScpiCommandsWpf(MeasNode);
            }
        }
        /// <summary>
        /// Calls SetScpiCommand again for the RF Y, X and FFT Y parameters, using WINDow and
        /// WINDow2 in place of VIEW1:WINDow1 and VIEW2:WINDow1. For example, m_refValue_FFT gets
        /// "DISPlay:NODE:WINDow2:TRACe:Y[:SCALe]:RLEVel". View-select and limit parameters are not
        /// included.
        /// </summary>
        private void SetScpiCommandsWpf(string MeasNode)
        {
            SetScpiCommand(m_YAutoScale_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe" + ":Y[:SCALe]:COUPle");
            SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe" + ":Y[:SCALe]:RLEVel");
            SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe" + ":Y[:SCALe]:PDIVision");
            SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe" + ":Y[:SCALe]:RPOSition");
            SetScpiCommand(m_XReferenceValue, ":DISPlay:IBSPurious:WINDow:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScalePerDiv, ":DISPlay:IBSPurious:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_RfEnv, ":DISPlay:IBSPurious:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScale_RfEnv, ":DISPlay:IBSPurious:WINDow:TRACe:X[:SCALe]:COUPle");
            SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RPOSition");
        }
        #region Step Providers

        /// <summary>
        /// Knob provider for scale per division. Going up from below 1 dB it adds tenths until 1
        /// and then whole dB: 0.5 with 3 steps gives 0.8, while 0.5 with 7 steps gives 7 + 1 - 5 =
        /// 3. The rounding of 10 * (1 - curVal) absorbs float error, so 0.7 counts as exactly 3
        /// tenths from 1.
        /// </summary>
        public class ScalePerDivisionRpgProvider : INumericStepProvider<double>
        {
            /// <summary>
            /// Steps the scale per division value: tenths below 1dB, whole dB at or above 1dB
            /// </summary>
            /// <param name="curVal">Current value of the parameter</param>
            /// <param name="stepCount">Number of steps to move the parameter by</param>
            /// <returns>Returns the new value of the parameter</returns>
            public double GetNextValue(double curVal, int stepCount)
            {
                //Increase RPG
                if (stepCount > 0)
                {
                    //If the current value is below 1dB scale per div
                    if (curVal < 1)
                    {
                        //Do the steps stay at or below 1dB?
                        //Rounding adjusts for precision errors.
                        if (Math.Round(10 * (1 - curVal)) >= stepCount)
                        {
                            //Value is increasing towards 1 dB
                            return curVal + (.1 * stepCount);
                        }
                        else
                        {
                            //We cross the 1dB threshold; 
                            //+1 is to step us up to the nearest whole number + remainder,
                            //then switch to whole numbers
                            return stepCount + 1 - Math.Round(10 * (1 - curVal));
                        }
                    }
                    else
                    {
                        //Value is greater than 1dB or equals 1dB, switch to whole number steps
                        return Math.Floor(curVal) + stepCount;
                    }
                }
                else //Decrease RPG
                {
                    //If value is greater than 1dB
                    if (curVal > 1)
                    {
                        //Does the result stay above 0dB?
                        if (Math.Ceiling(curVal) + stepCount > 0)
                        {
                            // Going down from above 1 dB, the value is first rounded up to a whole
                            // number, then reduced by whole dB: 3.2 with -2 gives 4 - 2 = 2. A
                            // stepCount of zero also takes this path, so 2.4 comes back as 3.
                            return Math.Ceiling(curVal) + stepCount;
                        }
                        else
                        {
                            // When whole-dB steps would reach zero or below, the remaining steps
                            // continue in tenths under 1. From 3 with -4, the steps go 2, 1, 0.9,
                            // 0.8, matching 1 + 0.1 * (3 - 4 - 1) = 0.8.
                            return 1 + (.1 * (Math.Ceiling(curVal) + stepCount - 1));
                        }
                    }
                    else
                    {
                        // At or below 1 dB, downward steps move in tenths: 0.8 with -2 gives 0.6.
                        return curVal + (.1 * stepCount);
                    }
                }
            }
        }

        /// <summary>
        /// Sizes reference-level steps by the current scale per division times a multiplier. The
        /// scale is read fresh on each call, so the step follows later scale changes.
        /// </summary>
        public class ReferenceLevelStepProvider : INumericStepProvider<double>
        {
            private IDataDictionary m_data;
            /// <summary>
            /// The multiplier is 1 for step keys and 0.1 for knob ticks, as this class is used
            /// above.
            /// </summary>
            private double m_multiplier;
            private string m_scalePerDivisionKey;

            /// <summary>
            /// Only stores its arguments. The scale parameter is looked up in GetNextValue, so it
            /// need not exist when this provider is created.
            /// </summary>
            public ReferenceLevelStepProvider(IDataDictionary data, string scalePerDivisionKey, double multiplier)
            {
                m_data = data;
                m_scalePerDivisionKey = scalePerDivisionKey;
                m_multiplier = multiplier;
            }

            public double GetNextValue(double curValue, int count)
            {
                // A NaN reference level is returned unchanged, without reading the scale
                // parameter.
                if (double.IsNaN(curValue))
                {
                    // The current spectrum mode doesn't have a reference level, but we got called 
                    // anyway (maybe because of a Mode Preset). Do nothing.
                    return curValue;
                }
                else
                {
                    // The looked-up Value is cast to double, so that parameter must hold a double.
                    // At 10 dB/div with multiplier 0.1, the step is 1 dB.
                    var scalePerDivValue = m_multiplier * (double)m_data.SafeGet<IParameter>(m_scalePerDivisionKey).Value;

                    // Sets a minimum step of 0.1. For example, 0.5 dB/div with multiplier 0.1
                    // gives 0.05, which is raised to 0.1.
                    if (scalePerDivValue < 0.1)
                    {
                        scalePerDivValue = 0.1;
                    }
                    
                    // A negative count moves the level down. At -20 dBm with a 10 dB step and
                    // count -2, the result is -40 dBm.
                    return curValue + count * scalePerDivValue;
                }
            }
        }

        /// <summary>
        /// RelativeStepProvider implements a relative step provider, meaning it steps the
        /// parameter it's providing for by a multiple of its own value, or of the value of
        /// another parameter when one is given.
        /// </summary>
        public class RelativeStepProvider : INumericStepProvider<double>
        {
            double m_multiplier;
            string m_relativeToParameter;
            IDataDictionary m_data;

            /// <summary>
            /// Leaves the parameter name and dictionary null, which GetNextValue treats as
            /// proportional mode.
            /// </summary>
            public RelativeStepProvider(double multiplier)
            {
                m_multiplier = multiplier;
            }

            /// <summary>
            /// Stores the name of another parameter whose value sets the step size, and the
            /// dictionary to find it in.
            /// </summary>
            public RelativeStepProvider(double multiplier, string relativeTo, IDataDictionary dd) : this(multiplier)
            {
                m_relativeToParameter = relativeTo;
                m_data = dd;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                double result;

                // The name is checked first, so single-argument instances never index the null
                // m_data. A non-null dictionary entry switches to steps sized by that other
                // parameter.
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                {
                    // With XScalePerDivision at 0.07 ms, multiplier 0.1 and stepCount 2, the value
                    // moves up by 14 µs.
                    result = currentValue + m_data.SafeGet<IDoubleParameter>(m_relativeToParameter).Value * m_multiplier * stepCount;
                }
                else
                {
                    // The step is a fraction of the current value, so 0 stays 0 and 3 ms with
                    // multiplier 0.1 and stepCount 1 becomes 3.3 ms.
                    result = currentValue + currentValue * m_multiplier * stepCount;
                }

                return result;
            }
        }

        /// <summary>
        /// Step provider for spec-marker values. Its constructors store a multiplier and an
        /// optional parameter name in the same way as RelativeStepProvider.
        /// </summary>
        public class RelativeSpecMarkerStepProvider : INumericStepProvider<double>
        {
            double m_multiplier;
            string m_relativeToParameter;
            IDataDictionary m_data;

            public RelativeSpecMarkerStepProvider(double multiplier)
            {
                m_multiplier = multiplier;
            }

            public RelativeSpecMarkerStepProvider(double multiplier, string relativeTo, IDataDictionary dd) : this(multiplier)
            {
                m_relativeToParameter = relativeTo;
                m_data = dd;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                double result;

                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                {
                    result = currentValue + (100.0 * 1000) * stepCount;
                }
                else
                {
                    result = currentValue + currentValue * m_multiplier * stepCount;
                }
                // The value returned comes from this assignment: each step adds 100,000 to the
                // current value. For example, 2.4e9 with stepCount -3 gives 2.3997e9.
                result = currentValue + (100.0 * 1000) * stepCount;

                return result;
            }
        }
        #endregion
    }
}

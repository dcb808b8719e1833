/*
 * Builds and configures the parameter objects for an adjacent channel power measurement in the
 * constructor. Each parameter gets a dictionary key, display name and format, range, default and
 * current value, and save/recall category; adjustable ones also get a step provider for the step
 * keys and an RPG provider for the knob. Display parameters for the RF spectrum view, the FFT view
 * and the time X axis are bound to SCPI paths built from the MeasNode argument. When the UI type
 * is WPF, a second pass binds those same parameters again with paths that leave out the VIEW
 * level. The nested provider classes turn a current value and a signed step count into the next
 * value. ReferenceLevelStepProvider and the keyed form of RelativeStepProvider read another
 * parameter's value from a data dictionary by key on every step, so the key strings passed to them
 * must match the keys set on the parameters they follow.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstConfiguration;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Measurement;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.MacUtilities;
using Keysight.SA.Physics;
using Keysight.SA.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Agilent.SAPhysics;
using AgilentPhysics = Agilent.Physics;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using System.Runtime.CompilerServices;
using Keysight.SA.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
   
{
    /// <summary>
    /// StateFactory for the ACP parameters
    /// </summary>
    public class ParameterStateFactory : StateFactoryBase
    {

        /// <summary>
        /// Carrier frequency, preset to 2.402 GHz. Its knob and step-key behaviour comes from the
        /// CF providers, which are built from the data dictionary and the application.
        /// </summary>
        private IFrequencyParameter m_txFrequency;

        /// <summary>
        /// Start frequency, configured the same way as the carrier frequency but with its own key
        /// and preset.
        /// </summary>
        private IFrequencyParameter m_startFrequency;

        /// <summary>
        /// Display center frequency. It is kept out of measurement save/recall, as the note on its
        /// SaveRecallType explains.
        /// </summary>
        private IFrequencyParameter m_displayCF;

        private ITimeParameter m_displayTime;

        /// <summary>
        /// Span whose upper bound, default and preset all come from the platform's maximum
        /// information bandwidth.
        /// </summary>
        private IFrequencyParameter m_Used_Span;

        /// <summary>
        /// Acquisition time, shared through the data dictionary under BTModeAcqTime when that entry
        /// already exists.
        /// </summary>
        private ITimeParameter m_acquisitionTime;

        private ITimeParameter m_centerOfAcquisition;

        /// <summary>
        /// Sample interval. It has a lower bound of 0 and no upper bound set here.
        /// </summary>
        private IDoubleParameter m_sampleInterval;

        private IIntParameter m_envelopePoints;

        private IEnumParameter m_sweepTypeUI;

        /// <summary>
        /// Phase noise option. Its upper bound depends on whether the platform LO mapping supports
        /// spur avoidance.
        /// </summary>
        private IIntParameter m_phNoiseOpt;

        private IIntParameter m_decimationRate;

        private IBooleanParameter m_DoYAutoScale_RF;

        private IBooleanParameter m_YAutoScale_RF;

        private IBooleanParameter m_DoYAutoScale_FFT;

        private IBooleanParameter m_YAutoScale_FFT;

        /// <summary>
        /// RF view reference level. Its step providers scale with the current RF scale per
        /// division.
        /// </summary>
        private IAmplitudeParameter m_refValue_RF;

        /// <summary>
        /// The reference level providers look this up by its key, ScalePerDivision_RF, so that key
        /// and the string given to those providers must stay identical.
        /// </summary>
        private IRelativeAmplitudeParameter m_scalePerDiv_RF;

        private IEnumParameter m_refPosition_RF;

        private IAmplitudeParameter m_refValue_FFT;

        /// <summary>
        /// Looked up by its key, YScalePerDiv, by the FFT reference level providers.
        /// </summary>
        private IRelativeAmplitudeParameter m_scalePerDiv_FFT;

        private IEnumParameter m_refPosition_FFT;

        /// <summary>
        /// X axis reference time. Its steps follow the current X scale per division.
        /// </summary>
        private ITimeParameter m_XReferenceValue;

        /// <summary>
        /// Read by key XScalePerDivision from the data dictionary whenever m_XReferenceValue is
        /// stepped.
        /// </summary>
        private ITimeParameter m_XScalePerDiv;

        private IEnumParameter m_XRefPosition_RfEnv;

        private IBooleanParameter m_XAutoScale_RfEnv;

        private IEnumParameter m_ViewSelect;

        private IIntParameter m_ViewSelectNum;

        private IBooleanParameter m_limitTestState;

        private IAmplitudeParameter m_FarLimit;

        private IAmplitudeParameter m_NearLimit;

        private IRelativeAmplitudeParameter m_RelativeLimit;

        /// <summary>
        /// Twelve per-marker trace selections, one element for each marker index from 0 through 11.
        /// </summary>
        private IIntParameterArray m_MarkerTraceArray;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="app"></param>
        /// <param name="MeasNode"></param>
        public ParameterStateFactory(IDataDictionary data, ApplicationBase app, string MeasNode)
            : base("AcpParameterStateFactory")
        {
            // The platform database is read as a Hashtable. If the entry is missing or of another
            // type, the as cast yields null and the indexing on the next line throws.
            Hashtable plat = data["PlatformDatabase"] as Hashtable;
            double[] rbws = (double[])plat["RbwSetTenPercent"];
            double[] rbwFlatTop = InfoBwUtils.ExtendSequenceForBBIQ((double[])plat["RbwFlattopTable"],plat, CommonPPDSequence.sixPPD);
            ExplicitSequenceProvider sillyRbwProvider = new ExplicitSequenceProvider(new ExplicitSequence(rbwFlatTop));
            //InfoBw and Span are interlocked together
            if (data.Contains("BTModeAcqTime"))
            {
                // Reuses the acquisition time object already stored in the dictionary, so every
                // holder of that entry sees the same parameter. If the stored object is not an
                // ITimeParameter, the cast yields null and the property writes below throw.
                m_acquisitionTime = data["BTModeAcqTime"] as ITimeParameter;  
            }
            else
            {
                // Otherwise a fresh parameter is created under the same key, so both branches end
                // up with the key BTModeAcqTime.
                m_acquisitionTime = new TimeParameter();
                m_acquisitionTime.Key = "BTModeAcqTime";
            }
            // These settings run in both branches, so a parameter that was reused from the
            // dictionary has its display name, limits and providers overwritten here.
            m_acquisitionTime.CustomerVisible = true;
            m_acquisitionTime.DisabledErrorMessage = "";
            m_acquisitionTime.DisplayName = "Acquisition Time";
            m_acquisitionTime.Enabled = true;
            m_acquisitionTime.FormatString = "{0:A4}s";
            m_acquisitionTime.FormattedValue = "3.0 ms";
            m_acquisitionTime.Key = "BTModeAcqTime";
            // The range is 0.1 ms to 100 ms. Step keys move by 10% of the current value and the
            // knob by 1%; for example, 3 ms steps up to 3.3 ms with a key and to 3.03 ms with a
            // knob tick.
            m_acquisitionTime.MinValue = 0.0001;
            m_acquisitionTime.MaxValue = 0.1;
            m_acquisitionTime.StepProvider = new RelativeStepProvider(0.1);
            m_acquisitionTime.RpgProvider = new RelativeStepProvider(0.01);
            m_acquisitionTime.SaveRecallType = MeasSaveRecallCategory.AcpSettings;

            // Hidden parameter with a preset of 50 ms. Value is assigned from DefaultValue, so
            // changing the default also changes the preset.
            m_centerOfAcquisition = new TimeParameter();
            m_centerOfAcquisition.CustomerVisible = false;
            m_centerOfAcquisition.DefaultValue = 5e-2;
            m_centerOfAcquisition.Key = "CenterOfAcquisition";
            m_centerOfAcquisition.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_centerOfAcquisition.Value = m_centerOfAcquisition.DefaultValue;

            m_sampleInterval = new DoubleParameter();
            m_sampleInterval.Key = "SampleInterval";
            m_sampleInterval.FormatString = "{0:A5}";
            m_sampleInterval.FormattedValue = "1.0000";
            // A5 keeps 5 significant digits
            //formatting depends on the FormatString
            m_sampleInterval.MinValue = 0; // can't use NaN here as it looks like an LLC length error
            // The preset is written to both the default and the value, so the two literals must be
            // changed together.
            m_sampleInterval.DefaultValue = 1.25e-7; 
            m_sampleInterval.Value = 1.25e-7;
            // init value is 40/sample rate
            m_sampleInterval.SaveRecallType = MeasSaveRecallCategory.AcpSettings;

            // Preset to 0, which disables the streaming interface
            // Used to be defined in BT ResultState.cs.
            m_envelopePoints = new IntParameter();
            // Category None keeps the envelope point count out of measurement save/recall.
            m_envelopePoints.Key = "EnvelopePoints";
            m_envelopePoints.MinValue = 0;
            m_envelopePoints.DefaultValue = 0;
            m_envelopePoints.Value = 0;
            m_envelopePoints.SaveRecallType = MeasSaveRecallCategory.None;

            // New for Rev10.2, was in ResultState for Rev10.0.
            // Used when Power Upramp is turned on, or mode is eSettlingOfCarrierOnOffTest,
            // otherwise FFT for DEVM.
            m_decimationRate = new IntParameter();
            // The decimation rate cannot go below 1 and is preset to 1. Its display name comes
            // from the BtAcprResources catalog.
            m_decimationRate.CustomerVisible = true;
            m_decimationRate.DefaultValue = 1;
            m_decimationRate.DisabledErrorMessage = "";
            m_decimationRate.DisplayName = BtAcprResources.DecimationRateAF;
            m_decimationRate.Enabled = true;
            m_decimationRate.Key = "DecimationRate";
            m_decimationRate.MinValue = 1;
            m_decimationRate.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_decimationRate.Value = 1;

            // Must use defaultValue 0 because when we get to Initiate the BT measurement
            // is not known yet (triggers platform database event for band limits, etc.)
            // Only resides because EDR uses the macro with params created in PPDC. 

            #region m_sweepTypeUI
            m_sweepTypeUI = new EnumParameter<BriroDor.Types.AcquisitionTech>(true, null);
            // The sweep type is saved under MeasGlobal rather than AcpSettings, and is preset to
            // Swept.
            m_sweepTypeUI.Key = "MeasSweepTypeUI";
            m_sweepTypeUI.DefaultValue = BriroDor.Types.AcquisitionTech.Swept;
            m_sweepTypeUI.Value = m_sweepTypeUI.DefaultValue;
            m_sweepTypeUI.SaveRecallType = MeasSaveRecallCategory.MeasGlobal;
            #endregion

            #region m_phase_noise_opt
            // If the platform database has no LOMapping entry of this type, loMap is null and
            // reading HasSpurAvoidance below throws.
            BriroDor.PlatformDatabase.ILoMapping loMap = plat["LOMapping"] as BriroDor.PlatformDatabase.ILoMapping;

            m_phNoiseOpt = new IntParameter();
            m_phNoiseOpt.CustomerVisible = true;
            m_phNoiseOpt.DefaultValue = 3;
            m_phNoiseOpt.DisabledErrorMessage = "";
            m_phNoiseOpt.DisplayName = "";
            m_phNoiseOpt.EntryQuantizer = null;
            m_phNoiseOpt.FormatString = "{0:D}";
            m_phNoiseOpt.FormattedValue = "2";
            m_phNoiseOpt.Key = "Phase Noise Opt";
            // The upper bound is 5 when the LO mapping reports spur avoidance and 3 otherwise. The
            // default of 3 lies inside either range.
            m_phNoiseOpt.MaxValue = loMap.HasSpurAvoidance ? 5 : 3;
            m_phNoiseOpt.MinValue = 1;
            m_phNoiseOpt.SaveRecallType = MeasSaveRecallCategory.AcpSettings;

            #endregion

            #region m_txFrequency

            m_txFrequency = new FrequencyParameter();
            m_txFrequency.Accuracy = AccuracyFactory.Complex(12);
            m_txFrequency.CustomerVisible = true;
            m_txFrequency.DisabledErrorMessage = "";
            m_txFrequency.DisplayName = "TxFrequency";
            m_txFrequency.Enabled = true;
            // The A13 format keeps 13 significant digits. A value such as 2.402 GHz can therefore
            // be shown down to the millihertz.
            m_txFrequency.FormatString = "{0:A13}Hz";
            m_txFrequency.FormattedValue = "2.405000000 GHz"; // Create some space for the characters, it's a preset
            m_txFrequency.Key = "TxFrequency";
            m_txFrequency.RpgProvider = new CFRpgProvider(data, 1e3, app); // maybe not right
            m_txFrequency.RpgTicksPerRevolution = 48;
            m_txFrequency.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_txFrequency.StepProvider = new CFStepProvider(data, app);
            m_txFrequency.DefaultValue = 2.402e9;
            m_txFrequency.Value = 2.402e9;

            #endregion

            #region m_startFrequency

            // Same settings as the carrier frequency apart from the key and a preset of 2.40155
            // GHz, which is 450 kHz below the carrier preset.
            m_startFrequency = new FrequencyParameter();
            m_startFrequency.Accuracy = AccuracyFactory.Complex(12);
            m_startFrequency.CustomerVisible = true;
            m_startFrequency.DisabledErrorMessage = "";
            m_startFrequency.DisplayName = "StartFrequency";
            m_startFrequency.Enabled = true;
            m_startFrequency.FormatString = "{0:A13}Hz";
            m_startFrequency.FormattedValue = "2.405000000 GHz"; // Create some space for the characters, it's a preset
            m_startFrequency.Key = "StartFrequency";
            m_startFrequency.RpgProvider = new CFRpgProvider(data, 1e3, app); // maybe not right
            m_startFrequency.RpgTicksPerRevolution = 48;
            m_startFrequency.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_startFrequency.StepProvider = new CFStepProvider(data, app);
            m_startFrequency.DefaultValue = 2.40155e9;
            m_startFrequency.Value = m_startFrequency.DefaultValue;

            #endregion

            #region m_displayCF

            // Same settings as the carrier frequency apart from the key and a preset of 2.4055
            // GHz, which is 3.5 MHz above the carrier preset.
            m_displayCF = new FrequencyParameter();
            m_displayCF.Accuracy = AccuracyFactory.Complex(12);
            m_displayCF.CustomerVisible = true;
            m_displayCF.DisabledErrorMessage = "";
            m_displayCF.DisplayName = "DisplayCF";
            m_displayCF.Enabled = true;
            m_displayCF.FormatString = "{0:A13}Hz";
            m_displayCF.FormattedValue = "2.405500000 GHz"; // Create some space for the characters, it's a preset
            m_displayCF.Key = "DisplayCF";
            m_displayCF.RpgProvider = new CFRpgProvider(data, 1e3, app); // maybe not right
            m_displayCF.RpgTicksPerRevolution = 48;
            m_displayCF.SaveRecallType = MeasSaveRecallCategory.None;  //This parameter is saved in NV so don't save the recall type here.
            m_displayCF.StepProvider = new CFStepProvider(data, app);
            m_displayCF.DefaultValue = 2.4055e9;
            m_displayCF.Value = 2.4055e9;
            #endregion

            #region m_displayTime

            // Display time, preset to 100 ms and not saved with the measurement settings. Step
            // keys move 10% of the current value and the knob 1%, so 100 ms becomes 110 ms or 101
            // ms.
            m_displayTime = new TimeParameter();
            m_displayTime.CustomerVisible = true;
            m_displayTime.DefaultValue = 100e-3;
            m_displayTime.DisabledErrorMessage = "";
            m_displayTime.DisplayName = "DisplayTime";
            m_displayTime.Enabled = true;
            m_displayTime.FormatString = "{0:A3}s";
            m_displayTime.FormattedValue = "100 ms";
            m_displayTime.Key = "DisplayTime";
            m_displayTime.RpgProvider = new RelativeStepProvider(0.01);
            m_displayTime.SaveRecallType = MeasSaveRecallCategory.None;
            m_displayTime.StepProvider = new RelativeStepProvider(0.1);
            m_displayTime.Value = 0.1;
            #endregion

            #region m_Used_Span

            m_Used_Span = new FrequencyParameter();
            m_Used_Span.FormatString = "{0:A5}Hz";
            m_Used_Span.Key = "Used Span";    // Hand modified
            m_Used_Span.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.Span;
            m_Used_Span.FormattedValue = "1.0000 MHz";
            // GetMaxInfoBW is called three times with the same platform table, supplying the
            // maximum, the default and the preset. The minimum span is fixed at 10 Hz.
            m_Used_Span.MaxValue = InfoBwUtils.GetMaxInfoBW(plat);
            m_Used_Span.MinValue = 10;
            m_Used_Span.DefaultValue = InfoBwUtils.GetMaxInfoBW(plat);
            m_Used_Span.Value = InfoBwUtils.GetMaxInfoBW(plat);
            m_Used_Span.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            #endregion

            #region  RF Spectrum Y Axis 

            // DoYAutoScale_RF has no SCPI command and starts false. YAutoScale_RF, below, starts
            // true and is bound to the view 1 COUPle command.
            m_DoYAutoScale_RF = new BooleanParameter();
            m_DoYAutoScale_RF.Key = "DoYAutoScale_RF";
            m_DoYAutoScale_RF.DefaultValue = false;
            m_DoYAutoScale_RF.Value = m_DoYAutoScale_RF.DefaultValue;
            m_DoYAutoScale_RF.SaveRecallType = MeasSaveRecallCategory.AcpSettings;

            m_YAutoScale_RF = new BooleanParameter();
            m_YAutoScale_RF.Key = "YAutoScale_RF";
            m_YAutoScale_RF.DisplayName = "Y Auto Scaling";
            m_YAutoScale_RF.DefaultValue = true;
            m_YAutoScale_RF.Value = m_YAutoScale_RF.DefaultValue;
            m_YAutoScale_RF.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            // The path is built from MeasNode. For example, a MeasNode of ACPower gives
            // DISPlay:ACPower:VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle.
            SetScpiCommand(m_YAutoScale_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle");


            // RF reference level, ranging from −100 to 30 dBm, with NaN refused and a preset value
            // of 2 dBm.
            m_refValue_RF = new AmplitudeParameter();
            m_refValue_RF.CustomerVisible = true;
            m_refValue_RF.DefaultValue = 0.0;
            m_refValue_RF.DisabledErrorMessage = "";
            m_refValue_RF.DisplayName = SoftpanelResources.RefValue;
            m_refValue_RF.Enabled = true;
            m_refValue_RF.FormatString = "{0:F2}dBm";
            m_refValue_RF.FormattedValue = "-30.00 dBm";
            m_refValue_RF.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_refValue_RF.Key = "ReferenceLevel_RF";
            m_refValue_RF.MaxValue = 30;
            m_refValue_RF.MinValue = -100;
            m_refValue_RF.NanAllowed = false;
            // Knob ticks move 0.1 of the RF scale per division and step keys move one full
            // division, both read by key at the moment of stepping. At 10 dB/div that is 1 dB per
            // tick and 10 dB per key press.
            m_refValue_RF.RpgProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 0.10);
            m_refValue_RF.RpgTicksPerRevolution = 24;
            m_refValue_RF.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_refValue_RF.StepProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 1);
            m_refValue_RF.Value = 2.0;
            SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel");

            // RF scale per division, ranging from 0.1 to 30 dB, with NaN refused and a preset of
            // 10 dB.
            m_scalePerDiv_RF = new RelativeAmplitudeParameter();
            m_scalePerDiv_RF.CustomerVisible = true;
            m_scalePerDiv_RF.DefaultValue = 10.0;
            m_scalePerDiv_RF.DisabledErrorMessage = "";
            m_scalePerDiv_RF.DisplayName = SoftpanelResources.ScalePerDiv;
            m_scalePerDiv_RF.Enabled = true;
            m_scalePerDiv_RF.FormatString = "{0:F1}dB";
            m_scalePerDiv_RF.FormattedValue = "20.0 dB";
            m_scalePerDiv_RF.Key = "ScalePerDivision_RF";
            m_scalePerDiv_RF.MaxValue = 30.0;
            m_scalePerDiv_RF.MinValue = 0.1;
            m_scalePerDiv_RF.NanAllowed = false;
            // The knob uses ScalePerDivisionRpgProvider, which steps in tenths up to 1 dB and
            // whole dB above it. The step keys use LegacyLogarithmicSequenceProvider with its L125
            // sequence.
            m_scalePerDiv_RF.RpgProvider = new ScalePerDivisionRpgProvider();
            m_scalePerDiv_RF.RpgTicksPerRevolution = 24;
            m_scalePerDiv_RF.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_scalePerDiv_RF.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125);
            m_scalePerDiv_RF.Value = m_scalePerDiv_RF.DefaultValue;
            SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision");
            // The reference level is placed at the top of the RF view by default.
            m_refPosition_RF = new EnumParameter<YRefPosition>(true);
            m_refPosition_RF.DefaultValue = YRefPosition.Top;
            m_refPosition_RF.DisabledErrorMessage = "";
            m_refPosition_RF.DisplayName = SoftpanelResources.ReferencePosition;
            m_refPosition_RF.Enabled = true;
            m_refPosition_RF.Key = "YRefPosition_RF";
            m_refPosition_RF.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_refPosition_RF.Value = YRefPosition.Top;
            SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            #endregion

            #region FFT Y Axis

            // FFT counterpart of the RF auto-scale pair. The FFT auto-scale flag is bound to the
            // view 2, window 1 COUPle command.
            m_DoYAutoScale_FFT = new BooleanParameter();
            m_DoYAutoScale_FFT.Key = "DoYAutoScale_FFT";
            m_DoYAutoScale_FFT.DefaultValue = false;
            m_DoYAutoScale_FFT.Value = m_DoYAutoScale_RF.DefaultValue;
            m_DoYAutoScale_FFT.SaveRecallType = MeasSaveRecallCategory.AcpSettings;

            m_YAutoScale_FFT = new BooleanParameter();
            m_YAutoScale_FFT.Key = "YAutoScale_FFT";
            m_YAutoScale_FFT.DisplayName = "Y Auto Scaling";
            m_YAutoScale_FFT.DefaultValue = true;
            m_YAutoScale_FFT.Value = m_YAutoScale_RF.DefaultValue;
            m_YAutoScale_FFT.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");

            m_refValue_FFT = new AmplitudeParameter();
            m_refValue_FFT.CustomerVisible = true;
            m_refValue_FFT.DefaultValue = 0.0;
            m_refValue_FFT.DisabledErrorMessage = "";
            m_refValue_FFT.DisplayName = SoftpanelResources.RefValue;
            m_refValue_FFT.Enabled = true;
            m_refValue_FFT.FormatString = "{0:F2}dBm";
            m_refValue_FFT.FormattedValue = "-30.00 dBm";
            m_refValue_FFT.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_refValue_FFT.Key = "YRefValue";
            m_refValue_FFT.MaxValue = 30;
            m_refValue_FFT.MinValue = -100;
            m_refValue_FFT.NanAllowed = false;
            // FFT reference level steps read YScalePerDiv, the key of m_scalePerDiv_FFT, so they
            // follow the FFT scale and not the RF scale.
            m_refValue_FFT.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv", .1);
            m_refValue_FFT.RpgTicksPerRevolution = 24;
            m_refValue_FFT.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_refValue_FFT.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv", 1);
            m_refValue_FFT.Value = m_refValue_FFT.DefaultValue;
            SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            // FFT scale per division, with the same range and providers as the RF one, but
            // formatted with two decimals.
            m_scalePerDiv_FFT = new RelativeAmplitudeParameter();
            m_scalePerDiv_FFT.CustomerVisible = true;
            m_scalePerDiv_FFT.DefaultValue = 10.0;
            m_scalePerDiv_FFT.DisabledErrorMessage = "";
            m_scalePerDiv_FFT.DisplayName = SoftpanelResources.ScalePerDiv;
            m_scalePerDiv_FFT.Enabled = true;
            m_scalePerDiv_FFT.FormatString = "{0:F2}dB";
            m_scalePerDiv_FFT.FormattedValue = "20.0 dB";
            m_scalePerDiv_FFT.Key = "YScalePerDiv";
            m_scalePerDiv_FFT.MaxValue = 30.0;
            m_scalePerDiv_FFT.MinValue = 0.1;
            m_scalePerDiv_FFT.NanAllowed = false;
            m_scalePerDiv_FFT.RpgProvider = new ScalePerDivisionRpgProvider();
            m_scalePerDiv_FFT.RpgTicksPerRevolution = 24;
            m_scalePerDiv_FFT.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_scalePerDiv_FFT.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125);
            m_scalePerDiv_FFT.Value = m_scalePerDiv_FFT.DefaultValue;
            SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            m_refPosition_FFT = new EnumParameter<YRefPosition>(true);
            m_refPosition_FFT.DefaultValue = YRefPosition.Top;
            m_refPosition_FFT.DisabledErrorMessage = "";
            m_refPosition_FFT.DisplayName = SoftpanelResources.ReferencePosition;
            m_refPosition_FFT.Enabled = true;
            m_refPosition_FFT.Key = "YRefPosition";
            m_refPosition_FFT.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_refPosition_FFT.Value = YRefPosition.Top;
            SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");

            #endregion 

            #region Persistent for Blackout 

            // View selection, preset to RfSpectrum and bound to the view 1 SELect command.
            m_ViewSelect = new EnumParameter<ViewSelect>(true);
            m_ViewSelect.CustomerVisible = true;
            m_ViewSelect.DefaultValue = ViewSelect.RfSpectrum;
            m_ViewSelect.DisabledErrorMessage = "";
            m_ViewSelect.DisplayName = "View Select";
            m_ViewSelect.Enabled = true;
            m_ViewSelect.Key = "ViewSelect";
            m_ViewSelect.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_ViewSelect.Value = ViewSelect.RfSpectrum;
            SetScpiCommand(m_ViewSelect, "DISPlay:"+MeasNode+":VIEW1[:SELect]");

            // Allowed values are 1 and 2, preset to 2. The WPF pass does not rebind this parameter
            // or the view selection.
            m_ViewSelectNum = new IntParameter();
            m_ViewSelectNum.Key = "ViewSelectNum";
            m_ViewSelectNum.DefaultValue = 2;
            m_ViewSelectNum.MinValue = 1;
            m_ViewSelectNum.MaxValue = 2;
            m_ViewSelectNum.Value = m_ViewSelectNum.DefaultValue;
            SetScpiCommand(m_ViewSelectNum, "DISPlay:" + MeasNode + ":VIEW1:NSELect");
            
            #endregion

            #region X Axis 

            // The X reference time ranges from 0 to 100 s, with NaN refused. At 70 µs/div a step
            // key moves it 70 µs and a knob tick 7 µs.
            m_XReferenceValue = new TimeParameter();
            m_XReferenceValue.CustomerVisible = true;
            m_XReferenceValue.DefaultValue = 0.0;
            m_XReferenceValue.DisabledErrorMessage = BtAcprResources.XRefValueDisabledMessage;
            m_XReferenceValue.DisplayName = BtAcprResources.XRefValueAF;
            m_XReferenceValue.Enabled = true;
            m_XReferenceValue.FormattedValue = "5.0 us";
            m_XReferenceValue.Accuracy = AccuracyFactory.Fixed(7);
            m_XReferenceValue.Key = "XReferenceValue";
            m_XReferenceValue.MinValue = 0;
            m_XReferenceValue.MaxValue = 100;
            m_XReferenceValue.NanAllowed = false;
            // This provider reads XScalePerDivision from the base class's DataDictionary, not from
            // the data argument passed to this constructor.
            m_XReferenceValue.RpgProvider = new ParameterStateFactory.RelativeStepProvider(0.1, "XScalePerDivision", base.DataDictionary);
            m_XReferenceValue.RpgTicksPerRevolution = 48;
            m_XReferenceValue.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_XReferenceValue.StepProvider = new ParameterStateFactory.RelativeStepProvider(1, "XScalePerDivision", base.DataDictionary);
            m_XReferenceValue.Value = 0.0;
            m_XReferenceValue.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            // The X axis paths name ACPower directly instead of using MeasNode.
            SetScpiCommand(m_XReferenceValue, ":DISPlay:ACPower:VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel");

            // X scale per division, ranging from 1 µs to 100 s, with a preset of 70 µs. Step keys
            // move 10% of the current value and the knob 5%, so 70 µs becomes 77 µs or 73.5 µs.
            m_XScalePerDiv = new TimeParameter();
            m_XScalePerDiv.CustomerVisible = true;
            m_XScalePerDiv.DefaultValue = 0.3e-3;
            m_XScalePerDiv.MinValue = 1e-6;
            m_XScalePerDiv.MaxValue = 100;
            m_XScalePerDiv.DisabledErrorMessage = BtAcprResources.XScalePerDivDisabledMessage;
            m_XScalePerDiv.DisplayName = BtAcprResources.XScalePerDivAF;
            m_XScalePerDiv.Enabled = true;
            m_XScalePerDiv.FormattedValue = "5.0 us";
            m_XScalePerDiv.Accuracy = AccuracyFactory.Fixed(7);
            m_XScalePerDiv.Key = "XScalePerDivision";
            m_XScalePerDiv.NanAllowed = false;
            m_XScalePerDiv.RpgProvider = new ParameterStateFactory.RelativeStepProvider(0.05);
            m_XScalePerDiv.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            m_XScalePerDiv.StepProvider = new ParameterStateFactory.RelativeStepProvider(0.1);
            m_XScalePerDiv.Value = 7e-5;
            m_XScalePerDiv.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_XScalePerDiv, ":DISPlay:ACPower:VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision");

            // Built with false and filled by hand. Each member gets its enum value, display text,
            // SCPI mnemonic, an index from 0 to 2, and two true flags.
            m_XRefPosition_RfEnv = new EnumParameter<XRefPosition>(false);
            m_XRefPosition_RfEnv.Key = "XRefPosition_RfEnv";
            m_XRefPosition_RfEnv.DisplayName = "X Ref Position";
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_RfEnv.DefaultValue = XRefPosition.Left;
            m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;
            m_XRefPosition_RfEnv.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_XRefPosition_RfEnv, ":DISPlay:ACPower:VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition");

            // X auto-scaling is on by default and bound to the ACPower X COUPle command.
            m_XAutoScale_RfEnv = new BooleanParameter();
            m_XAutoScale_RfEnv.Key = "XAutoScale_RfEnv";
            m_XAutoScale_RfEnv.DisplayName = "X Auto Scaling";
            m_XAutoScale_RfEnv.DefaultValue = true;
            m_XAutoScale_RfEnv.Value = true;
            m_XAutoScale_RfEnv.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_XAutoScale_RfEnv, ":DISPlay:ACPower:VIEW1:WINDow:TRACe:X[:SCALe]:COUPle");
            #endregion

            #region Limit Test
            

            // Limit testing is on by default. This and the three limit values below are bound to
            // CALCulate paths under MeasNode, with two extra true arguments.
            m_limitTestState = new BooleanParameter();
            m_limitTestState.Key = "LimitTestState";
            m_limitTestState.DefaultValue = true;
            m_limitTestState.Value = m_limitTestState.DefaultValue;
            m_limitTestState.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_limitTestState, ":CALCulate:" + MeasNode + ":LIMit:STATe", true, true);

            // The far limit defaults to −40 dBm within a range of −90 to 30 dBm. Step keys move it
            // a fixed 5 dB and the knob 1 dB.
            m_FarLimit = new AmplitudeParameter();
            m_FarLimit.CustomerVisible = true;
            m_FarLimit.DefaultValue = -40.0;
            m_FarLimit.DisabledErrorMessage = "";
            m_FarLimit.DisplayName = "Far Limit";
            m_FarLimit.Enabled = true;
            m_FarLimit.FormatString = "{0:F2}dBm";
            m_FarLimit.FormattedValue = "20.0 dBm";
            m_FarLimit.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_FarLimit.Key = "FarLimit";
            m_FarLimit.MaxValue = 30;
            m_FarLimit.MinValue = -90;
            m_FarLimit.StepProvider = StepFactory.Fixed(5);
            m_FarLimit.RpgProvider = StepFactory.Fixed(1);
            m_FarLimit.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_FarLimit, ":CALCulate:" + MeasNode + ":LIMit:FAR:UPPer[:DATA]", true, true);

            // The near limit has the same range and steps as the far limit, with a default of −20
            // dBm.
            m_NearLimit = new AmplitudeParameter();
            m_NearLimit.CustomerVisible = true;
            m_NearLimit.DefaultValue = -20.0;
            m_NearLimit.DisabledErrorMessage = "";
            m_NearLimit.DisplayName = "Near Limit";
            m_NearLimit.Enabled = true;
            m_NearLimit.FormatString = "{0:F2}dBm";
            m_NearLimit.FormattedValue = "20.0 dBm";
            m_NearLimit.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_NearLimit.Key = "NearLimit";
            m_NearLimit.MaxValue = 30;
            m_NearLimit.MinValue = -90;
            m_NearLimit.StepProvider = StepFactory.Fixed(5);
            m_NearLimit.RpgProvider = StepFactory.Fixed(1);
            m_NearLimit.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_NearLimit, ":CALCulate:" + MeasNode + ":LIMit:NEAR:UPPer[:DATA]", true, true);

            // The relative limit defaults to −26 dB within a range of −90 to 30 dB. No step or RPG
            // provider is assigned to it here.
            m_RelativeLimit = new RelativeAmplitudeParameter();
            m_RelativeLimit.CustomerVisible = true;
            m_RelativeLimit.DefaultValue = -26.0;
            m_RelativeLimit.DisabledErrorMessage = "";
            m_RelativeLimit.DisplayName = "Relative Limit";
            m_RelativeLimit.Enabled = true;
            m_RelativeLimit.FormatString = "{0:F2}dB";
            m_RelativeLimit.FormattedValue = "20.0 dB";
            m_RelativeLimit.Key = "RelativeLimit";
            m_RelativeLimit.MaxValue = 30;
            m_RelativeLimit.MinValue = -90;
            m_RelativeLimit.SaveRecallType = MeasSaveRecallCategory.AcpSettings;
            SetScpiCommand(m_RelativeLimit, ":CALCulate:" + MeasNode + ":LIMit:RELative:UPPer[:DATA]", true, true);
            #endregion

            #region Marker Trace

            m_MarkerTraceArray = new IntParameterArray();

            m_MarkerTraceArray.Key = "MarkerTraceNum";
            // Size is set to 12 before the loop indexes elements 0 through 11.
            m_MarkerTraceArray.Size = 12;

            for (int i = 0; i < 12; i++)
            {
                // Each element is keyed by its index as a string, "0" to "11", and limited to
                // trace numbers 1 to 3 with a default of 1.
                m_MarkerTraceArray[i].Key = Convert.ToString(i);
                m_MarkerTraceArray[i].MinValue = 1;
                m_MarkerTraceArray[i].MaxValue = 3;
                m_MarkerTraceArray[i].DefaultValue = 1;
                m_MarkerTraceArray[i].Value = m_MarkerTraceArray[i].DefaultValue;
                m_MarkerTraceArray[i].AllowReentrantCalls = true;
            }
            #endregion
            
            // Under the WPF UI, the display parameters are bound a second time after all the
            // VIEW-based bindings above.
            if (EnumUtils.CurrentUiType == UiType.Wpf)
            {
                SetScpiCommandsWpf(MeasNode);
            }
        }

        /// <summary>
        /// Same as original SetScpiCommand but using DisplayEngine Property instead of UiPeerCommandPath
        /// </summary>
        /// <param name="MeasNode"></param>
        private void SetScpiCommandsWpf(string MeasNode)
        {
            // Rebinds the RF Y axis, X axis and FFT Y axis parameters. View selection, view count
            // and the limit parameters keep the paths set in the constructor. For example, a
            // MeasNode of ACPower gives DISPlay:ACPower:WINDow:TRACe:Y[:SCALe]:COUPle.
            SetScpiCommand(m_YAutoScale_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_XReferenceValue, ":DISPlay:ACPower:WINDow:TRACe:X[:SCALe]:RLEVel");
            SetScpiCommand(m_XScalePerDiv, ":DISPlay:ACPower:WINDow:TRACe:X[:SCALe]:PDIVision");
            SetScpiCommand(m_XRefPosition_RfEnv, ":DISPlay:ACPower:WINDow:TRACe:X[:SCALe]:RPOSition");
            SetScpiCommand(m_XAutoScale_RfEnv, ":DISPlay:ACPower:WINDow:TRACe:X[:SCALe]:COUPle");
            
            // The FFT view is addressed here as WINDow2, instead of VIEW2:WINDow1.
            SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RPOSition");
        }

        #region ScalePerDivisionRpgProvider

        /// <summary>
        /// A step provider for dB values 
        /// </summary>
        public class ScalePerDivisionRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// Steps in tenths of a dB at or below 1 dB and in whole dB above 1 dB. The boundary is
            /// crossed within a single call, so a large count can pass from tenths into whole dB.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                if (stepCount > 0)
                {
                    if (curVal < 1)
                    {
                        // Counts the tenths still needed to reach 1 dB. Rounding absorbs floating
                        // error such as 1 − 0.7 giving 0.30000000000000004; for 0.5 the count is
                        // 5.
                        double roundedTenths = Math.Round(10 * (1 - curVal));

                        if (roundedTenths >= stepCount)
                        {
                            // When enough tenths remain, the value stays in tenths; for example,
                            // 0.5 up 3 gives 0.8.
                            return curVal + .1 * stepCount;
                        }
                        // Otherwise the tenths are spent reaching 1 and the remaining steps are
                        // whole dB. For example, 0.5 up 7 spends 5 steps reaching 1.0 and lands on
                        // 7 + 1 − 5 = 3.
                        return stepCount + 1 - roundedTenths;
                    }
                    else
                    {
                        // At or above 1, the fraction is dropped before stepping. For example, 2.7
                        // up 1 gives 3, and 1 up 2 gives 3.
                        return Math.Floor(curVal) + stepCount;
                    }
                }
                else 
                {
                    // Zero and negative counts take this branch. Above 1 dB the value is rounded
                    // up, then moved in whole dB.
                    if (curVal > 1)
                    {
                        if (Math.Ceiling(curVal) + stepCount > 0)
                        {
                            // For example, 3.2 down 1 gives a ceiling of 4, minus 1, which is 3.
                            return Math.Ceiling(curVal) + stepCount;
                        }
                        // When whole steps would reach 0 or less, the steps past 1 dB become
                        // tenths. For example, 2 down 4 gives 1 + 0.1 × (2 − 4 − 1) = 0.7: one
                        // whole step to 1, then three tenths.
                        return 1 + .1 * (Math.Ceiling(curVal) + stepCount - 1);
                    }
                    else
                    {
                        // At or below 1, the value moves in tenths in either direction; for
                        // example, 0.5 down 2 gives 0.3.
                        return curVal + .1 * stepCount;
                    }
                }
            }
        }
        #endregion

        #region ReferenceLevelStepProvider
        /// <summary>
        /// Provides a ref level step size of 10% of the scale/Div   
        /// </summary>
        public class ReferenceLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// Dictionary from which the scale per division parameter is read on every step.
            /// </summary>
            IDataDictionary m_data;

            /// <summary>
            /// Fraction of one division per step, such as 0.1 for the knob and 1 for the step keys.
            /// </summary>
            double m_multiplier;

            /// <summary>
            /// Key of the scale per division parameter that sets the step size.
            /// </summary>
            string m_scalePerDivisionKey;

            /// <summary>
            /// Initializes a new instance of the <see cref="ReferenceLevelStepProvider"/> class.
            /// </summary>
            /// <param name="data">The data.</param>
            public ReferenceLevelStepProvider(IDataDictionary data, string scalePerDivisionKey, double multiplier)
            {
                // Only stores references; nothing is read until GetNextValue.
                m_data = data;
                m_scalePerDivisionKey = scalePerDivisionKey;
                m_multiplier = multiplier;
            }

            #region Members

            /// <summary>
            /// Gets the next reference level value.
            /// </summary>
            /// <param name="curValue">The cur value.</param>
            /// <param name="count">The count.</param>
            /// <returns></returns>
            public double GetNextValue(double curValue, int count)
            {
                // A NaN current value is returned unchanged.
                if (double.IsNaN(curValue))
                    return curValue;

                // Reads the scale per division value at call time, so a change in scale
                // immediately changes the reference level step.
                double amount = m_multiplier * (double)m_data.SafeGet<IParameter>(m_scalePerDivisionKey).Value;
                // Step sizes are floored at 0.1. For example, 0.5 dB/div with a multiplier of 0.1
                // gives a raw 0.05, which is raised to 0.1.
                if (amount < 0.1)
                    amount = 0.1;

                // The count is signed; for example, −3 ticks at 10 dB/div from 2 dBm gives −1 dBm.
                return (curValue + (count * amount));
            }

            #endregion
        }
        #endregion  

        /// <summary>
        /// RelativeStepProvider
        /// </summary>
        public class RelativeStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// Fraction applied per step: either of the current value, or of the referenced
            /// parameter's value.
            /// </summary>
            private double m_multiplier;
            /// <summary>
            /// Key of the referenced parameter. It stays null when the single-argument constructor
            /// is used.
            /// </summary>
            private string m_relativeToParameter;
            private IDataDictionary m_data;

            /// <summary>
            /// Proportional form: each step is a fraction of the current value.
            /// </summary>
            public RelativeStepProvider(double multiplier)
            {
                m_multiplier = multiplier;
            }

            /// <summary>
            /// Keyed form: each step is a fraction of the value of the parameter stored in dd under
            /// relativeTo.
            /// </summary>
            public RelativeStepProvider(double multiplier, string relativeTo, IDataDictionary dd)
                : this(multiplier)
            {
                m_relativeToParameter = relativeTo;
                m_data = dd;
            }

            public double GetNextValue(double currentValue, int stepCount)
            {
                double relativeTo;
                // The keyed form applies only when a key was given and the dictionary returns a
                // non-null entry for it; otherwise the proportional form is used.
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                {
                    // The step size does not depend on the current value. For example, 0 s with 70
                    // µs/div, a multiplier of 0.1 and a count of 2 gives 14 µs.
                    relativeTo = currentValue + m_data.SafeGet<IDoubleParameter>(m_relativeToParameter).Value * m_multiplier * stepCount;
                }
                else
                {
                    // Steps are not compounded: 3 ms with a multiplier of 0.1 and a count of 2
                    // gives 3.6 ms. A current value of 0 stays at 0 whatever the count.
                    relativeTo = currentValue + (currentValue * m_multiplier * stepCount);
                }
                return relativeTo;
            }
        }

        #region RelativeSpecMarkerStepProvider
        /// <summary>
        /// Provides relative step size for parameters.
        /// </summary>
        public class RelativeSpecMarkerStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            double m_multiplier;
            string m_relativeToParameter;
            IDataDictionary m_data;
            /// <summary>
            /// Initializes a new instance of the <see cref="RelativeSpecMarkerStepProvider"/> class.
            /// </summary>
            /// <param name="multiplier">The multiplier.</param>
            public RelativeSpecMarkerStepProvider(double multiplier)
            {
                m_multiplier = multiplier;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="RelativeSpecMarkerStepProvider"/> class.
            /// </summary>
            /// <param name="multiplier">The multiplier.</param>
            /// <param name="relativeTo">The relative to.</param>
            /// <param name="dd">The dd.</param>
            public RelativeSpecMarkerStepProvider(double multiplier, string relativeTo, IDataDictionary dd)
                : this(multiplier)
            {
                // Stores the key and dictionary that GetNextValue checks before choosing a branch.
                m_relativeToParameter = relativeTo;
                m_data = dd;
            }

            #region RelativeSpecMarkerStepProvider Members

            public double GetNextValue(double currentValue, int stepCount)
            {
                double relativeTo;
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                {
                    relativeTo = currentValue + (100000 * stepCount);
                }
                else
                {
                    relativeTo = currentValue + (currentValue * m_multiplier * stepCount);
                }
                // The value returned is the current value moved by 100000 per step; for example,
                // 2.402e9 up 3 gives 2.4023e9.
                relativeTo = currentValue + (100000 * stepCount);
                return relativeTo;
            }

            #endregion
        }
        #endregion
    }
}

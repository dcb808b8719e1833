/*
 * Builds the measurement's parameter set in one constructor. Each parameter is created, or for the
 * acquisition time taken from the shared data dictionary, and given its range, default, display
 * format, save/recall behaviour and knob and step providers; most are then bound to a SCPI command
 * built from the MeasNode string. Nested step providers at the end of the class serve several
 * numeric parameters, and two of them read another parameter's current value from the data
 * dictionary on every step, so the scale-per-division parameters must be registered under the keys
 * those providers name. Limit commands depend on the Bt2M license, and under the Wpf UI a last
 * pass binds the display parameters to window-based SCPI paths as well.
 */
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.UI;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Drawing = System.Drawing;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Schema;
using System.Xml.Serialization;
using AppUI = BriroDor.Vsa.UI;
using VariantBool = System.Boolean;
namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// Sets the parameter state for the Ibem Measurement
    /// </summary>
    public class ParameterStateFactory : StateFactoryBase
    {
        #region private members
        //TxFrequency/StartFrequency/DisplayCF/DisplayTime are parameters that have custom RPG and Step providers.
        private IFrequencyParameter m_txFrequency;
        /// <summary>
        /// Start frequency uses the same CF-based knob and step providers and the same 48 ticks per
        /// revolution as TxFrequency, but has its own default.
        /// </summary>
        private IFrequencyParameter m_startFrequency;
        
        /// <summary>
        /// Display center frequency and display time are customer visible but excluded from
        /// save/recall (SaveRecallType None), unlike the Tx and start frequencies.
        /// </summary>
        private IFrequencyParameter m_displayCF;
        private ITimeParameter m_displayTime;
        
        /// <summary>
        /// Span limits come from the platform database's maximum information bandwidth.
        /// </summary>
        private IFrequencyParameter m_Used_Span;                                //Used_Span is used for any saving/restoring of archives, recalls, restore channel, etc.
        /// <summary>
        /// Holds either the instance already stored in the data dictionary under BTModeAcqTime or a
        /// new one; in the first case the constructor reconfigures that shared object in place.
        /// </summary>
        private ITimeParameter m_acquisitionTime;
        /// <summary>
        /// Hidden time parameter that is excluded from save/recall.
        /// </summary>
        private ITimeParameter m_centerOfAcquisition;
        /// <summary>
        /// Only a lower bound of 0 is set; there is no upper bound.
        /// </summary>
        private IDoubleParameter m_sampleInterval;
        //Full Demod Items
        private IIntParameter m_envelopePoints;                                 //  property EnvelopePoints
        /// <summary>
        /// Integer option whose upper bound depends on whether the LO mapping reports spur
        /// avoidance.
        /// </summary>
        private IIntParameter m_phNoiseOpt;
        /// <summary>
        /// Rate of at least 1, starting at 1 and excluded from save/recall.
        /// </summary>
        private IIntParameter m_decimationRate;
        //FFT Items
        private IBooleanParameter m_DoYAutoScale_RF;                            //DoYAutoScale_RF
        private IBooleanParameter m_YAutoScale_RF;
        private IBooleanParameter m_DoYAutoScale_FFT;                           //DoYAutoScale      
        private IBooleanParameter m_YAutoScale_FFT;
        /// <summary>
        /// The RF and FFT panes each get their own reference level, scale and reference position
        /// under separate keys, so each pane's reference-level step provider finds its own scale.
        /// </summary>
        private IAmplitudeParameter m_refValue_RF;
        private IRelativeAmplitudeParameter m_scalePerDiv_RF;
        private IEnumParameter m_refPosition_RF;
        private IAmplitudeParameter m_refValue_FFT;
        private IRelativeAmplitudeParameter m_scalePerDiv_FFT;
        private IEnumParameter m_refPosition_FFT;
        //RfEnv Items
        private ITimeParameter m_XReferenceValue;
        private ITimeParameter m_XScalePerDiv;
        private IEnumParameter m_XRefPosition_RfEnv;
        private IBooleanParameter m_XAutoScale_RfEnv;
        //View Select State
        private IEnumParameter m_ViewSelect;
        /// <summary>
        /// Number of panes shown, limited to 1 or 2.
        /// </summary>
        private IIntParameter m_ViewSelectNum;
        //Limit Test State                                                          For Spec Markers
        private IBooleanParameter m_limitTestState;
        private IAmplitudeParameter m_FarLimit;
        private IAmplitudeParameter m_NearLimit;
        private IAmplitudeParameter m_NearLimit_4MHz;
        private IAmplitudeParameter m_NearLimit_5MHz;
        //Marker Trace State                                                           Marker/Limit Pane
        private IIntParameterArray m_MarkerTraceArray;
        #endregion private members
        #region ParameterStateFactory Constructor
        /// <summary>
        /// Creates the parameters of the measurement and their scpi commands.
        /// </summary>
        /// <param name="data">The data dictionary used to create states</param>
        /// <param name="app">Application used to create certain states</param>
        /// <param name="MeasNode">measurement node needed to create scpi strings</param>
        public ParameterStateFactory(IDataDictionary data, IApplication app, string MeasNode)
            : base("IbemParameterStateFactory")
        {
            // Create the platform database
            Hashtable platformDatabase = data["PlatformDatabase"] as Hashtable;

            // The constructor reads three platform database entries: RbwSetTenPercent,
            // RbwFlattopTable and LOMapping. Because the Hashtable is fetched with 'as', a missing
            // or differently typed PlatformDatabase entry leaves it null, and this first index
            // then throws NullReferenceException.
            double[] exRbwSequence = (double[])platformDatabase["RbwSetTenPercent"];
            // The flattop RBW table is extended through InfoBwUtils for the sixPPD case, then
            // wrapped in an explicit sequence and a sequence provider.
            double[] sixResBwSequence = InfoBwUtils.ExtendSequenceForBBIQ((double[])platformDatabase["RbwFlattopTable"], platformDatabase, CommonPPDSequence.sixPPD);
            ExplicitSequence<double> sixResLargeBwExSequence = new ExplicitSequence<double>(sixResBwSequence);
            ExplicitSequenceProvider sixResLargeBwexSequenceProvider = new ExplicitSequenceProvider(sixResLargeBwExSequence);

            // Reusing the entry already in the data dictionary keeps one shared object for that
            // key. The 'as' cast yields null if the stored entry is not an ITimeParameter, and the
            // property sets below would then throw.
            if (data.Contains("BTModeAcqTime"))
            {
                m_acquisitionTime = data["BTModeAcqTime"] as Keysight.SA.Data.ITimeParameter;
            }
            else
            {
                m_acquisitionTime = new TimeParameter();
                m_acquisitionTime.Key = "BTModeAcqTime";
            }
            // Whichever instance was chosen, these settings overwrite its visibility, range (0.1
            // ms to 100 s) and providers. With RelativeStepProvider(0.1) a step key moves 10% of
            // the current value, so 3 ms becomes 3.3 ms going up or 2.7 ms going down; a knob tick
            // moves 1%, giving 3.03 ms.
            m_acquisitionTime.CustomerVisible = true;
            m_acquisitionTime.DisabledErrorMessage = "";
            m_acquisitionTime.DisplayName = "Acquisition Time"; 
            m_acquisitionTime.Enabled = true;
            m_acquisitionTime.FormatString = "{0:A4}s";
            m_acquisitionTime.FormattedValue = "3.0 ms";
            m_acquisitionTime.Key = "BTModeAcqTime";
            m_acquisitionTime.MinValue = 0.0001;
            m_acquisitionTime.MaxValue = 100;
            m_acquisitionTime.StepProvider = new RelativeStepProvider(0.1);
            m_acquisitionTime.RpgProvider = new RelativeStepProvider(0.01);
            m_acquisitionTime.SaveRecallType = AppUI.SettingStateTypes.All;

            // Defaults to 0.05 s; CustomerVisible is false and SaveRecallType is None, so it is
            // neither shown nor stored with a saved state.
            m_centerOfAcquisition = new TimeParameter();
            m_centerOfAcquisition.CustomerVisible = false;
            m_centerOfAcquisition.DefaultValue = 0.05;
            m_centerOfAcquisition.Key = "CenterOfAcquisition";
            m_centerOfAcquisition.SaveRecallType = AppUI.SettingStateTypes.None;
            m_centerOfAcquisition.Value = m_centerOfAcquisition.DefaultValue;
            
            m_sampleInterval = new DoubleParameter();
            m_sampleInterval.Key = "SampleInterval";
            m_sampleInterval.FormatString = "{0:A5}";
            m_sampleInterval.FormattedValue = "1.0000";
            m_sampleInterval.MinValue = 0;
            // Both DefaultValue and Value are set to 125E-9 directly rather than copying one from
            // the other.
            m_sampleInterval.DefaultValue = 125E-9;
            m_sampleInterval.Value = 125E-9;
            m_sampleInterval.SaveRecallType = AppUI.SettingStateTypes.None;

            // Starts at 0, minimum 0, and is excluded from save/recall.
            m_envelopePoints = new IntParameter();
            m_envelopePoints.Key = "EnvelopePoints";
            m_envelopePoints.MinValue = 0;
            m_envelopePoints.DefaultValue = 0;
            m_envelopePoints.Value = 0;
            m_envelopePoints.SaveRecallType = AppUI.SettingStateTypes.None;

            m_decimationRate = new IntParameter();
            m_decimationRate.CustomerVisible = true;
            m_decimationRate.DefaultValue = 1;
            m_decimationRate.DisabledErrorMessage = "";
            m_decimationRate.DisplayName = IbemResources.DecimationRateAF;
            m_decimationRate.Enabled = true;
            m_decimationRate.Key = "DecimationRate";
            m_decimationRate.MinValue = 1;
            m_decimationRate.SaveRecallType = AppUI.SettingStateTypes.None;
            m_decimationRate.Value = 1;

            // A direct cast, so the LOMapping entry must exist and implement ILoMapping; otherwise
            // the cast throws, or a null entry makes reading HasSpurAvoidance below throw.
            var loMapping = (ILoMapping) platformDatabase["LOMapping"];


            m_phNoiseOpt = new IntParameter();
            m_phNoiseOpt.CustomerVisible = true;
            m_phNoiseOpt.DefaultValue = 3;
            m_phNoiseOpt.DisabledErrorMessage = "";
            m_phNoiseOpt.DisplayName = "";
            m_phNoiseOpt.EntryQuantizer = null;
            m_phNoiseOpt.FormatString = "{0:D}";
            m_phNoiseOpt.FormattedValue = "2";
            m_phNoiseOpt.Key = "Phase Noise Opt";
            // Maximum is 5 when the LO mapping has spur avoidance and 3 otherwise. With minimum 1
            // and default 3, the default is valid in both cases.
            m_phNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
            m_phNoiseOpt.MinValue = 1;
            m_phNoiseOpt.SaveRecallType = AppUI.SettingStateTypes.All;

            // The three frequency parameters share one setup: 12-digit complex accuracy, a CF knob
            // provider built with the data dictionary, a 1e3 argument and the application, 48
            // ticks per revolution, and a CF step provider.
            m_txFrequency = new FrequencyParameter();
            m_txFrequency.Accuracy = AccuracyFactory.Complex(12, 0);
            m_txFrequency.CustomerVisible = true;
            m_txFrequency.DisabledErrorMessage = "";
            m_txFrequency.DisplayName = "TxFrequency";
            m_txFrequency.Enabled = true;
            m_txFrequency.FormatString = "{0:A13}Hz";
            m_txFrequency.FormattedValue = "2.405000000 GHz";
            m_txFrequency.Key = "TxFrequency";
            m_txFrequency.RpgProvider = new CFRpgProvider(data, 1e3, app);
            m_txFrequency.RpgTicksPerRevolution = 48;
            m_txFrequency.SaveRecallType = AppUI.SettingStateTypes.All;
            m_txFrequency.StepProvider = new CFStepProvider(data, app);
            // DefaultValue is assigned before Value because Value is copied from it on the next
            // line.
            m_txFrequency.DefaultValue = 2.402e9;
            m_txFrequency.Value = m_txFrequency.DefaultValue;

            m_startFrequency = new FrequencyParameter();
            m_startFrequency.Accuracy = AccuracyFactory.Complex(12, 0);
            m_startFrequency.CustomerVisible = true;
            m_startFrequency.DisabledErrorMessage = "";
            m_startFrequency.DisplayName = "StartFrequency";
            m_startFrequency.Enabled = true;
            m_startFrequency.FormatString = "{0:A13}Hz";
            m_startFrequency.FormattedValue = "2.405000000 GHz";
            m_startFrequency.Key = "StartFrequency";
            m_startFrequency.RpgProvider = new CFRpgProvider(data, 1e3, app);
            m_startFrequency.RpgTicksPerRevolution = 48;
            m_startFrequency.SaveRecallType = AppUI.SettingStateTypes.All;
            m_startFrequency.StepProvider = new CFStepProvider(data, app);
            // Start frequency defaults to 2.40055 GHz, which is 1.45 MHz below the 2.402 GHz
            // TxFrequency default.
            m_startFrequency.DefaultValue = 2.40055e9;
            m_startFrequency.Value = m_startFrequency.DefaultValue;

            m_displayCF = new FrequencyParameter(); 
            m_displayCF.Accuracy = AccuracyFactory.Complex(12, 0);
            m_displayCF.CustomerVisible = true;
            m_displayCF.DisabledErrorMessage = "";
            m_displayCF.DisplayName = "DisplayCF";
            m_displayCF.Enabled = true;
            m_displayCF.FormatString = "{0:A13}Hz";
            m_displayCF.FormattedValue = "2.405500000 GHz";
            m_displayCF.Key = "DisplayCF";
            m_displayCF.RpgProvider = new CFRpgProvider(data, 1e3, app);
            m_displayCF.RpgTicksPerRevolution = 48;
            // Not saved or recalled, unlike TxFrequency and StartFrequency.
            m_displayCF.SaveRecallType = AppUI.SettingStateTypes.None;
            m_displayCF.StepProvider = new CFStepProvider(data, app);
            m_displayCF.DefaultValue = 2.4055e9;
            m_displayCF.Value = 2.4055e9;

            m_displayTime = new TimeParameter();
            m_displayTime.CustomerVisible = true;
            m_displayTime.DefaultValue = 0.1;
            m_displayTime.DisabledErrorMessage = "";
            m_displayTime.DisplayName = "DisplayTime";
            m_displayTime.Enabled = true;
            m_displayTime.FormatString = "{0:A3}s";
            m_displayTime.FormattedValue = "100 ms"; 
            m_displayTime.Key = "DisplayTime";
            // Uses the same relative providers as the acquisition time: 1% of the current value
            // per knob tick and 10% per step key, so 100 ms steps up to 110 ms.
            m_displayTime.RpgProvider = new RelativeStepProvider(0.01);
            m_displayTime.SaveRecallType = AppUI.SettingStateTypes.None;
            m_displayTime.StepProvider = new RelativeStepProvider(0.1);
            m_displayTime.Value = 0.1; 

            // The span used for archives and recall. GetMaxInfoBW is evaluated three times, for
            // the maximum, the default and the starting value, so the span starts at the widest
            // information bandwidth the platform database allows, with a 10 Hz floor.
            m_Used_Span = new FrequencyParameter();
            m_Used_Span.FormatString = "{0:A5}Hz";               
            m_Used_Span.Key = "Used Span";             
            m_Used_Span.DisplayName = Application.ResourceCatalog.SoftpanelResources.Span;           
            m_Used_Span.FormattedValue = "1.0000 MHz";
            m_Used_Span.MaxValue = InfoBwUtils.GetMaxInfoBW(platformDatabase);
            m_Used_Span.MinValue = 10;
            m_Used_Span.DefaultValue = InfoBwUtils.GetMaxInfoBW(platformDatabase);
            m_Used_Span.Value = InfoBwUtils.GetMaxInfoBW(platformDatabase);
            m_Used_Span.SaveRecallType = AppUI.SettingStateTypes.All;


            // Hidden flag that starts false and has no SCPI command.
            m_DoYAutoScale_RF = new BooleanParameter();
            m_DoYAutoScale_RF.Key = "DoYAutoScale_RF";
            m_DoYAutoScale_RF.DefaultValue = false;
            m_DoYAutoScale_RF.Value = m_DoYAutoScale_RF.DefaultValue;
            m_DoYAutoScale_RF.SaveRecallType = AppUI.SettingStateTypes.All;

            // The RF pane's Y Auto Scaling switch starts on and is the one bound to the VIEW1
            // COUPle command.
            m_YAutoScale_RF = new BooleanParameter();
            m_YAutoScale_RF.Key = "YAutoScale_RF";
            m_YAutoScale_RF.DisplayName = "Y Auto Scaling";
            m_YAutoScale_RF.DefaultValue = true;
            m_YAutoScale_RF.Value = m_YAutoScale_RF.DefaultValue;
            m_YAutoScale_RF.SaveRecallType = AppUI.SettingStateTypes.All;


            // Display commands splice MeasNode into the path, so a node X gives
            // DISPlay:X:VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle.
            this.SetScpiCommand( m_YAutoScale_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle");
            
            // The RF reference level spans -100 to 30 dBm and rejects NaN.
            m_refValue_RF = new AmplitudeParameter();
            m_refValue_RF.CustomerVisible = true;
            m_refValue_RF.DefaultValue = 0; // In dBm
            m_refValue_RF.DisabledErrorMessage = "";
            m_refValue_RF.DisplayName = Application.ResourceCatalog.SoftpanelResources.RefValue;
            m_refValue_RF.Enabled = true;
            m_refValue_RF.FormatString = "{0:F2}dBm";
            m_refValue_RF.FormattedValue = "-30.00 dBm";
            m_refValue_RF.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_refValue_RF.Key = "ReferenceLevel_RF";  
            m_refValue_RF.MaxValue = 30;
            m_refValue_RF.MinValue = -100;
            m_refValue_RF.NanAllowed = false;
            // Steps are tied to the RF scale through the key ScalePerDivision_RF, which must match
            // m_scalePerDiv_RF.Key below. At 10 dB/div a step key moves 10 dB and a knob tick 1
            // dB.
            m_refValue_RF.RpgProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 0.1);
            m_refValue_RF.RpgTicksPerRevolution = 24;
            m_refValue_RF.SaveRecallType = AppUI.SettingStateTypes.All;
            m_refValue_RF.StepProvider = new ReferenceLevelStepProvider(data, "ScalePerDivision_RF", 1.0);
            m_refValue_RF.Value =  2.0;
            this.SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            // The RF scale per division runs from 0.1 to 30 dB and starts at 10 dB.
            m_scalePerDiv_RF = new RelativeAmplitudeParameter();
            m_scalePerDiv_RF.CustomerVisible = true;
            m_scalePerDiv_RF.DefaultValue = 10;
            m_scalePerDiv_RF.DisabledErrorMessage = "";
            m_scalePerDiv_RF.DisplayName = Application.ResourceCatalog.SoftpanelResources.ScalePerDiv;
            m_scalePerDiv_RF.Enabled = true;
            m_scalePerDiv_RF.FormatString = "{0:F1}dB";
            m_scalePerDiv_RF.FormattedValue = "20.0 dB";
            m_scalePerDiv_RF.Key = "ScalePerDivision_RF";
            m_scalePerDiv_RF.MaxValue = 30;
            m_scalePerDiv_RF.MinValue = 0.1;
            m_scalePerDiv_RF.NanAllowed = false;
            // The knob uses the nested ScalePerDivisionRpgProvider, with 0.1 dB ticks below 1 dB
            // and whole-dB ticks above; the step keys use the logarithmic sequence provider.
            m_scalePerDiv_RF.RpgProvider = new ScalePerDivisionRpgProvider();
            m_scalePerDiv_RF.RpgTicksPerRevolution = 24;
            m_scalePerDiv_RF.SaveRecallType = AppUI.SettingStateTypes.All;
            m_scalePerDiv_RF.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125);
            m_scalePerDiv_RF.Value = 10;
            this.SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            // Reference position for the RF pane, starting at Top and bound to the VIEW1 RPOSition
            // command.
            m_refPosition_RF = new EnumParameter<YRefPosition>(true, null);
            m_refPosition_RF.DefaultValue = YRefPosition.Top;
            m_refPosition_RF.DisabledErrorMessage = "";
            m_refPosition_RF.DisplayName = Application.ResourceCatalog.SoftpanelResources.ReferencePosition;
            m_refPosition_RF.Enabled = true;
            m_refPosition_RF.Key = "YRefPosition_RF";
            m_refPosition_RF.SaveRecallType = AppUI.SettingStateTypes.All;
            m_refPosition_RF.Value = YRefPosition.Top;
            this.SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":VIEW1:WINDow1:TRACe:Y[:SCALe]:RPOSition");            

            
            //VIEW2:

            m_DoYAutoScale_FFT = new BooleanParameter();
            // The FFT pane's auto-scale flags mirror the RF ones, and their starting values are
            // read from the RF parameters' defaults (false and true).
            m_DoYAutoScale_FFT.Key = "DoYAutoScale_FFT";
            m_DoYAutoScale_FFT.DefaultValue = false;
            m_DoYAutoScale_FFT.Value = m_DoYAutoScale_RF.DefaultValue;
            m_DoYAutoScale_FFT.SaveRecallType = AppUI.SettingStateTypes.All;

            m_YAutoScale_FFT = new BooleanParameter();
            m_YAutoScale_FFT.Key = "YAutoScale_FFT";
            m_YAutoScale_FFT.DisplayName = "Y Auto Scaling";
            m_YAutoScale_FFT.DefaultValue = true;
            m_YAutoScale_FFT.Value = m_YAutoScale_RF.DefaultValue;
            m_YAutoScale_FFT.SaveRecallType = AppUI.SettingStateTypes.All;


            this.SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");

            // The FFT reference level has the same range and step rules as the RF one, but its
            // providers look up the scale under YScalePerDiv, which matches m_scalePerDiv_FFT.Key.
            m_refValue_FFT = new AmplitudeParameter();
            m_refValue_FFT.CustomerVisible = true;
            m_refValue_FFT.DefaultValue = 0; // In dBm
            m_refValue_FFT.DisabledErrorMessage = "";
            m_refValue_FFT.DisplayName = Application.ResourceCatalog.SoftpanelResources.RefValue;
            m_refValue_FFT.Enabled = true;
            m_refValue_FFT.FormatString = "{0:F2}dBm";
            m_refValue_FFT.FormattedValue = "-30.00 dBm";
            m_refValue_FFT.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_refValue_FFT.Key = "YRefValue";  //Not using ReferenceLevel_FFT since it overlaps Spectrum view's ReferenceLevel_FFT
            m_refValue_FFT.MaxValue = 30;
            m_refValue_FFT.MinValue = -100;
            m_refValue_FFT.NanAllowed = false;
            m_refValue_FFT.RpgProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv", 0.1);
            m_refValue_FFT.RpgTicksPerRevolution = 24;
            m_refValue_FFT.SaveRecallType = AppUI.SettingStateTypes.All;
            m_refValue_FFT.StepProvider = new ReferenceLevelStepProvider(data, "YScalePerDiv", 1.0);
            m_refValue_FFT.Value =  m_refValue_FFT.DefaultValue;
            this.SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RLEVel");

            m_scalePerDiv_FFT = new RelativeAmplitudeParameter();
            m_scalePerDiv_FFT.CustomerVisible = true;
            m_scalePerDiv_FFT.DefaultValue = 10;
            m_scalePerDiv_FFT.DisabledErrorMessage = "";
            m_scalePerDiv_FFT.DisplayName = Application.ResourceCatalog.SoftpanelResources.ScalePerDiv;
            m_scalePerDiv_FFT.Enabled = true;
            // Same limits and providers as the RF scale; only the key, the VIEW2 path and the
            // two-decimal format differ.
            m_scalePerDiv_FFT.FormatString = "{0:F2}dB";
            m_scalePerDiv_FFT.FormattedValue = "20.0 dB";
            m_scalePerDiv_FFT.Key = "YScalePerDiv";
            m_scalePerDiv_FFT.MaxValue = 30;
            m_scalePerDiv_FFT.MinValue = 0.1;
            m_scalePerDiv_FFT.NanAllowed = false;
            m_scalePerDiv_FFT.RpgProvider = new ScalePerDivisionRpgProvider();
            m_scalePerDiv_FFT.RpgTicksPerRevolution = 24;
            m_scalePerDiv_FFT.SaveRecallType = AppUI.SettingStateTypes.All;
            m_scalePerDiv_FFT.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125);
            m_scalePerDiv_FFT.Value = 10;
            this.SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:PDIVision");

            // Reference position for the FFT pane, starting at Top and bound to the VIEW2
            // RPOSition command.
            m_refPosition_FFT = new EnumParameter<YRefPosition>(true, null);
            m_refPosition_FFT.DefaultValue = YRefPosition.Top;
            m_refPosition_FFT.DisabledErrorMessage = "";
            m_refPosition_FFT.DisplayName = Application.ResourceCatalog.SoftpanelResources.ReferencePosition;
            m_refPosition_FFT.Enabled = true;
            m_refPosition_FFT.Key = "YRefPosition";
            m_refPosition_FFT.SaveRecallType = AppUI.SettingStateTypes.All;
            m_refPosition_FFT.Value = YRefPosition.Top;
            this.SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            ///////
            //End FFT params 
            //ViewSelect


            m_ViewSelect = new EnumParameter<ViewSelect>(true, null);
            // Pane selector, starting at RfSpectrum and saved with the state.
            m_ViewSelect.CustomerVisible = true;
            m_ViewSelect.DefaultValue = ViewSelect.RfSpectrum;       
            m_ViewSelect.DisabledErrorMessage = "";
            m_ViewSelect.DisplayName = "View Select"; 
            m_ViewSelect.Enabled = true;
            m_ViewSelect.Key = "ViewSelect";
            m_ViewSelect.SaveRecallType = AppUI.SettingStateTypes.All;
            m_ViewSelect.Value = ViewSelect.RfSpectrum; 
            this.SetScpiCommand(m_ViewSelect, "DISPlay:" + MeasNode + ":VIEW1[:SELect]");

            // Pane count for VIEW1, from 1 to 2 with default 2. No SaveRecallType is set here.
            m_ViewSelectNum = new IntParameter();
            m_ViewSelectNum.Key = "ViewSelectNum";
            m_ViewSelectNum.DefaultValue = 2;           //2 panes
            m_ViewSelectNum.MinValue = 1;
            m_ViewSelectNum.MaxValue = 2;
            m_ViewSelectNum.Value = 2;
            this.SetScpiCommand(m_ViewSelectNum, "DISPlay:" + MeasNode + ":VIEW1:NSELect");
            //End ViewSelect Params

            /////Begin RfEnv Params
            m_XReferenceValue = new TimeParameter();
            // X reference value in seconds, from 0 to 100 with 7-digit fixed accuracy, and NaN
            // rejected.
            m_XReferenceValue.CustomerVisible = true;
            m_XReferenceValue.DefaultValue = 0;
            m_XReferenceValue.DisabledErrorMessage = IbemResources.XRefValueDisabledMessage;
            m_XReferenceValue.DisplayName = IbemResources.XRefValueAF;
            m_XReferenceValue.Enabled = true;
            m_XReferenceValue.FormattedValue = "5.0 us";
            m_XReferenceValue.Accuracy = AccuracyFactory.Fixed(7);
            m_XReferenceValue.Key = "XReferenceValue";
            m_XReferenceValue.MinValue = 0;
            m_XReferenceValue.MaxValue = 100;
            m_XReferenceValue.NanAllowed = false;
            // Steps are relative to XScalePerDivision as read from the base class data dictionary.
            // At 70 us/div a step key moves 70 us and a knob tick 7 us. If that entry is missing,
            // the provider adds 10% or 100% of the current value instead, and from 0 the value
            // then stays at 0.
            m_XReferenceValue.RpgProvider = new RelativeStepProvider(0.1, "XScalePerDivision", base.DataDictionary);
            m_XReferenceValue.RpgTicksPerRevolution = 48;
            m_XReferenceValue.SaveRecallType = AppUI.SettingStateTypes.All;
            m_XReferenceValue.StepProvider = new RelativeStepProvider(1d, "XScalePerDivision", base.DataDictionary);
            m_XReferenceValue.Value = 0.0;
            m_XReferenceValue.SaveRecallType = AppUI.SettingStateTypes.All;
            // The X-axis commands spell out the IBEMissions node instead of splicing in MeasNode.
            this.SetScpiCommand(m_XReferenceValue, ":DISPlay:IBEMissions:VIEW1:WINDow1:TRACe:X[:SCALe]:RLEVel", true, true);

            m_XScalePerDiv = new TimeParameter();
            m_XScalePerDiv.CustomerVisible = true;
            // Default is 300 us per division while the starting value is 70 us. The range is 1 us
            // to 100 s, and each knob tick moves 5% and each step key 10% of the current value.
            m_XScalePerDiv.DefaultValue = 300E-06;
            m_XScalePerDiv.DisabledErrorMessage = IbemResources.XScalePerDivDisabledMessage;
            m_XScalePerDiv.DisplayName = IbemResources.XScalePerDivAF;
            m_XScalePerDiv.Enabled = true;
            m_XScalePerDiv.Accuracy = AccuracyFactory.Fixed(7);
            m_XScalePerDiv.Key = "XScalePerDivision";
            m_XScalePerDiv.MinValue = 0.000001;
            m_XScalePerDiv.MaxValue = 100;
            m_XScalePerDiv.NanAllowed = false;
            m_XScalePerDiv.RpgProvider = new RelativeStepProvider(0.05);
            m_XScalePerDiv.SaveRecallType = AppUI.SettingStateTypes.All;
            m_XScalePerDiv.StepProvider = new RelativeStepProvider(0.1);
            m_XScalePerDiv.Value = 0.00007;
            m_XScalePerDiv.SaveRecallType = AppUI.SettingStateTypes.All;
            this.SetScpiCommand(m_XScalePerDiv, ":DISPlay:IBEMissions:VIEW1:WINDow1:TRACe:X[:SCALe]:PDIVision");

            // Members are added explicitly, each pairing an enum value with a display label, a
            // SCPI mnemonic and an index from 0 to 2; the default is Left.
            m_XRefPosition_RfEnv = new EnumParameter<BluetoothEnums.XRefPosition>(false, null);
            m_XRefPosition_RfEnv.Key = "XRefPosition_RfEnv";
            m_XRefPosition_RfEnv.DisplayName = "X Ref Position";
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BluetoothEnums.XRefPosition.Left, "Left", "LEFT", 0, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BluetoothEnums.XRefPosition.Center, "Center", "CENTer", 1, true, true));
            m_XRefPosition_RfEnv.Members.Add(new EnumMemberInfo(BluetoothEnums.XRefPosition.Right, "Right", "RIGHt", 2, true, true));
            m_XRefPosition_RfEnv.DefaultValue = BluetoothEnums.XRefPosition.Left; 
            m_XRefPosition_RfEnv.Value = m_XRefPosition_RfEnv.DefaultValue;
            m_XRefPosition_RfEnv.SaveRecallType = AppUI.SettingStateTypes.All;
            this.SetScpiCommand(m_XRefPosition_RfEnv, ":DISPlay:IBEMissions:VIEW1:WINDow1:TRACe:X[:SCALe]:RPOSition");


            // X auto scaling starts on and is bound to the IBEMissions COUPle command.
            m_XAutoScale_RfEnv = new BooleanParameter();
            m_XAutoScale_RfEnv.Key = "XAutoScale_RfEnv";
            m_XAutoScale_RfEnv.DisplayName = "X Auto Scaling";
            m_XAutoScale_RfEnv.DefaultValue = true;
            m_XAutoScale_RfEnv.Value = true;
            m_XAutoScale_RfEnv.SaveRecallType = AppUI.SettingStateTypes.All;
            this.SetScpiCommand(m_XAutoScale_RfEnv, ":DISPlay:IBEMissions:VIEW1:WINDow1:TRACe:X[:SCALe]:COUPle");

            /////End RfEnv Params
            m_limitTestState = new BooleanParameter();
            // Limit testing starts on and is saved with the state.
            m_limitTestState.Key = "LimitTestState";
            m_limitTestState.DefaultValue = true;
            m_limitTestState.Value = m_limitTestState.DefaultValue;
            m_limitTestState.SaveRecallType = AppUI.SettingStateTypes.All;
            this.SetScpiCommand(m_limitTestState, ":CALCulate:" + MeasNode + ":LIMit:STATe", true, true);

            // Far limit runs from -90 to 30 dBm with default -30 dBm. Fixed step providers move 5
            // dB per step key and 1 dB per knob tick.
            m_FarLimit = new AmplitudeParameter();
            m_FarLimit.CustomerVisible = true;
            m_FarLimit.DefaultValue = -30; // In dBm
            m_FarLimit.DisabledErrorMessage = "";
            m_FarLimit.DisplayName = "Far Limit";
            m_FarLimit.Enabled = true;
            m_FarLimit.FormatString = "{0:F2}dBm";
            m_FarLimit.FormattedValue = "20.0 dBm"; ;
            m_FarLimit.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_FarLimit.Key = "FarLimit";
            m_FarLimit.MaxValue = 30;
            m_FarLimit.MinValue = -90;
            m_FarLimit.StepProvider = StepFactory.Fixed(5);
            m_FarLimit.RpgProvider = StepFactory.Fixed(1);
            m_FarLimit.SaveRecallType = AppUI.SettingStateTypes.All;
            this.SetScpiCommand(m_FarLimit, ":CALCulate:" + MeasNode + ":LIMit:FAR:UPPer[:DATA]", true, true);

            // Near limit has the same range and steps as the far limit, with default -20 dBm.
            m_NearLimit = new AmplitudeParameter();
            m_NearLimit.CustomerVisible = true;
            m_NearLimit.DefaultValue = -20; // In dBm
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
            m_NearLimit.SaveRecallType = AppUI.SettingStateTypes.All;
            // With Bt2M licensed, the near limit's command includes the optional [:FO2M] node, and
            // the FO4M and FO5M variants below are added. Without the license, only the plain NEAR
            // command exists.
            if (BluetoothUtilities.IsLicensed(BluetoothType.Bt2M))
            {
                this.SetScpiCommand(m_NearLimit, ":CALCulate:" + MeasNode + ":LIMit:NEAR[:FO2M]:UPPer[:DATA]", true, true);
            }
            else 
            {
                this.SetScpiCommand(m_NearLimit, ":CALCulate:" + MeasNode + ":LIMit:NEAR:UPPer[:DATA]", true, true);
            }

            // The 4 MHz and 5 MHz near limits share the near limit's range and steps. Without the
            // Bt2M license they are still created but get no SCPI command at all.
            m_NearLimit_4MHz = new AmplitudeParameter();
            m_NearLimit_4MHz.CustomerVisible = true;
            m_NearLimit_4MHz.DefaultValue = -20; // In dBm
            m_NearLimit_4MHz.DisabledErrorMessage = "";
            m_NearLimit_4MHz.DisplayName = "Near Limit";
            m_NearLimit_4MHz.Enabled = true;
            m_NearLimit_4MHz.FormatString = "{0:F2}dBm";
            m_NearLimit_4MHz.FormattedValue = "20.0 dBm";
            m_NearLimit_4MHz.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_NearLimit_4MHz.Key = "NearLimit4M";
            m_NearLimit_4MHz.MaxValue = 30;
            m_NearLimit_4MHz.MinValue = -90;
            m_NearLimit_4MHz.StepProvider = StepFactory.Fixed(5);
            m_NearLimit_4MHz.RpgProvider = StepFactory.Fixed(1);
            m_NearLimit_4MHz.SaveRecallType = AppUI.SettingStateTypes.All;
            // IsLicensed is queried again for each limit rather than read once.
            if (BluetoothUtilities.IsLicensed(BluetoothType.Bt2M))
            {
                this.SetScpiCommand(m_NearLimit_4MHz, ":CALCulate:" + MeasNode + ":LIMit:NEAR:FO4M:UPPer[:DATA]", true, true);
            }

            m_NearLimit_5MHz = new AmplitudeParameter();
            m_NearLimit_5MHz.CustomerVisible = true;
            m_NearLimit_5MHz.DefaultValue = -20; // In dBm
            m_NearLimit_5MHz.DisabledErrorMessage = "";
            m_NearLimit_5MHz.DisplayName = "Near Limit";
            m_NearLimit_5MHz.Enabled = true;
            m_NearLimit_5MHz.FormatString = "{0:F2}dBm";
            m_NearLimit_5MHz.FormattedValue = "20.0 dBm";
            m_NearLimit_5MHz.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_NearLimit_5MHz.Key = "NearLimit5M";
            m_NearLimit_5MHz.MaxValue = 30;
            m_NearLimit_5MHz.MinValue = -90;
            m_NearLimit_5MHz.StepProvider = StepFactory.Fixed(5);
            m_NearLimit_5MHz.RpgProvider = StepFactory.Fixed(1);
            m_NearLimit_5MHz.SaveRecallType = AppUI.SettingStateTypes.All;
            if (BluetoothUtilities.IsLicensed(BluetoothType.Bt2M))
            {
                this.SetScpiCommand(m_NearLimit_5MHz, ":CALCulate:" + MeasNode + ":LIMit:NEAR:FO5M:UPPer[:DATA]", true, true);
            }
            // Size is set first, and the loop then configures elements 0 to NUM_MARKERS - 1.
            m_MarkerTraceArray = new IntParameterArray();
            m_MarkerTraceArray.Key = "MarkerTraceNum";
            m_MarkerTraceArray.Size = Constants.NUM_MARKERS;

            for (int i = 0; i < Constants.NUM_MARKERS; i++)
            {
                // Each element's key is its index as text ("0", "1", ...). Trace numbers are
                // limited to 1 to 3 and start at 1, and reentrant calls are allowed.
                m_MarkerTraceArray[i].Key = i.ToString();
                m_MarkerTraceArray[i].MinValue = 1;
                m_MarkerTraceArray[i].MaxValue = 3;
                m_MarkerTraceArray[i].DefaultValue = 1;
                m_MarkerTraceArray[i].Value = m_MarkerTraceArray[i].DefaultValue;
                m_MarkerTraceArray[i].AllowReentrantCalls = true;
            }

            #region Wpf Flavor Code
            // Runs last, after every display parameter already has its VIEW-based command, so the
            // Wpf pass works on fully built parameters.
            if (BriroDor.Utils.EnumUtils.CurrentUiType == UiType.Wpf)
            {
                SetScpiCommandsWpf(MeasNode);
            }
            #endregion
        }
        #endregion ParameterStateFactory Constructor

        /// <summary>
        /// Binds the RF pane's Y settings to WINDow paths, the envelope X settings to the
        /// IBEMissions WINDow paths and the FFT pane's Y settings to WINDow2. Only these twelve
        /// parameters are touched here; view select, pane count and the limits keep the commands
        /// from the constructor. It reads the fields the constructor fills, so it is called only
        /// after they are created.
        /// </summary>
        private void SetScpiCommandsWpf(string MeasNode)
        {
            //Scpi commands for Wpf
            
            this.SetScpiCommand(m_YAutoScale_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:COUPle");
            this.SetScpiCommand(m_refValue_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:RLEVel");
            this.SetScpiCommand(m_scalePerDiv_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:PDIVision");
            this.SetScpiCommand(m_refPosition_RF, "DISPlay:" + MeasNode + ":WINDow:TRACe:Y[:SCALe]:RPOSition");
            
            // The X paths drop the VIEW1 level and keep the literal IBEMissions node.
            this.SetScpiCommand(m_XReferenceValue, ":DISPlay:IBEMissions:WINDow:TRACe:X[:SCALe]:RLEVel");
            this.SetScpiCommand(m_XScalePerDiv, ":DISPlay:IBEMissions:WINDow:TRACe:X[:SCALe]:PDIVision");
            this.SetScpiCommand(m_XRefPosition_RfEnv, ":DISPlay:IBEMissions:WINDow:TRACe:X[:SCALe]:RPOSition");
            this.SetScpiCommand(m_XAutoScale_RfEnv, ":DISPlay:IBEMissions:WINDow:TRACe:X[:SCALe]:COUPle");

            // The FFT pane's settings go to WINDow2, parallel to the VIEW2 paths set in the
            // constructor.
            this.SetScpiCommand(m_YAutoScale_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:COUPle");
            this.SetScpiCommand(m_refValue_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RLEVel");
            this.SetScpiCommand(m_scalePerDiv_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:PDIVision");
            this.SetScpiCommand(m_refPosition_FFT, "DISPlay:" + MeasNode + ":WINDow2:TRACe:Y[:SCALe]:RPOSition");

        }

        #region RPG/Step Providers

        /// <summary>
        /// Knob provider for scale per division, using tenth-dB ticks up to 1 dB and whole-dB ticks
        /// above, with 1 dB as the seam. It keeps no state and does no clamping, so range limits
        /// come from the parameter's own bounds.
        /// </summary>
        public class ScalePerDivisionRpgProvider : INumericStepProvider<double>
        {
            #region INumericStepProvider<double> Members

            public double GetNextValue(double curVal, int stepCount)
            {
                // Going up from below 1, n = round(10 * (1 - curVal)) tenth ticks reach 1. From
                // 0.7, two ticks give 0.9; with five ticks n is 3, so three ticks reach 1 and the
                // remaining two give 3.
                if(stepCount > 0)
                {
                    if(curVal < 1)
                    {
                        if(Math.Round(10 * (1 - curVal)) >= stepCount)
                        {
                            return curVal + 0.1 * stepCount;
                        }
                        else
                        {
                            return stepCount + 1 - Math.Round(10 * (1 - curVal));
                        }
                    }
                    else
                    {
                        // At or above 1 the value is floored first, so 2.5 up one tick gives 3,
                        // not 3.5.
                        return Math.Floor(curVal) + stepCount;
                    }
                }
                else
                {
                    // Going down or with zero ticks, a value above 1 is rounded up before
                    // subtracting, so 2.5 down one tick gives 2; zero ticks still moves 2.5 up to
                    // 3.
                    if(curVal > 1)
                    {
                        if(Math.Ceiling(curVal) + stepCount > 0)
                        {
                            return Math.Ceiling(curVal) + stepCount;
                        }
                        else
                        {
                            // When the whole-dB ticks would pass 1, the remainder continues in
                            // tenths. From 2 down three ticks, ceiling 2 plus -3 is -1, giving 1 +
                            // 0.1 * -2 = 0.8: one tick to 1, then two tenths to 0.8.
                            return 1 + 0.1 * (Math.Ceiling(curVal) + stepCount - 1);
                        }
                    }
                    else
                    {
                        // At or below 1 only tenths are used, so 0.5 down two ticks gives 0.3;
                        // this branch has no floor.
                        return curVal + 0.1 * stepCount;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Steps the reference level by a multiple of the current scale per division.
        /// </summary>
        public class ReferenceLevelStepProvider : INumericStepProvider<double>
        {
            /// <summary>
            /// The data dictionary, scale key and multiplier are fixed at construction; the scale
            /// value itself is read fresh on every step.
            /// </summary>
            IDataDictionary m_data;
            double m_multiplier;
            string m_scalePerDivisionKey;

            /// <summary>
            /// Callers pass the scale key of the pane being stepped, such as ScalePerDivision_RF
            /// with 1.0 for step keys and 0.1 for the knob.
            /// </summary>
            public ReferenceLevelStepProvider(IDataDictionary data, string scalePerDivisionKey, double multiplier)
            {
                m_data = data;
                m_scalePerDivisionKey = scalePerDivisionKey;
                m_multiplier = multiplier;
            }

            #region INumericStepProvider<double> Members

            /// <summary>
            /// NaN passes through unchanged. Otherwise the step is the multiplier times the current
            /// scale, floored at 0.1: a 10 dB scale with multiplier 1.0 gives 10 dB, and a 0.5 dB
            /// scale with multiplier 0.1 gives 0.05, raised to 0.1. The result is curValue + count
            /// * step, with no range check here.
            /// </summary>
            public double GetNextValue(double curValue, int count)
            {
                if (double.IsNaN(curValue))
                {
                    return curValue;
                }

                double stepSize = m_multiplier * (double)m_data.SafeGet<IParameter>(m_scalePerDivisionKey).Value;

                if (stepSize < 0.1)
                {
                    stepSize = 0.1;
                }

                return curValue + count * stepSize;
            }

            #endregion
        }
        /// <summary>
        /// Steps a value by a multiple of another parameter, or of the value itself when no such parameter is given.
        /// </summary>
        public class RelativeStepProvider : INumericStepProvider<double>
        {
            /// <summary>
            /// With the one-argument constructor the key stays null, so steps are proportional to
            /// the current value.
            /// </summary>
            double m_multiplier;
            string m_relativeToParameter;
            IDataDictionary m_data;

            public RelativeStepProvider(double multiplier)
            {
                this.m_multiplier = multiplier;
            }

            /// <summary>
            /// Relative form: steps are sized by the named parameter in the given dictionary
            /// instead of by the value itself.
            /// </summary>
            public RelativeStepProvider(double multiplier, string relativeTo, IDataDictionary dd)
                : this(multiplier)
            {
                m_relativeToParameter = relativeTo;
                this.m_data = dd;
            }

            #region INumericStepProvider<double> Members

            /// <summary>
            /// In relative mode the step adds the other parameter's value * multiplier * stepCount,
            /// e.g. 70e-6 * 0.1 * 2 = 14e-6. Otherwise it adds currentValue * multiplier *
            /// stepCount, so 3 ms with 0.1 and one step gives 3.3 ms, and a current value of 0
            /// never moves.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount)
            {
                double nextValue;

                // The dictionary entry is null-checked before SafeGet, so a missing entry falls
                // back to proportional stepping rather than reading that parameter.
                if (m_relativeToParameter != null && m_data[m_relativeToParameter] != null)
                {
                    nextValue = currentValue + m_data.SafeGet<IDoubleParameter>(m_relativeToParameter).Value * m_multiplier * stepCount;
                }
                else
                {
                    nextValue = currentValue + currentValue * m_multiplier * stepCount;
                }

                return nextValue;
            }

            #endregion
        }

        /// <summary>
        /// Steps a spec marker value in fixed increments of 100 kHz.
        /// </summary>
        public class RelativeSpecMarkerStepProvider : INumericStepProvider<double>
        {
            double m_multiplier;
            string m_relativeToParameter;
            IDataDictionary m_data;

            /// <summary>
            /// Stores the multiplier; the three-argument form also records the key and the
            /// dictionary.
            /// </summary>
            public RelativeSpecMarkerStepProvider(double multiplier)
            {
                this.m_multiplier = multiplier;
            }

            public RelativeSpecMarkerStepProvider(double multiplier, string relativeTo, IDataDictionary dd)
                : this(multiplier)
            {
                m_relativeToParameter = relativeTo;
                this.m_data = dd;
            }

            #region INumericStepProvider<double> Members

            /// <summary>
            /// Adds 100000 per step whatever the current value is: 2.4e9 with 3 steps gives
            /// 2.4003e9, and with -2 steps gives 2.3998e9.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount)
            {
                double nextValue;

                nextValue = currentValue + 100000 * stepCount;

                return nextValue;
            }

            #endregion
        }
        #endregion         

    }
}

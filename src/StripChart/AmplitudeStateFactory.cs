/*
 * Builds the amplitude-axis settings for a strip-chart measurement: the reference level with a UI
 * copy and a maximum, scale per division, and the reference offset with its on/off state. It also
 * builds the internal preamp state, band and warning flag. The constructor creates all ten
 * parameters in sequence and pulls the shared Y-axis unit and impedance from the data dictionary.
 * Six of the parameters get a SCPI path built from measNode through the base class. The
 * reference-level and offset knobs step through RefLevelRpgProvider, which reads the current
 * scale-per-division entry on every turn, so the step size follows the chart's vertical scale.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.StripChart
{
  /// <summary>
  /// All parameters live in private fields, and the constructor is the only place they are created
  /// and configured.
  /// </summary>
  [DesignerCategory("")]
  public class AmplitudeStateFactory : StateFactoryBase
  {
    private Keysight.SA.Data.IAmplitudeParameter m_yRefValue;
    private Keysight.SA.Data.IAmplitudeParameter m_yRefValueUI;
    private Keysight.SA.Data.IAmplitudeParameter m_maxRefValue;
    private Keysight.SA.Data.IRelativeAmplitudeParameter m_yScalePerDiv;
    private Keysight.SA.Data.IRelativeAmplitudeParameter m_refLevelOffset;
    private Keysight.SA.Data.IBooleanParameter m_refLevelOffsetState;

    /// <summary>
    /// The base name is measNode plus a fixed suffix, so each measurement node gets its own factory
    /// name; data supplies the "PlatformDatabase", "Y Axis Unit" and "Impedance" entries used
    /// below.
    /// </summary>
    public AmplitudeStateFactory( IDataDictionary data, String measNode) : base(measNode + "AmptdYScaleStateFactory")
    {
      // platformData is indexed unconditionally at the preamp step below, so a null table or a
      // missing "PreampMaxFreq" entry makes the constructor throw.
      Hashtable platformData = data.SafeGet<Hashtable>("PlatformDatabase");

      //Ref Value
      m_yRefValue = new Keysight.SA.Data.AmplitudeParameter();
      m_yRefValue.AmplitudeUnit = data.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
      m_yRefValue.Impedance = data.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"); 
      // The chained assignment sets both default and current value to 0 dBm; accepted values run
      // from -170 to 100 in internal dBm units.
      m_yRefValue.DefaultValue = m_yRefValue.Value = 0;
      m_yRefValue.DisabledErrorMessage = "";
      m_yRefValue.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.RefValue;
      m_yRefValue.DynamicMax = null;
      m_yRefValue.DynamicMin = null;
      m_yRefValue.EntryQuantizer = null;
      m_yRefValue.FormatString = "{0:A5}dBm";
      m_yRefValue.FormattedValue = "10.00 dBm";
      m_yRefValue.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
      m_yRefValue.Key = "ReferenceLevel";
      m_yRefValue.MaxValue = 100;
      m_yRefValue.MinValue = -170;
      m_yRefValue.NanAllowed = false;
      m_yRefValue.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.PresetSaveRecallRange;  
      m_yRefValue.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
      m_yRefValue.RpgTicksPerRevolution = 24;
      // Knob steps scale with the display: at 10 dB/div with multiplier 0.1 each tick moves 1 dB,
      // while any scale of 1 dB/div or less falls back to 0.1 dB per tick (see GetNextValue).
      m_yRefValue.RpgProvider = new RefLevelRpgProvider(data, "YScalePerDiv", .1);      
      m_yRefValue.StepProvider = new RefValueStepProvider(data, "YScalePerDiv");
      // The RpgProvider and StepProvider above look up "YScalePerDiv" in data, the same key given
      // to m_yScalePerDiv below.
      base.SetScpiCommand(m_yRefValue, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:RLEVel");


      // Ref value (UI units)
      m_yRefValueUI = new Keysight.SA.Data.AmplitudeParameter();
      m_yRefValueUI.AmplitudeUnit = data.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
      m_yRefValueUI.Impedance = data.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"); 
      m_yRefValueUI.DefaultValue = m_yRefValueUI.Value = 0;      
      m_yRefValueUI.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
      m_yRefValueUI.Key = NameStrings.YReferenceLevelUI;
      m_yRefValueUI.MaxValue = 100;
      m_yRefValueUI.MinValue = -170;
      

      // Scale per Div
      m_yScalePerDiv = new Keysight.SA.Data.RelativeAmplitudeParameter();
      m_yScalePerDiv.DefaultValue = 10;
      m_yScalePerDiv.DisabledErrorMessage = "";
      m_yScalePerDiv.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.ScalePerDiv;
      m_yScalePerDiv.DynamicMax = null; 
      m_yScalePerDiv.DynamicMin = null;
      m_yScalePerDiv.EntryQuantizer = null;
      m_yScalePerDiv.FormatString = "{0:F2}dB";
      m_yScalePerDiv.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(1);
      m_yScalePerDiv.FormattedValue = "10.00 dB";    
      m_yScalePerDiv.Key = "YScalePerDiv";
      m_yScalePerDiv.RpgTicksPerRevolution = 24;
      m_yScalePerDiv.StepProvider = new ThreePPDStepProvider();
      m_yScalePerDiv.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
      m_yScalePerDiv.MaxValue = 20;
      m_yScalePerDiv.MinValue = .1;
      m_yScalePerDiv.NanAllowed = false;
      m_yScalePerDiv.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.PresetSaveRecallRange;
      m_yScalePerDiv.Value = 10;  
      base.SetScpiCommand(m_yScalePerDiv, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:PDIVision");

     
     
      // offset
      m_refLevelOffset = new Keysight.SA.Data.RelativeAmplitudeParameter();
      m_refLevelOffset.Key = "ReferenceLevelOffset";
      m_refLevelOffset.DisplayName = "Ref Offset";
      m_refLevelOffset.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
      m_refLevelOffset.FormatString = "{0:F2} dB";
      m_refLevelOffset.MaxValue = 327.6;
      m_refLevelOffset.MinValue = -327.6;
      m_refLevelOffset.RpgTicksPerRevolution = 24;
      m_refLevelOffset.DefaultValue = 0; 
      m_refLevelOffset.RpgProvider = new RefLevelRpgProvider(data, "YScalePerDiv", .1);
      m_refLevelOffset.StepProvider = new RefValueStepProvider(data, "YScalePerDiv");

      base.SetScpiCommand(m_refLevelOffset, ":DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y:[SCALe]:RLEVel:OFFSet");

      // The offset on/off flag is off by default and has its own SCPI path under RLEVel:OFFSet.
      m_refLevelOffsetState = new Keysight.SA.Data.BooleanParameter();
      m_refLevelOffsetState.Key = "ReferenceLevelOffsetState";
      m_refLevelOffsetState.DefaultValue = false;
      m_refLevelOffsetState.Value = m_refLevelOffsetState.DefaultValue;
      base.SetScpiCommand(m_refLevelOffsetState, "DISPlay:" + measNode + ":VIEW:WINDow:TRACe:Y[:SCALe]:RLEVel:OFFSet:STATe");

      // The UI-side offset value starts at 0 dB, with no range or SCPI command set.
      _refLevelOffsetUI = new Keysight.SA.Data.RelativeAmplitudeParameter {
        Key = "ReferenceLevelOffsetUI",
        DefaultValue = 0.0,
        Value = 0.0
      };

      // Unboxes the platform's maximum preamp frequency; the entry must be a boxed double, or the
      // cast throws. A value of zero means no internal preamp, which disables both preamp
      // parameters below.
      var preamp = (double)platformData["PreampMaxFreq"];
      var preampEnabled = preamp == 0 ? false : true;

      //Added to allow for internal preamp in chart measurements
      m_internalPreampState = new Keysight.SA.Data.BooleanParameter();
      m_internalPreampState.Key = "Internal Preamp";       
      m_internalPreampState.Value = m_internalPreampState.DefaultValue = false;
      // Enabled and its default enable state both follow preamp presence; when the platform
      // reports zero, the state is disabled and carries the no-valid-input-path message.
      m_internalPreampState.DefaultEnableState = m_internalPreampState.Enabled = preampEnabled;
      m_internalPreampState.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.PresetSaveRecallRange;
      m_internalPreampState.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(
                                                ResourceCatalog.files.Common.CommonResources.NoValidInputPath); 
      SetScpiCommand(m_internalPreampState, "[:SENSe]:POWer[:RF]:GAIN[:STATe]");
      
      m_internalPreampBand = new Keysight.SA.Data.EnumParameter<BriroDor.Types.PreampBand>(true, null);
      m_internalPreampBand.Key = "Internal Preamp Band";      
      // The band defaults to LNP and, like the state, is enabled only when the platform reports a
      // nonzero preamp frequency.
      m_internalPreampBand.Value = m_internalPreampBand.DefaultValue = BriroDor.Types.PreampBand.LNP;
      m_internalPreampBand.DefaultEnableState = m_internalPreampBand.Enabled = preampEnabled;
      m_internalPreampBand.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.PresetSaveRecallRange;      
      m_internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(
                                                ResourceCatalog.files.Common.CommonResources.NoValidInputPath);
      SetScpiCommand(m_internalPreampBand, "[:SENSe]:POWer[:RF]:GAIN:BAND");


      //Max Ref value
      m_maxRefValue = new Keysight.SA.Data.AmplitudeParameter();
      m_maxRefValue.AmplitudeUnit = data.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
      m_maxRefValue.Impedance = data.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"); 
      m_maxRefValue.DefaultValue = m_maxRefValue.Value = 0;      
      m_maxRefValue.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.dBm;
      m_maxRefValue.Key = NameStrings.MaxReferenceLevel;


      // Must still create warning state so measurements that are not swept and rely on the processor loop
      // can do so safely
      m_internalPreampWarning = new Keysight.SA.Data.BooleanParameter();
      // Marked NonSaveRecallVolatile, unlike the preset-save-recall preamp settings above.
      m_internalPreampWarning.Key = "InternalPreampWarning";
      m_internalPreampWarning.DefaultValue = false;
      m_internalPreampWarning.Value = m_internalPreampWarning.DefaultValue;     
      m_internalPreampWarning.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.NonSaveRecallVolatile;
    }


    /// <summary>
    /// Created as an enum parameter over PreampBand; it is enabled together with
    /// m_internalPreampState.
    /// </summary>
    private Keysight.SA.Data.IEnumParameter m_internalPreampBand;
    private Keysight.SA.Data.IBooleanParameter m_internalPreampState;

    private Keysight.SA.Data.IBooleanParameter m_internalPreampWarning;

    private Keysight.SA.Data.IRelativeAmplitudeParameter _refLevelOffsetUI;
  }

  /// <summary>
  /// Computes the next value for knob turns, using a step that scales with another parameter looked
  /// up by key at each call.
  /// </summary>
  [DesignerCategory("")]
  public class RefLevelRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
  {  
    private Keysight.SA.Data.IParameter m_param;
    private String m_key;    
    private double m_multiplier;
    private IDataDictionary m_data;
    
    /// <summary>
    /// key names the data-dictionary entry read on every step, and multiplier scales that entry's
    /// value into a step size; nothing is read at construction.
    /// </summary>
    public RefLevelRpgProvider(IDataDictionary data,  String key, double multiplier)
    {
      m_multiplier = multiplier;
      m_data = data;
      m_key = key;
    }

    /// <summary>
    /// Worked example: with a key value of 10 and multiplier 0.1 the product is 1.0 &gt; 0.1, so
    /// curVal -20 with stepCount 3 returns -17. With a key value of 0.5 the product is 0.05, so the
    /// step falls back to 0.1 and the result is -19.7.
    /// </summary>
    public double GetNextValue(double curVal, int stepCount)
    {       
      // The entry is looked up again on each call so the step follows its current value; the field
      // holds only the latest lookup.
      m_param = m_data.SafeGet<Keysight.SA.Data.IParameter>(m_key);
      if (m_param == null)
      {
        throw new Exception("Parameter one passed in contained invalid null value");
      }

      // The value must unbox as a double; the test floors the step at 0.1, and a product of
      // exactly 0.1 takes the fallback, which gives the same step.
      if( (Double)m_param.Value * m_multiplier > .1)
      {
        return curVal + ((Double)stepCount * (Double)m_param.Value * m_multiplier);
      }
      return curVal + ((Double)stepCount * .1);     
    }
  }
}
